using UnityEngine;
using System.Collections;

public class KZBossDeathKnightSkillAni : MonoBehaviour
{
    public float _aniTime = 1.5f;

    // 미니게임 실패 연출: 연출이 끝날 때까지 기사는 기절해 묶여 있다
    public void InitLink(KZBossMonster boss)
    {
        ZGPlayer.player._stunEffect.Play(0.0f);
        StartCoroutine(AniEnd());
    }

    IEnumerator AniEnd()
    {
        yield return new WaitForSeconds(_aniTime);
        ZGPlayer.player._stunEffect.Stop();
        ZGPlayer.player.SetAction(false);
        Destroy(gameObject);
    }
}
