/// <summary>
/// One tutorial row: its ID and the text shown in the tutorial bubble.
/// </summary>
public class KZTutorialData
{
	public string ID = string.Empty;
	public string TEXT = string.Empty;
}
