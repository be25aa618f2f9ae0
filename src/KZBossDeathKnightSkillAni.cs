using UnityEngine;
using System.Collections;

public class KZBossDeathKnightSkillAni : MonoBehaviour
{
    public float _aniTime = 1.5f;

    // 미니게임 실패 연출: 연출이 끝날 때까지 플레이어는 묶여 있다
    public void InitLink(KZBossMonster boss)
    {
        StartCoroutine(AniEnd());
    }

    IEnumerator AniEnd()
    {
        yield return new WaitForSeconds(_aniTime);
        ZGPlayer.player.SetAction(false);
        Destroy(gameObject);
    }
}
