/*
 * Drives the boot path through the test host: the logo fading in, a first boot that runs through
 * the opening cartoon to the main menu, the loading screen, and the stage cartoons shown before
 * and after a stage. Time advances only through Engine.Frame and Engine.Run, so the scene seen at
 * each assertion depends on how many frames have run. CartoonThen expects a cartoon already queued
 * by KZCartoon.CartoonPlay.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void LogoFadesInFrameByFrame()
    {
        Load("Logo");
        UITexture logo = GameObject.Find("Logo/Logo 1").GetComponent<UITexture>();
        // One frame runs before alpha is read, so the baseline is taken after the first update.
        // Half a second later alpha must be higher but still below 1, with the Logo scene still
        // up.
        Engine.Frame();
        float before = logo.alpha;
        Engine.Run(0.5f);
        Assert.Equal("Logo", Engine.SceneName);
        Assert.True(logo.alpha > before && logo.alpha < 1f);

        // a key or a wait without its value, or with one that is not a key or a number, is answered with its usage
        StringWriter log = new StringWriter();
        // Each malformed command writes exactly one usage line. Empty entries are dropped from the
        // split, so the count and order of lines are what get compared.
        foreach (string line in new[] { "key", "key Nope", "wait", "wait soon" }) Host.Execute(line, log);
        Assert.Equal(new[] { "usage: key <KeyCode>", "usage: key <KeyCode>", "usage: wait <seconds>", "usage: wait <seconds>" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void FirstBootPlaysOpeningCartoonThenMainMenuAndNextBootGoesStraightOn()
    {
        Load("Logo");
        // With an empty persistent folder there is no save, so the logo leads to the cartoon, and
        // a new player's data is created by then.
        RunUntil("Cartoon");
        KZPlayerData pd = KZPlayerData.GetInstance();
        Assert.Equal("SW1", pd._zig.WeaponList[0].Code);
        Assert.Equal("SP1", pd._zag.WeaponList[0].Code);
        Assert.Equal(6, pd._zig.ArtifactList.Count(x => x != null));
        Assert.Equal("HM1", pd._zag.GetItem(enumKZItemType.HELMET).Code);
        Assert.All(pd._zig._dquestList, q => Assert.Equal("D", q.Gubun));
        Assert.All(pd._zag._wquestList, q => Assert.Equal("W", q.Gubun));
        Assert.Equal("ANI_Openning", KZCartoon.CartoonKey);
        Assert.Equal("Long ago, the Zero Knights fell...", Engine.FindAll<UILabel>().Single(l => l.gameObject.activeSelf).text);
        RunUntil("MainMenu");
        Tap("MainMenu", "Clk_Start");
        Assert.Equal("Lobby", KZLoading.NextSceneName);

        // Restart clears objects and singletons but keeps the persistent folder, so the second
        // Boot finds the save and goes straight to MainMenu.
        Restart();
        Boot();
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LoadingShowsTipAndRisingPercentThenNextSceneThenEndAction()
    {
        Boot();
        bool ended = false;
        // The end action records whether MainMenu is already the active scene when it runs.
        KZLoading.LoadLevel("MainMenu", () => ended = Engine.SceneName == "MainMenu");
        Engine.Frame();
        KZLoadingScene loading = Engine.FindAll<KZLoadingScene>().Single();
        Assert.DoesNotContain("ID_TIP", loading._tip.text);
        Assert.True(loading._titleLoading.activeSelf && !loading._defaultLoading.activeSelf);
        int last = -1;
        // At most 100 frames. On each frame the first percent label must not fall below the last
        // value read.
        for (int i = 0; i < 100 && !ended; i++)
        {
            int percent = int.Parse(loading._percent[0].text.TrimEnd('%'));
            Assert.True(percent >= last);
            last = percent;
            Engine.Frame();
        }
        Assert.True(ended);
        Assert.Equal("100%", loading._percent[0].text);
        // One more frame after the end action removes the loading scene object and clears
        // NextSceneName.
        Engine.Frame();
        Assert.Empty(Engine.FindAll<KZLoadingScene>());
        Assert.Equal("", KZLoading.NextSceneName);
    }

    // From the cartoon to the Loading scene that takes the player on: the Space key once it has ended, or its 10 s timer.
    static string CartoonThen(bool skip)
    {
        RunUntil("Cartoon");
        // Both waits leave the scene on Cartoon. With skip, the Space key then switches to Loading
        // within one frame; otherwise RunUntil waits for the timer.
        Engine.Run(skip ? 3.2f : 12.5f);
        Assert.Equal("Cartoon", Engine.SceneName);
        if (skip) { Input.PressKey(KeyCode.Space); Engine.Frame(); Assert.Equal("Loading", Engine.SceneName); }
        RunUntil("Loading");
        return KZLoading.NextSceneName;
    }

    [Fact]
    public void StageCartoonsPlayOnceInBeforeTheStageAndOutAfterIt()
    {
        Boot();
        KZPlayerData pd = KZPlayerData.GetInstance();
        pd.SelectCharacter(enumKZCHARACTER.ZIG);
        Assert.False(KZCartoon.IsCartoon_In(1, 1));
        Assert.True(KZCartoon.IsCartoon_In(1, 2));
        Assert.False(KZCartoon.IsCartoon_Out(1, 2));
        // After the 1-2 in-cartoon has played and led on, it is marked as seen, so IsCartoon_In
        // turns false for it.
        KZCartoon.CartoonPlay(1, 2);
        Assert.Equal("PlayScene", CartoonThen(true));
        Assert.False(KZCartoon.IsCartoon_In(1, 2));
        Assert.True(KZCartoon.IsCheckedCartoon("ANI_ZIG_1_in"));

        Assert.True(KZCartoon.IsCartoon_Out(1, 10));
        KZCartoon.CartoonPlay(1, 10);
        Assert.Equal("Lobby", CartoonThen(false));
        Assert.False(KZCartoon.IsCartoon_Out(1, 10));

        // Seen cartoons are tracked by a key that contains the knight, so ZAG still has its 1-2
        // in-cartoon.
        pd.SelectCharacter(enumKZCHARACTER.ZAG);
        Assert.True(KZCartoon.IsCartoon_In(1, 2));
        Assert.Empty(Engine.Exceptions);
    }
}
