/// <summary>
/// Saved shop entry: item, count, currency, total price and bought flag.
/// </summary>
[System.Serializable]
public class KZSvDarkShopData
{
    public string item = string.Empty;
    public int cnt = 0;
    public string money_type = string.Empty;
    public int total_value = 0;
    public bool isBuy = false;
}
