using UnityEngine;

// 원거리 몬스터의 투사체: 기사를 따라 날아가 닿으면 그 몬스터의 공격처럼 다치게 하고(방패로 막는다) 사라진다
public class MonsterMissile : MonoBehaviour
{
    public ZGMonster _monster;
    public float _speed = 1.0f;

    void Update()
    {
        Transform trs = transform;
        Vector3 target = ZGPlayer.player.cachedTransform.position;
        trs.LookAt2D(target, Vector2.up);
        Vector3 pos = trs.position;
        pos.z = target.z;
        Vector3 dir = target - pos;
        float step = _speed * Time.deltaTime;
        if (dir.magnitude > step)
        {
            trs.position = pos + dir.normalized * step;
            return;
        }
        ZGPlayer.player.OnAttacked(_monster);
        Destroy(gameObject);
    }
}
