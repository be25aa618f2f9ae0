/// <summary>
/// Saved ingredient counts, one integer field per ingredient code.
/// </summary>
[System.Serializable]
public class KZSvIngredient
{
    public int WE01, WE02, WE03;
    public int HE01, HE02, HE03;
    public int AR01, AR02, AR03;
    public int AT01, AT02, AT03;
    public int ZERO;
}
