/*
 * Saved progress of one achievement against its table row; ClearStep counts reached thresholds, so
 * thresholds 5, 10, 20 with Count 12 give 2, and RewordType clamps to the last reward.
 */
using UnityEngine;

[System.Serializable]
public class KZSvAchievement
{
    public ZGExcelData_Achivement data;
    public int Count = 0;

    public int ReceiveStep { get; set; }

    public int ClearStep(string code)
    {
        int step = 0;
        while (step < data.COUNT.Count && Count >= data.COUNT[step]) step++;
        return step;
    }

    public string RewordType(string code)
    {
        return data.REWARD_TYPE[Mathf.Min(ReceiveStep, data.REWARD_TYPE.Count - 1)].ToString();
    }
}
