/// <summary>
/// Global flag marking tutorial play; the lobby tutorial sets it on load.
/// </summary>
public static class KZTutorial
{
	public static bool TutorialPlay = false;
}
