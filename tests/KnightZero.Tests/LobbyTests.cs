/*
 * Drives the Lobby screens after boot: the first visit's knight choice with its login gems and
 * attendance, the coupon screen, free coins and their cooldown, option and help popups that Escape
 * closes from the top down, achievement and mission rewards, and the map and stage select leading
 * into PlayScene. Label reads a named label among a row's children, including inactive ones, and
 * Row finds the first component of a type whose row shows a given text. Rows are therefore matched
 * by content rather than position. Rewards are checked as currency changes and as the row's labels
 * after each tap.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    static string Label(Transform row, string name) => row.GetComponentsInChildren<UILabel>(true).First(l => l.name == name).text;

    static Transform Row<T>(string label, string text) where T : Component => Engine.FindAll<T>().Select(c => c.transform).First(r => Label(r, label) == text);

    [Fact]
    public void FirstVisitPicksAKnightThenTheLobbyGivesTheFirstLoginGemsAndCountsAttendanceOncePerDay()
    {
        // Without a knight argument, the character panel is open and the lobby root stays hidden
        // until a knight is chosen.
        KZLobby lobby = BootToLobby();
        Assert.True(lobby._characterUI.root.activeSelf);
        Assert.False(lobby._lobbyUI.root.activeSelf);

        Tap("UI Root/_characterUI/root/ZIG", "Clk_SelectOk_ZIG");
        Assert.Equal(enumKZCHARACTER.ZIG, Data.PlayerCharacterType);
        Assert.False(lobby._characterUI.root.activeSelf);
        Assert.True(lobby._lobbyUI.root.activeSelf);
        // Picking the first knight grants 300 gems and marks only the first attendance day. The
        // top bar shows the level, stars, coins and gems.
        Assert.Equal(300, Data.Gem);
        Assert.Equal(new[] { "1", "0", Data.Coin.ToString(), "300" }, new[] { lobby._topBar.level.text, lobby._topBar.star.text, lobby._topBar.coin.text, lobby._topBar.jem.text });
        Assert.Equal(new[] { true, false }, Data._player.AttendList.Take(2).Select(a => a.isAttend));
        int coin = Data.Coin;

        // Reloading the Lobby on the same day pays nothing more: gems and coins are unchanged, and
        // the second attendance day is still unset.
        Load("Lobby");
        Assert.True(KZLobby.instance._lobbyUI.root.activeSelf);
        Assert.Equal(300, Data.Gem);
        Assert.Equal(coin, Data.Coin);
        Assert.False(Data._player.AttendList[1].isAttend);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ZagGetsItsOwnCouponCodeAndTheDownloadLink()
    {
        KZLobby lobby = BootToLobby("ZAG");
        Assert.Equal(enumKZCHARACTER.ZAG, Data.PlayerCharacterType);

        Tap("UI Root/_lobbyUI/root/Coupon", "Clk_Coupon");
        Assert.False(lobby._lobbyUI.root.activeSelf);
        Assert.Equal("KNIGHTZAG", lobby._couponUI.couponLabel.text);
        // Console output is captured because the download tap writes its OpenURL call there.
        // finally restores the writer even if Tap fails.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { Tap("UI Root/_couponUI/root", "Clk_Download"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OpenURL https://play.google.com/", log.ToString());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FreeCoinsAfterTheVideoRiseEachTimeAndStartTheCooldown()
    {
        KZLobby lobby = BootToLobby("ZIG");
        int coin = Data.Coin;

        // The first video pays 200. After 60 s the remaining cooldown is close to 120 s, and the
        // label starts with 01:.
        Tap("UI Root/FreeCoin", "Clk_FreeCoin");
        Assert.Equal(coin + 200, Data.Coin);
        Assert.Equal((coin + 200).ToString(), lobby._topBar.coin.text);
        Engine.Run(60);
        Assert.InRange(KZFreeCoinTime.time, 119f, 121f);
        Assert.StartsWith("01:", KZFreeCoinTime._instance.timeLabel.text);

        // The second video pays 250, more than the first. 181 s later the label is empty and one
        // UI_Effect object shows, which opening the shop removes within a frame.
        Tap("UI Root/FreeCoin", "Clk_FreeCoin");
        Assert.Equal(coin + 450, Data.Coin);
        Engine.Run(181);
        Assert.Equal("", KZFreeCoinTime._instance.timeLabel.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("UI_Effect"));
        Tap("UI Root/_lobbyUI/root/Shop", "Clk_Shop");
        Engine.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("UI_Effect"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void OptionsHelpAndTutorialBubblesCloseLastFirstOnEscape()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Tap("UI Root/_lobbyUI/root/OPtion", "Clk_OPtion");
        Assert.True(KZPopup.Instance.option.activeSelf);
        Assert.False(lobby._lobbyUI.root.activeSelf);
        KZHelp help = KZHelp._instance;
        // Each help page shows a single label with Help: and the page name in lower case.
        foreach (string page in new[] { "Control", "Piece", "Item", "Stage", "Level" })
        {
            Tap("UI Root/Popup/option", "Clk_Help_" + page);
            Assert.Equal(new[] { "Help: " + page.ToLower() }, help.popup.GetComponentsInChildren<UILabel>().Select(l => l.text));
        }

        bool told = false;
        // OnOpenTutorial shows the LobbyGo bubble with its table text and keeps the callback until
        // the bubble closes.
        KZPopup.Instance.OnOpenTutorial("LobbyGo", () => told = true);
        Assert.Equal(ZGDataContainer.GetTutorialData("LobbyGo").TEXT, KZPopup.Instance.tutorialLabel.text);

        // Escape closes the newest layer first. The tutorial bubble goes first and runs its
        // callback, then the help page, then the options, which brings back the lobby root.
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(told);
        Assert.True(help.popup.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(help.popup.activeSelf);
        Assert.True(KZPopup.Instance.option.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.False(KZPopup.Instance.option.activeSelf);
        Assert.True(lobby._lobbyUI.root.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnAchievementRewardIsPaidOnceAndTheRowMovesToTheNextStep()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Data.Coin = 100000;
        Tap("UI Root/_lobbyUI/root/Upgrade", "Clk_Upgrade");
        // One direct enchant is enough to complete the first step of the EnchantWeapon
        // achievement.
        lobby.Clk_EnchantWeapon();
        Tap("UI Root", "Clk_Lobby");
        Tap("UI Root/_lobbyUI/root/Achievement", "Clk_Achievement");
        Engine.Frame();
        // There is one row for each achievement in the table.
        Assert.Equal(ZGDataContainer.GetAchivementsList().Length, Engine.FindAll<KZAchieveItem>().Count);
        Transform row = Row<KZAchieveItem>("Code", "EnchantWeapon");
        Assert.Equal(new[] { "1/1", "500", "Receive" }, new[] { Label(row, "Count"), Label(row, "Reword"), Label(row, "RewordLabel") });
        int coin = Data.Coin;

        // Receiving pays 500 and moves the row to its next step, 1/5 with a reward of 10. A second
        // tap while that step is in progress pays nothing, and ReceiveStep stays at 1.
        row.GetComponent<KZAchieveItem>().Clk_RewordButton();
        Assert.Equal(coin + 500, Data.Coin);
        Assert.Equal(new[] { "1/5", "10", "In progress" }, new[] { Label(row, "Count"), Label(row, "Reword"), Label(row, "RewordLabel") });
        row.GetComponent<KZAchieveItem>().Clk_RewordButton();
        Assert.Equal(coin + 500, Data.Coin);
        Assert.Equal(1, Knight.GetAchieve("EnchantWeapon").ReceiveStep);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AClearedMissionPaysOnceAndTheWeeklyListShowsItsOwnProgress()
    {
        BootToLobby("ZIG");
        KZSvQuest quest = Knight._dquestList[0], other = Knight._dquestList[1];
        // Adding one more than the target completes the first daily quest. The row still shows
        // target/target, so the shown progress is capped.
        Knight.SetQuestAdd((QUEST_TYPE)Enum.Parse(typeof(QUEST_TYPE), quest.Type), quest.MonsterId, quest.TargetCount + 1);
        Tap("UI Root/_lobbyUI/root/Mission", "Clk_Mission");
        Engine.Frame();
        Assert.Equal(Knight._dquestList.Count(q => q != null), Engine.FindAll<KZQuestItem>().Count);
        Transform row = Row<KZQuestItem>("Quest Type", quest.Type);
        Assert.Equal(new[] { quest.TargetCount + "/" + quest.TargetCount, "Receive" }, new[] { Label(row, "Progress Label"), Label(row, "Button Label") });
        Assert.Equal(other.Count + "/" + other.TargetCount, Label(Row<KZQuestItem>("Quest Type", other.Type), "Progress Label"));
        int coin = Data.Coin, gem = Data.Gem;

        // The reward may be coins or gems, so the two changes are added up and compared with
        // RewordCnt. A second receive pays nothing more.
        Tap("UI Root/Popup/QuestTrs/scrollView/QuestGridTrans/Quest Item(Clone)/Button", "Clk_Receive_Reword");
        Assert.Equal(quest.RewordCnt, Data.Coin - coin + Data.Gem - gem);
        Assert.Equal("Received", Label(row, "Button Label"));
        row.GetComponent<KZQuestItem>().Clk_Receive_Reword();
        Assert.Equal(quest.RewordCnt, Data.Coin - coin + Data.Gem - gem);

        // The weekly tab rebuilds the rows, and each one shows its own count over its target.
        Tap("UI Root/Popup/QuestTrs/weekMissionBt", "Clk_Week_Quest");
        Engine.Frame();
        Assert.All(Knight._wquestList.Where(q => q != null), q => Assert.Equal(q.Count + "/" + q.TargetCount, Label(Row<KZQuestItem>("Quest Type", q.Type), "Progress Label")));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GoPlaysTheChosenStageAndLevel()
    {
        KZLobby lobby = BootToLobby("ZIG");
        // With 1-2 as the furthest stage reached, 1-3 is open with no stars and 1-4 is locked.
        Knight.LastMap = 1;
        Knight.LastStage = 2;
        Tap("UI Root/_lobbyUI/root/Start", "Clk_Start");
        Assert.Equal("MAP 1", lobby._mapUI.mapLabel.text);
        Assert.Equal(new[] { "1-3 *0", "1-4 locked" }, lobby._mapUI.stages.Skip(2).Take(2).Select(l => l.text));

        // A locked stage opens no popup, while an open one sets the stage label.
        Tap("UI Root/_mapUI/root/Stage4", "Clk_Stage4");
        Assert.False(lobby._mapUI.popup.activeSelf);
        Tap("UI Root/_mapUI/root/Stage3", "Clk_Stage3");
        Assert.Equal("1-3", lobby._mapUI.stageLabel.text);
        // Go without a chosen level shows a message instead of loading. After Hard is picked, Go
        // switches to Loading with the map, stage and level stored on the knight.
        Tap("UI Root/_mapUI/root/popup", "Clk_Go");
        Assert.True(lobby._popUpUI.root.activeSelf);
        Assert.Equal(ZGLocalize.Text("ID_NOT_SELECTED_LEVEL"), lobby._popUpUI.messageLabel.text);
        Tap("UI Root/_popUpUI/root", "PopUpMessageClose");

        Tap("UI Root/_mapUI/root/popup", "Clk_Hard");
        Tap("UI Root/_mapUI/root/popup", "Clk_Go");
        Assert.Equal("Loading", Engine.SceneName);
        Assert.Equal(new[] { 1, 3, (int)enumStageLevel.HARD }, new[] { Knight.CurrentMap, Knight.CurrentStage, Knight.CurrentStageLevel });
        RunUntil("PlayScene");
    }

    [Fact]
    public void MapsWrapAtBothEndsAndOpenOnlyUpToTheNextStage()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Tap("UI Root/_lobbyUI/root/Start", "Clk_Start");
        // Going back from map 1 wraps to MAP_MAX_COUNT, shown as MAP 22. Its stage 1 stays shut
        // because that map has not been reached.
        lobby.Clk_BeforeMap();
        Assert.Equal(KZPlayerData.MAP_MAX_COUNT, Knight.CurrentMap);
        Assert.Equal("MAP 22", lobby._mapUI.mapLabel.text);
        lobby.Clk_Stage1();
        Assert.False(lobby._mapUI.popup.activeSelf);

        Knight.CurrentMap = KZPlayerData.MAP_MAX_COUNT;
        // Going forward from the last map wraps to 1, and the second tap lands on map 2. With 1-10
        // reached, stage 1 there opens and stage 2 does not.
        lobby.Clk_NextMap();
        Assert.Equal(1, Knight.CurrentMap);
        lobby.Clk_NextMap();
        Knight.LastMap = 1;
        Knight.LastStage = 10;
        lobby.Clk_Stage1();
        Assert.True(lobby._mapUI.popup.activeSelf);
        lobby.Clk_CloseStagePopUp();
        lobby.Clk_Stage2();
        Assert.False(lobby._mapUI.popup.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StarsAreCheckedNotSpent()
    {
        KZLobby lobby = BootToLobby("ZIG");
        // CheckCapital for stars checks the total without spending anything. It returns false with
        // a message at zero stars and true once 1-1 has three, and the total stays 3 afterwards.
        Assert.False(lobby.CheckCapital(enumKZSellType.STAR, 1));
        Assert.Equal(ZGLocalize.Text("ID_NOT_STAR"), lobby._popUpUI.messageLabel.text);
        Knight.GetMap(0).GetStage(0).Grade_NORMAL = 3;
        Assert.True(lobby.CheckCapital(enumKZSellType.STAR, 3));
        Assert.Equal(3, Knight.totalGradeCount);
    }
}
