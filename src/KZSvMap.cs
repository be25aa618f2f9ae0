/// <summary>
/// Saved stages of one map; the constructor fills every slot, so GetStage never returns null.
/// </summary>
[System.Serializable]
public class KZSvMap
{
    KZSvStage[] _stageList = new KZSvStage[KZPlayerData.STAGE_MAX_COUNT];

    public KZSvMap()
    {
        for (int i = 0; i < _stageList.Length; ++i) _stageList[i] = new KZSvStage();
    }

    public KZSvStage GetStage(int index)
    {
        return _stageList[index];
    }
}
