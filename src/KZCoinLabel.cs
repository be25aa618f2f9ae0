/*
 * Floating "+coin" label that stays over a fixed world point: each LateUpdate projects that point
 * through the main camera to viewport space and back out through the camera given to Init.
 */
using UnityEngine;

public class KZCoinLabel : MonoBehaviour {
    public UILabel _label;
    Transform _thisTRS;
    Camera _camera;

    void Awake()
    {
        _thisTRS = transform;
    }

    Vector3 _pos = Vector3.zero;
    public void Init(string coin, Vector3 initPos,Camera camera)
    {
        _pos = initPos;
        _camera = camera;
        _label.text = string.Format("+{0}", coin);
    }

    void LateUpdate()
    {
        Vector3 pos = Camera.main.WorldToViewportPoint(_pos);
        pos.z = 0.0f;
        _thisTRS.position = _camera.ViewportToWorldPoint(pos);
    }

    public void OnDelete () {
        Object.Destroy(gameObject);
    }
}
