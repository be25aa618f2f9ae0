using UnityEngine;

// ZGMissileManager 의 불: 켜지면 기사가 선 곳을 겨누고 날아가, 닿았을 때 기사가 아직 거기 있으면 함정처럼 다친다
public class ZGMissile : MonoBehaviour
{
    public float _speed = 1.0f;
    Vector3 _target;

    void OnEnable()
    {
        _target = ZGPlayer.player.cachedTransform.position;
    }

    void Update()
    {
        Transform trs = transform;
        trs.LookAt2D(_target, Vector2.up);
        Vector3 pos = trs.position;
        pos.z = _target.z;
        Vector3 dir = _target - pos;
        float step = _speed * Time.deltaTime;
        trs.position = dir.magnitude > step ? pos + dir.normalized * step : _target;
        if (trs.position != _target) return;

        if (ZGPlayer.player.cachedTransform.position == _target)
        {
            ZGPlayer.player.TrapDamage();
        }
        gameObject.SetActive(false);
    }
}
