/// <summary>
/// Labels for the lobby top bar's level, star, coin and gem counts.
/// </summary>
[System.Serializable]
public class KZLobby_TopBar
{
    public UILabel level;
    public UILabel star;
    public UILabel coin;
    public UILabel jem;
}
