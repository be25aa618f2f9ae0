/// <summary>
/// Saved character level and experience; new characters start at level 1.
/// </summary>
[System.Serializable]
public class KZSvStat
{
    public int LEVEL = 1;
    public int EXP = 0;
}
