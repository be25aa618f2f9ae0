using UnityEngine;

public class KZBossMonster : ZGMonster
{
    // 데스나이트 스킬(미니게임) 종료
    public void DeathKnight_SKillEnd()
    {
        throw new System.NotImplementedException();
    }
}
