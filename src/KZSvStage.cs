/// <summary>
/// Saved grades of one stage per difficulty; totalGradeCount sums all three.
/// </summary>
[System.Serializable]
public class KZSvStage
{
    public int Grade_NORMAL = 0;
    public int Grade_HARD = 0;
    public int Grade_HELL = 0;
}
