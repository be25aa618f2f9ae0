/// <summary>
/// Saved attendance record: day counter, attended flag and Lotation, which starts at 1.
/// </summary>
[System.Serializable]
public class KZSvUserAttend1
{
    public int Day = 0;
    public bool isAttend = false;
    public int Lotation = 1;
}
