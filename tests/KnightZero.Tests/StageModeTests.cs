/*
 * Each test starts or walks a stage through GameTest helpers, then inspects scene objects by path
 * and static state such as ZGBlockManager, KZFeverUI and the player's buff fields. Time moves only
 * through Engine.Run and Engine.Frame, so every duration asserted is in simulated seconds. A quest
 * counter is checked by replacing slot 0 of Knight._wquestList before the event that should count,
 * since a quest set afterwards would stay at 0. Each test ends by asserting that Engine recorded
 * no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Boss, fever, buffs, fire and weather, stage types, screen mode, and the death knight's mini-game.
public class StageModeTests : GameTest
{
    static ZGPlayer Player => ZGPlayer.player;
    /// <summary>
    /// The first boss in the scene, or null when none exists: Walk(() =&gt; Boss != null) waits for
    /// it to spawn, and Assert.Null(Boss) checks that it was defeated.
    /// </summary>
    static KZBossMonster Boss => Engine.FindAll<KZBossMonster>().FirstOrDefault();

    // a weekly quest of the type, counted from 0
    static KZSvQuest Quest(string type) => Knight._wquestList[0] = new KZSvQuest { Type = type, TargetCount = 9 };

    [Fact]
    public void BossStageEndsWithTheBossDefeatedAndNextGoesToTheNextMap()
    {
        StartStage(1, 10);
        Walk(() => Boss != null);
        Assert.Equal("B01", Boss._monsterData.CODE);
        // The boss sits under a block and is registered as that block's _monsterTRS, so block
        // lookups find it like any other monster.
        Assert.Same(Boss.transform, Boss.transform.parent.GetComponent<ZGBlock>()._monsterTRS);
        // The boss effect is checked after 1.5 simulated seconds, giving it time to appear.
        Engine.Run(1.5f);
        Assert.True(GameObject.Find("Background/_bossEffect") != null);
        // The quest is set before the final walk so that the boss kill counts into it.
        KZSvQuest quest = Quest("CLEAR_BOSS");
        Walk();
        Assert.Null(Boss);
        Assert.Equal(BLOCK_TYPE.GOAL, Here._blockType);
        Assert.Equal(STAGE_TYPE.Boss, ZGBlockManager._stageType);
        Assert.Equal(1, quest.Count);
        // Next after map 1's boss stage (stage 10) goes to map 2, stage 1, not to stage 11.
        EndPopup.Clk_Next();
        Assert.Equal((2, 1), (Knight.CurrentMap, Knight.CurrentStage));
        Assert.Empty(Engine.Exceptions);
    }

    // Brings the death knight (map 22) to half HP: his skill opens the mini-game and locks the knight; returns the buttons lit in the show, in order.
    static List<string> DeathKnightSkill()
    {
        StartStage(22, 10);
        Walk(() => Boss != null);
        Walk(() => Engine.FindAll<KZDeathKnightModeUI>().Count > 0);
        // HP*2 <= 1200 checks that the boss is at or below 600 HP when the mini-game has opened.
        Assert.True(Boss._monsterData.HP * 2 <= 1200);
        Assert.False(Boss.enabled);
        Vector3 pos = Player.cachedTransform.position;
        // Both move buttons are pressed; the unchanged position shows the knight is locked.
        Player.Clk_Left(); Player.Clk_RIght();
        Assert.Equal(pos, Player.cachedTransform.position);
        var lit = new List<string>();
        // Samples 150 frames. Only labels under the Buttons node whose text starts with B are
        // read. A label is recorded only when it differs from the last one added, so a button lit
        // across many frames counts once.
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            foreach (UILabel label in Engine.FindAll<UILabel>().Where(l => l.text.StartsWith("B") && l.transform.parent.parent.name == "Buttons"))
                if (lit.LastOrDefault() != label.text) lit.Add(label.text);
        }
        return lit;
    }

    /// <summary>
    /// Taps a mini-game button by name, such as B1, under the cloned death mode object; the
    /// two-argument Tap is the GameTest helper.
    /// </summary>
    static void Tap(string button) => Tap("UI Root/HUD/DeathModeObject(Clone)/Mode/Buttons/" + button, "Clk_Button");

    [Fact]
    public void DeathKnightSkillSolvedFreesTheKnight()
    {
        List<string> lit = DeathKnightSkill();
        Assert.Equal(2, lit.Count);
        // Tapping the lit buttons in the order they were shown solves the mini-game.
        foreach (string button in lit) Tap(button);
        Assert.Equal("DK_Face_Complete", GameObject.Find("UI Root/HUD/DeathModeObject(Clone)/Mode/Face").GetComponent<UISprite>().spriteName);
        // After one second the mode UI is destroyed and the boss is enabled again, so a move now
        // hits it and lowers its HP.
        Engine.Run(1f);
        Assert.Null(GameObject.Find("UI Root/HUD/DeathModeObject(Clone)"));
        Assert.True(Boss.enabled);
        Assert.Empty(Engine.FindAll<KZBossDeathKnightSkillAni>());
        int hp = Boss._monsterData.HP;
        Player.Clk_Left(); Player.Clk_RIght();
        Assert.True(Boss._monsterData.HP < hp);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeathKnightSkillFailedStunsTheKnightForTheSkill()
    {
        List<string> lit = DeathKnightSkill();
        // Taps the first of B1 to B3 that differs from the first lit button, so the first answer
        // is always wrong; for example, with lit[0] as B1 it taps B2.
        Tap(new[] { "B1", "B2", "B3" }.First(b => b != lit[0]));
        Assert.Equal("DK_Face_Fail", GameObject.Find("UI Root/HUD/DeathModeObject(Clone)/Mode/Face").GetComponent<UISprite>().spriteName);
        // 0.6 s after the failure the skill animation is playing and the stun is visible; moves
        // made during the stun leave the boss HP unchanged.
        Engine.Run(0.6f);
        Assert.Single(Engine.FindAll<KZBossDeathKnightSkillAni>());
        Assert.True(Player._stunEffect._playerStun.activeSelf);
        Assert.True(Boss.enabled);
        int hp = Boss._monsterData.HP;
        Player.Clk_Left(); Player.Clk_RIght();
        Assert.Equal(hp, Boss._monsterData.HP);
        // A further 1.6 s ends both the animation and the stun, so the next move hits again.
        Engine.Run(1.6f);
        Assert.Empty(Engine.FindAll<KZBossDeathKnightSkillAni>());
        Assert.False(Player._stunEffect._playerStun.activeSelf);
        Player.Clk_Left(); Player.Clk_RIght();
        Assert.True(Boss._monsterData.HP < hp);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SixClearsFillTheFeverAndTheNextStageIsTheFeverMap()
    {
        StartStage(1, 1);
        // Five fever letters are already marked, so this stage's clear brings the count to 6/6.
        for (int i = 0; i < 5; i++) Knight._feverData[i]._isGet = true;
        Walk();
        Assert.Equal("FEVER 6/6", GameObject.Find("UI Root/HUD/Fever/_letterLabel").GetComponent<UILabel>().text);
        Assert.True(GameObject.Find("Player/Fever E2/_fontpSprite") != null);

        // The quest is set before RePlay because entering the fever stage is what counts; entering
        // also resets the letters to 0/6.
        KZSvQuest quest = Quest("ENTER_FEVER");
        EndPopup.Clk_RePlay();
        RunUntil("PlayScene");
        Engine.Run(0.2f);
        Assert.True(KZFeverUI.IsFever);
        Assert.Equal(STAGE_TYPE.Fever, ZGBlockManager._stageType);
        Assert.True(GameObject.Find("GamePlay/_feverObject") != null);
        Assert.Equal(1, quest.Count);
        Assert.Equal("FEVER 0/6", GameObject.Find("UI Root/HUD/Fever/_letterLabel").GetComponent<UILabel>().text);

        // The fever run is walked until its last map, which is a normal stage without the fever
        // object; the goal after it ends fever entirely, and the letters stay at 0/6.
        Walk(() => KZFeverUI.IsFeverLastMap);
        Assert.Equal(STAGE_TYPE.Normal, ZGBlockManager._stageType);
        Assert.Null(GameObject.Find("GamePlay/_feverObject"));
        Walk();
        Assert.Equal(BLOCK_TYPE.GOAL, Here._blockType);
        Assert.False(KZFeverUI.IsFever || KZFeverUI.IsFeverLastMap);
        Assert.Equal("FEVER 0/6", GameObject.Find("UI Root/HUD/Fever/_letterLabel").GetComponent<UILabel>().text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AChestOnTheSafePathGivesABuffThatRunsOut()
    {
        StartStage(1, 5);
        // Walks until either buff is set. The chest that gave it lies on a Safe MID path and has
        // been removed from the block.
        Walk(() => Player._shieldBuff.BUFF != PLAYER_BUFF.NONE || Player._reverseBuff.BUFF != PLAYER_BUFF.NONE);
        Assert.StartsWith("Safe MID", Here.transform.parent.name);
        ZGBUFFData buff = Player._shieldBuff.BUFF != PLAYER_BUFF.NONE ? Player._shieldBuff : Player._reverseBuff;
        Assert.NotEqual(PLAYER_BUFF.NONE, buff.BUFF);
        Assert.Null(Here._chestTRS);
        // The label counts down whole seconds from 10: it reads 5 after 5 s, and after 10.1 s the
        // buff is NONE and the label is empty.
        Assert.Equal(buff.BUFF + " 10", Player._buffLabel.text);
        Engine.Run(5f);
        Assert.Equal(buff.BUFF + " 5", Player._buffLabel.text);
        Engine.Run(5.1f);
        Assert.Equal(PLAYER_BUFF.NONE, buff.BUFF);
        Assert.Equal("", Player._buffLabel.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShieldBuffBlocksDamageAndReverseSwapsTheSides()
    {
        StartStage(1, 1);
        // With the shield buff active, a trap hit leaves HP at its maximum.
        Player.OnBuff(PLAYER_BUFF.SHIELD);
        Engine.Frame();
        Assert.True(Player._shieldBuff._effectObject.activeSelf);
        Player.TrapDamage();
        Assert.Equal(Knight.MaxHP, Knight.HP);

        // The reverse buff also tints the body away from white.
        Player.OnBuff(PLAYER_BUFF.REVERSE);
        Engine.Run(0.5f);
        Assert.NotEqual(Color.white, Player._body.color);
        // Reverse swaps the controls: pressing the side opposite the neighbour still moves onto
        // it. For example, with a right neighbour, Clk_Left moves right. The ?? picks the right
        // block when both exist.
        ZGBlock next = Here._rightScript ?? Here._leftScript;
        if (next == Here._rightScript) Player.Clk_Left(); else Player.Clk_RIght();
        Assert.Same(next, Here);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FireFallsOnTheKnightOnALavaMap()
    {
        // Map 19 has the lava group but neither snow nor clouds.
        StartStage(19, 1);
        Assert.True(GameObject.Find("GamePlay/_lavaGroup") != null);
        Assert.Null(GameObject.Find("GamePlay/_snowWeather"));
        Assert.Null(GameObject.Find("GamePlay/Clouds/Cloud 1"));
        Walk(() => Player.cachedTransform.position.z >= 1, 1);
        int hp = Knight.HP;
        // Waits up to 400 frames for falling fire; Single then requires exactly one missile, above
        // the knight.
        for (int i = 0; i < 400 && Engine.FindAll<ZGMissile>().Count == 0; i++) Engine.Frame();
        ZGMissile fire = Engine.FindAll<ZGMissile>().Single();
        Assert.True(fire.transform.position.y > Player.cachedTransform.position.y);
        Engine.Run(3f);
        Assert.Empty(Engine.FindAll<ZGMissile>());
        // The fire costs a tenth of MaxHP: from 100 HP with MaxHP 100, 90 is left.
        Assert.Equal(hp - Knight.MaxHP / 10, Knight.HP);
        Assert.Empty(Engine.Exceptions);
    }

    // an attacker (map 5) shoots at the knight within its range: the missile hurts him unless the shield is held; a new play clears those in flight
    [Fact]
    public void AttackersMissileHurtsTheKnightAndANewPlayClearsIt()
    {
        StartStage(5);
        ZGMonster attacker = Engine.FindAll<ZGMonster>().Single(m => m._monsterData.TYPE == OBJECT_TYPE.ATTACKER);
        static bool Flying() => Engine.FindAll<MonsterMissile>().Count > 0;
        // Walks until the ATTACKER monster is at most 4 units of z ahead of the current block.
        Walk(() => attacker.transform.position.z - Here._thisTRS.position.z <= 4);
        int hp = Knight.HP;
        // ASPD + 1 seconds covers one attack interval, so the missile has landed by then.
        Engine.Run(attacker._monsterData.ASPD + 1f);
        Assert.False(Flying());
        // A hit costs ATT minus total defence, but at least 1: ATT 5 against defence 8 still costs
        // 1.
        Assert.Equal(hp - System.Math.Max(1, attacker._monsterData.ATT - Knight.TotalDefence()), Knight.HP);
        hp = Knight.HP;
        // With the shield held for another interval, the missile costs nothing.
        Hud("Shield", "Clk_Shield");
        Engine.Run(attacker._monsterData.ASPD + 1f);
        Assert.Equal(hp, Knight.HP);
        Hud("Shield", "Release_Shield");
        while (!Flying()) Engine.Frame();
        ZGGamePlay.INSTANCE.Play();
        Engine.Frame();
        Assert.False(Flying());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TimeStageIsLostWhenTheHourglassRunsOut()
    {
        // Map 1, stage 4 is timed: its label reads 29 at the start, and after 29.5 s play has
        // stopped with a defeat.
        StartStage(1, 4);
        Assert.Equal("Time attack: beat the clock!", KZPopup.Instance.tutorialLabel.text);
        Assert.Equal("29", ZGUIManager._instance._hourglassProc._timeLabel.text);
        Engine.Run(29.5f);
        Assert.False(Player._isPlay);
        Assert.Equal("defeat", EndPopup._messageSprite.spriteName);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InvisiStageHidesThePathAndCountsTheTransparentClear()
    {
        StartStage(1, 7);
        // Stage 7 covers the path with the zombie screen.
        Assert.True(GameObject.Find("GamePlay/ZombieScreen/_screen") != null);
        // The quest is set before the walk, so the goal counts one transparent clear.
        KZSvQuest quest = Quest("CLEAR_TRANSPARENT");
        Walk();
        Assert.Equal(BLOCK_TYPE.GOAL, Here._blockType);
        Assert.Equal(1, quest.Count);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ScreenModeSwitchesBetweenLandscapeAndPortrait()
    {
        StartStage(1, 1);
        // Each toggle is given 0.6 s. Portrait stores Portrait under the key "ScrreenMode", sets
        // the camera size to 1.3 and scales Background by 1.3/0.85, about 1.529. Landscape returns
        // the camera to 0.85 and the scale to 1.
        ZGGamePlay.INSTANCE.Clk_ScreenModeChange();
        Engine.Run(0.6f);
        Assert.Equal((int)ScreenOrientation.Portrait, PlayerPrefs.GetInt("ScrreenMode"));
        Assert.Equal(1.3f, Camera.main.orthographicSize);
        Assert.True(GameObject.Find("UI Root/HUD/Portrait") != null);
        Assert.Null(GameObject.Find("UI Root/HUD/Landscape"));
        Assert.Equal(1.3f / 0.85f, GameObject.Find("Background").transform.localScale.x, 3);
        ZGGamePlay.INSTANCE.Clk_ScreenModeChange();
        Engine.Run(0.6f);
        Assert.Equal(0.85f, Camera.main.orthographicSize);
        Assert.True(GameObject.Find("UI Root/HUD/Landscape") != null);
        Assert.Equal(1f, GameObject.Find("Background").transform.localScale.x, 3);
        Assert.Empty(Engine.Exceptions);
    }
}
