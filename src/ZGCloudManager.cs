/*
 * Drifts the cloud objects rightward while playing. Play shows them and starts the drift; Stop
 * halts the drift and hides them.
 */
using UnityEngine;

public class ZGCloudManager : MonoBehaviour
{
    public static ZGCloudManager _instance = null;

    public GameObject[] _clouds;
    public float _speed = 0.05f;
    bool _isPlay = false;

    void Awake()
    {
        _instance = this;
    }

    // 구름이 화면 오른쪽으로 흘러가고, 화면을 벗어나면 왼쪽에서 다시 들어온다
    void Update()
    {
        if (_isPlay == false) return;

        for (int i = 0; i < _clouds.Length; i++)
        {
            Transform trs = _clouds[i].transform;
            trs.Translate(new Vector3(_speed * Time.deltaTime, 0.0f, 0.0f));
            Vector3 pos = Camera.main.WorldToViewportPoint(trs.position);
            // A cloud past 1.3 of the viewport width wraps to -0.3 and keeps its height. Its world
            // z is restored, so its depth does not change.
            if (pos.x > 1.3f)
            {
                pos.x = -0.3f;
                float z = trs.position.z;
                pos = Camera.main.ViewportToWorldPoint(pos);
                pos.z = z;
                trs.position = pos;
            }
        }
    }

    public void Play()
    {
        _isPlay = true;
        AllOpen();
    }

    public void Stop()
    {
        _isPlay = false;
        AllClose();
    }

    public void AllOpen()
    {
        for (int i = 0; i < _clouds.Length; i++)
        {
            // Follows _isPlay, so calling AllOpen while stopped hides the clouds.
            _clouds[i].SetActive(_isPlay);
        }
    }

    public void AllClose()
    {
        for (int i = 0; i < _clouds.Length; i++)
        {
            _clouds[i].SetActive(false);
        }
    }
}
