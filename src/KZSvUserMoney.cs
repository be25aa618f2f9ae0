/// <summary>
/// Saved currency balances: coins and gems, both starting at zero.
/// </summary>
[System.Serializable]
public class KZSvUserMoney
{
    public int COIN = 0;
    public int GEM = 0;
}
