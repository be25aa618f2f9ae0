using UnityEngine;

public static class KZCalculation
{
    /// <summary>
    /// Att = 레벨 * 2;
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetPlayerAtt(int lv)
    {
        // Levels below 1 count as 1, so level 0 gives attack 2 and HP 35.
        int level = Mathf.Max(1, lv);
        return level * 2;
        
    }

    /// <summary>
    /// Def = 레벨 * 2;
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetPlayerDef(int lv)
    {
        int level = Mathf.Max(1, lv);
        return level * 2;
    }

    /// <summary>
    /// MaxHP = 레벨 * 35
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetPlayerHP(int lv)
    {
        int level = Mathf.Max(1, lv);
        return level * 35;
    }


    /// <summary>
    /// 종합전투력 계산
    /// </summary>
    /// <param name="sAtt"> 캐릭터 레벨에 따라 기본공격력</param>
    /// <param name="wAtt"> 캐릭터 레벨에 따른 무기 공격력</param>
    /// <param name="aAtt"> 장비템 공격력 스탯</param>
    /// <param name="aAP">  장비템 공격력 % 스탯</param>
    /// <returns></returns>
    public static int GetPlayerTotalAtt(int sAtt, int wAtt, int aAtt, float aAP)
    {
        // aAP is a fraction, not a percent: sAtt 10, wAtt 5, aAtt 5, aAP 0.15 gives 20 * 0.15 = 3,
        // total 23.
        float incValue = ((float)sAtt + (float)wAtt + (float)aAtt) * aAP;
        // The cast drops the fraction toward zero, so a bonus of 2.9 adds 2.
        int itemSum = (int)incValue;

        return sAtt + wAtt + aAtt + itemSum;
    }


    /// <summary>
    /// 종합 방어력 계산
    /// </summary>
    /// <param name="sDef"> 캐릭터 레벨에 따라 기본 방어력</param>
    /// <param name="wDef"> 캐릭터 레벨에 따른 무기 방어력</param>
    /// <param name="aDef"> 아이템 방어력 스탯</param>
    /// <param name="aDP"> 아이템 방어력 % 스탯</param>
    /// <returns></returns>
    public static int GetPlayerTotalDef(int sDef, int wDef, int aDef, float aDP)
    {
        float incValue = ((float)sDef + (float)wDef + (float)aDef) * aDP;
        int itemSum = (int)incValue;

        return sDef + wDef + aDef + itemSum;
    }


    /// <summary>
    /// 종합 HP 계산
    /// </summary>
    /// <param name="sHP">캐릭터 레벨에 따른 기본 체력</param>
    /// <param name="wItem">캐릭터 레벨에 따른 무기 체력</param>
    /// <param name="inc">아이템 체력%</param>
    /// <returns></returns>
    public static int GetPlayerTotalHP(int sHP, int wItem, float inc)
    {
        // Same rule as attack: sHP 35, wItem 10, inc 0.1 gives 4.5, truncated to 4, total 49.
        float icrValue = (sHP + wItem) * inc;
        int itemSum = (int)icrValue;

        return sHP + wItem + itemSum;
    }


    public static float Percent(float val, float max)
    {
        // A zero max returns 0 rather than dividing by zero.
        return (max != 0f) ? (val / max) * 100f : 0f;
    }
}
