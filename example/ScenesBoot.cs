// Builders of the boot scenes: Data Scene, MainMenu, Loading and Cartoon.
using UnityEngine;

public static partial class Scenes
{
    // One object that KZDataGroup keeps across scenes: the tables (ZGDataContainer), the player data and the device country.
    static void DataScene()
    {
        GameObject data = Make("Data");
        data.AddComponent<ZGDataContainer>();
        data.AddComponent<ZGAndroidCountryCode>();
        data.AddComponent<KZDataGroup>();
    }

    static void MainMenu()
    {
        Make("MainMenu").AddComponent<KZMainMenu>();
    }

    static void Loading()
    {
        KZLoadingScene loading = Make("Loading").AddComponent<KZLoadingScene>();
        loading._percent = new[] { Make("Percent", loading.transform).AddComponent<UILabel>() };
    }

    // The label manager comes first so that its labels are ready when KZCartoonUI puts up the cartoon and its subtitles.
    static void Cartoon()
    {
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        KZCartoonLabelMgr labels = Make("Subtitles").AddComponent<KZCartoonLabelMgr>();
        for (int i = 1; i <= 3; i++) Make("Label " + i, labels.transform).AddComponent<UILabel>();
        Make("Cartoon").AddComponent<KZCartoonUI>();
    }
}
