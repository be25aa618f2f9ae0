using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The first-run tutorials: the stage one, then the lobby one, each kept in the save.
/// </summary>
public class TutorialTests : GameTest
{
    static bool Bubble => KZPopup.Instance.tutorial.activeSelf;
    /// <summary>
    /// Step(false) moves or strikes to the right.
    /// </summary>
    static void Right(int times = 1) { for (int i = 0; i < times; i++) Step(false); }

    // the bubble (shown within a few seconds) says the step's text; closing it runs the step's callback; a lobby step then points at one button
    static void Says(string id, int guide = -1)
    {
        // Gives up after 300 frames; the text check then fails on a bubble not shown.
        for (int i = 0; i < 300 && !Bubble; i++) Engine.Frame();
        Assert.Equal(ZGDataContainer.GetTutorialData(id).TEXT, KZPopup.Instance.tutorialLabel.text);
        Tap("UI Root/Popup/tutorial", "Clk_CloseTutorial");
        // FindIndex is -1 when no guide is lit, which fails any expected index.
        if (guide >= 0) Assert.Equal(guide, Array.FindIndex(KZTutorialLobby._instance._guide, g => g.activeSelf));
    }

    static void Until(string scene)
    {
        RunUntil(scene);
        // Lets the new scene's start run before the next bubble is awaited.
        Engine.Run(0.2f);
    }

    // a new save: the knight picked in the lobby, then the tutorial stage's first steps up to the monster in front
    static void WalkToTheMonster()
    {
        Boot();
        Load("Lobby");
        Assert.True(KZTutorialLobby.isTutorial);
        Tap("UI Root/_characterUI/root/ZIG", "Clk_SelectOk_ZIG");
        // A new save starts with 5 potions and 50 coins.
        Assert.Equal((5, 50), (Data.Potion, Data.Coin));
        Says("Selected_Zig");
        Until("PlayScene");
        Assert.True(KZTutorialPlay.IsTutorial);
        Says("RightMove");
        Right(2);
        Says("LeftMove");
        for (int i = 0; i < 2; i++) Step(true);
        Says("WeakBlock");
        Right();
        Says("Trap");
        Right();
        Says("TrapDamage");
        Assert.True(Knight.HP < Knight.MaxHP);
        Hud("Potion", "Clk_Potion");
        // The potion fills HP to the maximum and takes one of the five.
        Assert.Equal((Knight.MaxHP, 4), (Knight.HP, Data.Potion));
        Says("UsePotion");
        Right();
        Says("Monster");
    }

    [Fact]
    public void NewPlayerPlaysTheTutorialStageThenTheLobbyTutorialThenStageOneAndNeitherAgain()
    {
        WalkToTheMonster();
        Right(3);
        Says("MonsterAttack");
        Hud("Shield", "Clk_Shield");
        Says("Shield");
        Says("Counter");
        // Keeps striking, at most ten times, until the kill bubble opens.
        for (int i = 0; i < 10 && !Bubble; i++) Right();
        Says("MonsterKill");
        Right(2);
        Says("AngelFront");
        Right(2);
        // The stage tutorial counts as done before its last bubble is closed.
        Assert.Equal("Y", PlayerPrefs.GetString("TUTORIAL_PLAY"));
        Says("PlayTutorialEnd");
        Until("Lobby");

        Says("LobbyStart", 0);
        // each tap opens the next bubble, whose step points at the next button; a second enchant is not taken
        string[] taps = { "Clk_Upgrade", "Clk_ChangeWeapon", "Clk_CloseInven", "Clk_EnchantWeapon", "Clk_Lobby", "Clk_Start", "Clk_Stage1" };
        string[] steps = { "UpgradeMenu", "Inventory", "ItemUpgrade", "ItemUpgradeComplete", "LobbyGo", "StageSelect", "GameStart" };
        for (int i = 0; i < taps.Length; i++)
        {
            Tap("UI Root", taps[i]);
            // A second enchant tap, checked below to add nothing.
            if (i == 3) Tap("UI Root", taps[i]);
            Says(steps[i], i + 1);
        }
        Assert.Equal(1, Knight.GetItem(enumKZItemType.WEAPON).EnchantValue);
        Assert.False(KZTutorialLobby.isTutorial);
        Tap("UI Root", "Clk_Normal");
        Tap("UI Root", "Clk_Go");
        Until("PlayScene");

        // map 1, stage 1, as any stage: both buttons, no bubble; the tutorial stage was no clear
        Assert.False(KZTutorialPlay.IsTutorial);
        // LastMap and LastStage at 0: the tutorial stage recorded no clear.
        Assert.Equal((1, 1, 0, 0), (Knight.CurrentMap, Knight.CurrentStage, Knight.LastMap, Knight.LastStage));
        Assert.False(Bubble);
        // The non-short-circuit | makes both taps happen even when the first is accepted.
        Assert.True(Host.Click("UI Root/HUD/Buttons/Left", "Clk_Left", TextWriter.Null) | Host.Click("UI Root/HUD/Buttons/Right", "Clk_RIght", TextWriter.Null));
        Assert.Empty(Engine.Exceptions);

        Restart();
        Boot();
        Load("Lobby");
        Engine.Run(1);
        // After a reload neither the lobby tutorial nor a bubble returns.
        Assert.False(KZTutorialLobby.isTutorial || Bubble);
        Assert.Equal(1, Knight.GetItem(enumKZItemType.WEAPON).EnchantValue);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MonsterStepsWaitForStrikesAndBlocksNotForTime()
    {
        WalkToTheMonster();
        int hp = Knight.HP;
        Right(2);
        Engine.Run(5);
        Assert.False(Bubble);
        Assert.Equal(hp, Knight.HP);    // held still while the knight learns to strike
        Right();
        Says("MonsterAttack");
        // A move is refused while the knight must wait for the attack.
        Assert.False(Host.Click("UI Root/HUD/Buttons/Right", "Clk_RIght", TextWriter.Null));
        Engine.Run(2.5f);
        Assert.False(Bubble);           // a hit taken without the shield is no block
        Assert.True(Knight.HP < hp);
        Hud("Shield", "Clk_Shield");
        Says("Shield");
        int monster = ZGBlockManager._currentBlock._rightScript._monsterTRS.GetComponent<ZGMonster>()._monsterData.HP;
        Hud("Shield", "Release_Shield");
        Engine.Run(5);
        Assert.False(Bubble);           // no counter without a block
        Hud("Shield", "Clk_Shield");
        Says("Counter");
        Assert.True(ZGBlockManager._currentBlock._rightScript._monsterTRS.GetComponent<ZGMonster>()._monsterData.HP < monster);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFinishedTutorialIsNotRepeatedAndAnUnfinishedOneResumes()
    {
        // the stage tutorial done, the lobby one left midway: the lobby's welcome leads to the upgrade menu, not to the stage
        Boot();
        // Marks the stage tutorial done without playing it.
        PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        Data.SelectCharacter(enumKZCHARACTER.ZIG);
        Load("Lobby");
        Says("LobbyStart", 0);
        Engine.Run(1);
        // Closing the welcome here must not start the stage.
        Assert.Equal("Lobby", Engine.SceneName);

        // the stage tutorial left midway: the welcome takes the knight back to it
        PlayerPrefs.SetString("TUTORIAL_PLAY", "N");
        Load("Lobby");
        Says("LobbyStart");
        Until("PlayScene");
        Says("RightMove");
        Assert.Empty(Engine.Exceptions);
    }
}
