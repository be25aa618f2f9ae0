/// <summary>
/// One saved fever letter; _isGet is set once that letter is collected.
/// </summary>
[System.Serializable]
public class KZSvFeverData
{
    public bool _isGet = false;
}
