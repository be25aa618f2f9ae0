/*
 * Drives ordinary stages end to end: walking to the goal, the clear popup's payout, stars and
 * saved grade, falls and defeat, traps, the shield and potions, star grading by time for each
 * difficulty, and where each end-popup button leads. Falls and traps are asserted to cost
 * MaxHP/10, and monster hits max(1, ATT - TotalDefence). PlayerQuestInGameCheckedClass flags show
 * which no-damage quest conditions a stage has broken.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    [Fact]
    public void StageIsWalkedToTheGoalAndTheClearPopupPaysAndSavesTheGrade()
    {
        StartStage();
        Assert.Equal(Here.transform.position, ZGPlayer.player.cachedTransform.position);
        Assert.Equal(Knight.MaxHP, Knight.HP);
        Assert.Null(ZGBlockManager.FindBlock(Here.transform.position.z - 1));    // no block stands before the path's start
        int coin = Data.Coin;
        Walk();
        Assert.Equal(BLOCK_TYPE.GOAL, Here._blockType);
        Assert.Equal(Here.transform.position, ZGPlayer.player.cachedTransform.position);
        // Walking alone already earns EXP and coin, and the HUD coin label shows the new total.
        Assert.True(Knight.GetStat().EXP > 0 && Data.Coin > coin);
        Assert.Equal(Data.Coin.ToString(), GameObject.Find("UI Root/HUD/_coinProc/_coinLabel").GetComponent<UILabel>().text);

        // the popup: clear, three stars within the stage's time, the timer, then the rewards and the buttons
        coin = Data.Coin;
        int exp = Knight.GetStat().EXP;
        Assert.True(EndPopup.gameObject.activeSelf);
        Assert.Equal("clear", EndPopup._messageSprite.spriteName);
        // The buttons stay hidden while the popup animates; after 5 s the stars, the timer and the
        // buttons are all shown.
        Assert.All(EndPopup._ButtonList, button => Assert.False(button.activeSelf));
        Engine.Run(5);
        Assert.All(EndPopup._starSprite.Take(3), star => Assert.Equal(1f, star.transform.GetChild(0).GetComponent<UISprite>().alpha));
        float time = ZGPlayer.player._playTime;
        // The timer shows _playTime as mm:ss: 75.4 s gives 01:15.
        Assert.Equal(string.Format("{0:D2}:{1:D2}", (int)time / 60, (int)time % 60), EndPopup._timerLabel.text);
        Assert.All(EndPopup._ButtonList, button => Assert.True(button.activeSelf));
        KZClearPopupItemSlot[] slots = EndPopup._clearItemUI._grid.GetComponentsInChildren<KZClearPopupItemSlot>();
        // Sums the count labels of every reward slot whose sprite name matches the type.
        int Reward(string type) => slots.Where(s => s._sprite.spriteName == type).Sum(s => int.Parse(s._count.text));
        Assert.True(Reward("COIN") > 0 && Reward("EXP") > 0);
        // The popup's rewards are paid on top of what the walk earned, during its animation.
        Assert.Equal(coin + Reward("COIN"), Data.Coin);
        Assert.Equal(exp + Reward("EXP"), Knight.GetStat().EXP);
        Assert.Empty(Engine.Exceptions);

        // the grade and the last stage cleared (the next one opens) are in the save
        Restart();
        Boot();
        // Grade 3 for map 1, stage 1 survives the restart, read through zero-based indexes.
        Assert.Equal(3, Knight.GetMap(0).GetStage(0).Grade_NORMAL);
        Assert.Equal((1, 1), (Knight.LastMap, Knight.LastStage));
    }

    // a wrong side is a fall: a tenth of the HP lost, the knight back on his block; at 0 HP the defeat popup (on the last map after the cut-in)
    [Theory]
    [InlineData(1)]
    [InlineData(KZPlayerData.MAP_MAX_COUNT)]
    public void FallsLoseTheStage(int map)
    {
        StartStage(map);
        ZGBlock block = Here;
        int hp = Knight.HP;
        // Steps left when no left block exists and right otherwise, onto the side expected to be
        // empty, which is a fall.
        Step(Here._leftScript == null);
        Assert.Equal(block, Here);
        Assert.Equal(block.transform.position, ZGPlayer.player.cachedTransform.position);
        Assert.Equal(hp - Knight.MaxHP / 10, Knight.HP);
        Assert.False(PlayerQuestInGameCheckedClass.CLEAR_NO_FALL);
        while (Knight.HP > 0) Step(Here._leftScript == null);
        KZLastMapFailCutIn cutIn = ZGUIManager._instance._lastMapFailCutIn;
        // On the last map the cut-in shows first and the popup waits; on other maps the popup
        // appears at once.
        Assert.Equal(map == KZPlayerData.MAP_MAX_COUNT, cutIn._tex.gameObject.activeSelf);
        Assert.Equal(map != KZPlayerData.MAP_MAX_COUNT, EndPopup.gameObject.activeSelf);
        // After 7 s the cut-in is gone, the time scale is back at 1 and the popup is shown.
        Engine.Run(7);
        Assert.False(cutIn._tex.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(EndPopup.gameObject.activeSelf);
        Assert.Equal("defeat", EndPopup._messageSprite.spriteName);
        Assert.False(EndPopup._nextButtonCollider.enabled);
        Assert.All(EndPopup._ButtonList, button => Assert.True(button.activeSelf));
        // A step after the defeat does not move the knight, and the stage's NORMAL grade stays 0.
        Step(true);
        Assert.Equal(block, Here);
        Assert.Equal(0, Knight.GetMap(map - 1).GetStage(0).Grade_NORMAL);
        Assert.Empty(Engine.Exceptions);
    }

    // after a defeat Next is greyed out: a tap on it is refused, as NGUI takes none through a disabled collider
    [Fact]
    public void ATapOnADisabledButtonIsRefused()
    {
        StartStage();
        // StageEnd(false) forces a defeat without any falls.
        ZGUIManager._instance.StageEnd(false);
        Engine.Run(5);
        StringWriter log = new StringWriter();
        // Host.Click returns false and writes its reason to the log.
        Assert.False(Host.Click("UI Root/End Popup/Next", "Clk_Next", log));
        Assert.StartsWith("the button is disabled", log.ToString());
        // Two more seconds show that nothing happened: still PlayScene, still stage 1.
        Engine.Run(2);
        Assert.Equal(("PlayScene", 1), (Engine.SceneName, Knight.CurrentStage));
    }

    [Fact]
    public void HeldShieldBlocksTheMonsterAhead()
    {
        StartStage();
        // Walks until a neighbouring block holds a monster; ?? prefers the left one when both do.
        Walk(() => (Here._leftScript ?? Here._rightScript)._monsterTRS != null);
        ZGExcelData_Monster monster = (Here._leftScript ?? Here._rightScript)._monsterTRS.GetComponent<ZGMonster>()._monsterData;
        int hp = Knight.HP;
        Hud("Shield", "Clk_Shield");
        // Two attack intervals with the shield held cost no HP; one interval after release costs
        // exactly one hit.
        Engine.Run(monster.ASPD * 2 + 0.1f);
        Assert.Equal(hp, Knight.HP);
        Hud("Shield", "Release_Shield");
        Engine.Run(monster.ASPD + 0.1f);
        Assert.Equal(hp - Math.Max(1, monster.ATT - Knight.TotalDefence()), Knight.HP);
        Assert.False(PlayerQuestInGameCheckedClass.CLEAR_NO_DAMAGE);
    }

    // a trap hurts the knight standing on it once in each of its active windows (ETime on, STime off)
    [Fact]
    public void TrapHurtsOnlyInItsWindow()
    {
        StartStage();
        ZGExcelData_Trap fire = ZGDataContainer.GetExcelData("Trap", "FIRE") as ZGExcelData_Trap;
        // A FIRE trap is placed on the knight's own block and given its data.
        Here._trapTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab("FIRE"), Here._thisTRS);
        Here._trapTRS.GetComponent<ZGTrap>().SetZGStatus(fire);
        int hp = Knight.HP, damage = Knight.MaxHP / 10;
        // Timeline: one hit within the first half of ETIME; none through the rest of ETIME plus
        // 90% of STIME; another once the next window starts. With ETIME 2 and STIME 4: a hit by 1
        // s, none by 5.6 s, a second hit by 7.4 s.
        Engine.Run(fire.ETIME / 2);
        Assert.Equal(hp - damage, Knight.HP);
        Assert.False(PlayerQuestInGameCheckedClass.CLEAR_NO_TRAP);
        Engine.Run(fire.ETIME / 2 + fire.STIME * 0.9f);
        Assert.Equal(hp - damage, Knight.HP);
        Engine.Run(fire.STIME * 0.2f + fire.ETIME / 2);
        Assert.Equal(hp - 2 * damage, Knight.HP);
    }

    [Fact]
    public void PotionHealsOnlyWhileOneIsLeft()
    {
        StartStage();
        // A fall hurts the knight, yet this tap changes nothing because Data.Potion is only set to
        // 1 afterwards, and CLEAR_NO_HP stays true.
        Step(Here._leftScript == null);
        int hurt = Knight.HP;
        Hud("Potion", "Clk_Potion");
        Assert.Equal(hurt, Knight.HP);
        Assert.True(PlayerQuestInGameCheckedClass.CLEAR_NO_HP);
        // One potion heals to MaxHP, drops the count and its label to 0, and breaks CLEAR_NO_HP.
        Data.Potion = 1;
        Hud("Potion", "Clk_Potion");
        Assert.Equal(Knight.MaxHP, Knight.HP);
        Assert.Equal(0, Data.Potion);
        Assert.Equal("0", GameObject.Find("UI Root/HUD/Buttons/Potion/_countLabel").GetComponent<UILabel>().text);
        Assert.False(PlayerQuestInGameCheckedClass.CLEAR_NO_HP);
        // After another fall, a tap with no potions left keeps HP at MaxHP - MaxHP/10.
        Step(Here._leftScript == null);
        Engine.Run(4);
        Hud("Potion", "Clk_Potion");
        Assert.Equal(Knight.MaxHP - Knight.MaxHP / 10, Knight.HP);
    }

    // NORMAL: 3 stars within the stage's time, 2 within half again, else 1; HARD and HELL: 1 star within the time, else 0
    [Theory]
    [InlineData(enumStageLevel.NORMAL, 1.0f, 3)]
    [InlineData(enumStageLevel.NORMAL, 1.5f, 2)]
    [InlineData(enumStageLevel.NORMAL, 1.6f, 1)]
    [InlineData(enumStageLevel.HARD, 1.0f, 1)]
    [InlineData(enumStageLevel.HARD, 1.1f, 0)]
    [InlineData(enumStageLevel.HELL, 1.0f, 1)]
    [InlineData(enumStageLevel.HELL, 1.1f, 0)]
    public void StarsByTimeForEachLevel(enumStageLevel level, float timeFactor, int stars)
    {
        StartStage(1, 3, level);
        // The play time is set to the level's stage time times the factor before StageEnd(true)
        // grades it.
        ZGPlayer.player._playTime = ZGDataContainer.GetStageData(1, 3).GetTime(level) * timeFactor;
        ZGUIManager._instance.StageEnd(true);
        KZSvStage stage = Knight.GetMap(0).GetStage(2);
        // (int)level indexes the grades in NORMAL, HARD, HELL order.
        Assert.Equal(stars, new[] { stage.Grade_NORMAL, stage.Grade_HARD, stage.Grade_HELL }[(int)level]);
    }

    // after a clear of 1-1: Next plays 1-2's "in" cartoon first, Replay plays 1-1 again, Lobby goes to the lobby
    [Theory]
    [InlineData("Next", "Clk_Next", "Cartoon", 2)]
    [InlineData("Replay", "Clk_RePlay", "PlayScene", 1)]
    [InlineData("Lobby", "Clk_Lobby", "Lobby", 1)]
    public void EndPopupButtonsGoWhereTheySay(string button, string method, string scene, int stage)
    {
        StartStage();
        ZGUIManager._instance.StageEnd(true);
        // Five seconds let the popup's buttons appear before the tap; RunUntil then waits for the
        // scene each button loads.
        Engine.Run(5);
        Tap("UI Root/End Popup/" + button, method);
        RunUntil(scene);
        Assert.Equal(stage, Knight.CurrentStage);
    }
}
