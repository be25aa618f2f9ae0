[System.Serializable]
public class KZSvFeverData
{
}
