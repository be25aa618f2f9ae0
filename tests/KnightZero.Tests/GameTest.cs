using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: no objects, an empty persistent folder, the host's scene builders.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, so no save survives into another test.
    /// </summary>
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
        // These private statics are reset by name through reflection, so renaming either field
        // breaks every test at startup.
        typeof(KZPlayerData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(ZGSoundMgr).GetField("_init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // The chained assignment sets all three flags to false.
        KZTutorial.TutorialPlay = KZTutorialLobby.isTutorial = KZTutorialPlay.IsTutorial = false;
        KZFeverUI.FeverEnd();
    }

    protected static KZPlayerData Data => KZPlayerData.GetInstance();
    protected static KZSvCharacter Knight => Data.PlayerCharacter;
    protected static ZGBlock Here => ZGBlockManager._currentBlock;
    protected static KZClearDefeat EndPopup => ZGUIManager._instance._clearDefeat;

    // a tap as the host's click: it must reach a handler, which must run without error
    protected static void Tap(string path, string method)
    {
        StringWriter log = new StringWriter();
        Assert.True(Host.Click(path, method, log));
        Assert.DoesNotContain("Error", log.ToString());
    }

    // a tap on a button of the stage's HUD; Step taps Left or Right
    protected static void Hud(string button, string method) => Tap("UI Root/HUD/Buttons/" + button, method);
    protected static void Step(bool left) => Hud(left ? "Left" : "Right", left ? "Clk_Left" : "Clk_RIght");

    // runs frames until the scene is up, past its loading screen (unless that is the scene awaited)
    protected static void RunUntil(string scene)
    {
        // Gives up after 900 frames; the assert then reports the scene reached. Unless Loading
        // itself is awaited, the loop also keeps going while a loading screen is still up.
        for (int i = 0; i < 900 && (Engine.SceneName != scene || scene != "Loading" && Engine.FindAll<KZLoadingScene>().Count > 0); i++) Engine.Frame();
        Assert.Equal(scene, Engine.SceneName);
    }

    // Boots as after the logo: tables, the player's save, then on to the opening cartoon or the main menu.
    protected static void Boot()
    {
        Load("Data Scene");
        // Stops at Cartoon or MainMenu once no loading screen remains, or after 300 frames.
        for (int i = 0; i < 300 && (Engine.SceneName is not ("Cartoon" or "MainMenu") || Engine.FindAll<KZLoadingScene>().Count > 0); i++) Engine.Frame();
    }

    // Boots and opens the Lobby of a player past the tutorials; a knight named ("ZIG", "ZAG") is picked on the character panel as a tap does.
    protected static KZLobby BootToLobby(string knight = null)
    {
        Boot();
        // "Y" marks each tutorial as done so the Lobby opens without it.
        PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        PlayerPrefs.SetString("TUTORIAL_LOBBY", "Y");
        Load("Lobby");
        if (knight != null) Tap("UI Root/_characterUI/root/" + knight, "Clk_SelectOk_" + knight);
        return KZLobby.instance;
    }

    // as the map select's Go does it: ZIG (at level 30, strong enough for the late maps), the map, stage and level chosen, then the stage (a repeatable path)
    protected static void StartStage(int map = 1, int stage = 1, enumStageLevel level = enumStageLevel.NORMAL)
    {
        Boot();
        PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        Data.SelectCharacter(enumKZCHARACTER.ZIG);
        Knight.CurrentMap = map;
        Knight.CurrentStage = stage;
        Knight.CurrentStageLevel = (int)level;
        Knight.GetStat().LEVEL = 30;
        // A fixed seed makes the generated path the same on every run.
        UnityEngine.Random.InitState(1);
        Load("PlayScene");
        Engine.Run(0.2f);
    }

    // taps along the path (the side that has a block) until the condition holds or the stage ends; a monster ahead is hit until it falls
    protected static void Walk(Func<bool> until = null, int taps = 300)
    {
        for (int i = 0; i < taps && ZGPlayer.player._isPlay && (until == null || !until()); i++)
            Step((Here._leftScript != null) != (ZGPlayer.player._reverseBuff.BUFF == PLAYER_BUFF.REVERSE));
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        // Deletes recursively, including anything the game saved during the test.
        Directory.Delete(DataPath, true);
    }
}
