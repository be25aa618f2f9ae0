/// <summary>
/// Saved quest progress: Count rises toward TargetCount; isClear marks completion, isReceive a
/// collected reward.
/// </summary>
[System.Serializable]
public class KZSvQuest
{
    public string Gubun = string.Empty;
    public string Type = string.Empty;
    public int Count = 0;
    public int TargetCount = 0;
    public string MonsterId = string.Empty;
    public string RewordType = string.Empty;
    public int RewordCnt = 0;
    public bool isClear = false;
    public bool isReceive = false;
}
