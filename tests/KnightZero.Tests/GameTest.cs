using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: no objects, an empty persistent folder, the host's scene builders.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "kz-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(DataPath);
        Application.persistentDataPath = DataPath;
        Restart();
    }

    // The program started again on the same device: no objects, and none of the game's singletons, which outlive scenes.
    protected static void Restart()
    {
        Engine.Reset();
        Scenes.RegisterAll();
        typeof(KZPlayerData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(ZGSoundMgr).GetField("_init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        KZTutorial.TutorialPlay = KZTutorialLobby.isTutorial = KZTutorialPlay.IsTutorial = false;
    }

    // Boots as after the logo: tables, the player's save, then on to the opening cartoon or the main menu.
    protected static void Boot()
    {
        Load("Data Scene");
        for (int i = 0; i < 300 && (Engine.SceneName is not ("Cartoon" or "MainMenu") || Engine.FindAll<KZLoadingScene>().Count > 0); i++) Engine.Frame();
    }

    // Boots and opens the Lobby of a player past the tutorials; a knight named ("ZIG", "ZAG") is picked on the character panel as a tap does.
    protected static KZLobby BootToLobby(string knight = null)
    {
        Boot();
        PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        PlayerPrefs.SetString("TUTORIAL_LOBBY", "Y");
        Load("Lobby");
        if (knight != null) Host.Click("UI Root/_characterUI/root/" + knight, "Clk_SelectOk_" + knight, Console.Out);
        return KZLobby.instance;
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(DataPath, true);
    }
}
