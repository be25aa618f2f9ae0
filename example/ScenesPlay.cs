// The "PlayScene" scene: the stage — camera, ZGGamePlay with its block patterns, the knight, the background and weather, the HUD, the end popup.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the play stage in a fixed order. First come the block manager and its inactive
    /// pattern prefabs, then the knight, camera and background, then the HUD, end popup and
    /// tutorial. Last, PlayModes adds the mode parts, reusing the patterns holder, player and HUD
    /// made here.
    /// </summary>
    static void PlayScene()
    {
        ZGGamePlay play = Make("GamePlay").AddComponent<ZGGamePlay>();
        ZGBlockManager blocks = play._blockManager = Make("BlockManager", play.transform).AddComponent<ZGBlockManager>();
        // the pattern prefabs the block manager holds (kept inactive, as assets are)
        Transform patterns = Make("Patterns").transform;
        patterns.gameObject.SetActive(false);
        // One start pattern per map, each three blocks long: an empty first block, then two coin
        // blocks, stepping right and then left.
        blocks._startPattern = new ZGBlockPattern[KZPlayerData.MAP_MAX_COUNT];
        for (int i = 0; i < blocks._startPattern.Length; i++) blocks._startPattern[i] = Pattern(patterns, "Start " + (i + 1), "RL", "-CC");
        blocks._safePattern_MID = Pattern(patterns, "Safe MID", "LR", "CCC");
        blocks._safePattern_END = Pattern(patterns, "Safe END", "RR", "CCG");
        // the first-time stage: right, left, a trap, a monster, the angel, the goal, as KZTutorialPlay's steps wait for them
        blocks._tutorialPattern = Pattern(patterns, "Tutorial", "RRLLRRRRRRRR", "------T--M--G");
        // Block 11 is the '-' just before the goal; this replaces its empty data with a sure
        // angel.
        blocks._tutorialPattern._blockList[11]._blockTypeData = new[] { Kind(BLOCK_OBJECT.ANGEL, 100) };
        // Path C has eight steps and so nine blocks, while A and B have seven steps and eight
        // blocks; every block is the '?' mix.
        ZGBlockPattern[] pool = { Pattern(patterns, "Path A", "RRLRLLR", "????????"), Pattern(patterns, "Path B", "LLRLRRL", "????????"), Pattern(patterns, "Path C", "RLLRRLRL", "?????????") };
        for (int map = 0; map < KZPlayerData.MAP_MAX_COUNT; map++)
            for (int stage = 0; stage < KZPlayerData.STAGE_MAX_COUNT; stage++)
            {
                // Stages 1 to 4 get one pattern, 5 to 8 get two, and so on. The pool index starts
                // at map+stage and cycles through the three paths; for example, map 1 stage 6 (TAG
                // "1-6") has map 0 and stage 5, so it gets pool[2] and then pool[0], which is Path
                // C then Path A.
                ZGBlockPattern[] list = new ZGBlockPattern[1 + stage / 4];
                for (int i = 0; i < list.Length; i++) list[i] = pool[(map + stage + i) % pool.Length];
                blocks._blockPatterns.Add(new ZGBlockPatternContainer { _blockPattern = list, TAG = (map + 1) + "-" + (stage + 1) });
            }

        play._slimeKingMissileSpriteList = new[] { new Sprite { name = "missile" } };
        ZGPlayer player = Make("Player").AddComponent<ZGPlayer>();
        player._damageEffect._changeColor = Color.red;
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        // The camera follows the knight 0.3 units above it and 10 units back along z.
        camera.AddComponent<Camera>().orthographicSize = 0.85f;
        FollowCamera follow = camera.AddComponent<FollowCamera>();
        follow.target = player.gameObject;
        follow.offset = new Vector3(0f, 0.3f, -10f);

        ZGBackGroundMap background = Make("Background").AddComponent<ZGBackGroundMap>();
        // One background sprite per map, named map1 onward.
        background._stageSprite = new Sprite[KZPlayerData.MAP_MAX_COUNT];
        for (int i = 0; i < background._stageSprite.Length; i++) background._stageSprite[i] = new Sprite { name = "map" + (i + 1) };
        background._feverSprite = new Sprite { name = "fever" };
        // The screen-size component lives on the background object and is reached through
        // play._screenModeData.
        play._screenModeData._screenSize = background.gameObject.AddComponent<ZGSpriteScreenSize>();
        play._cloudManager = Make("Clouds", play.transform).AddComponent<ZGCloudManager>();
        play._cloudManager._clouds = new[] { Make("Cloud 1", play._cloudManager.transform), Make("Cloud 2", play._cloudManager.transform) };
        play._zombieScreen = Make("ZombieScreen", play.transform).AddComponent<KZZombieScrren>();
        GameObject missiles = Make("MissileManager", play.transform);
        // Created inactive; PlayModes later moves it under the lava group and switches it back on.
        missiles.SetActive(false);
        play._missileManager = missiles.AddComponent<ZGMissileManager>();

        // the HUD: gauges, coins, potion, and the buttons that appear when the stage starts
        GameObject ui = Make("UI Root");
        ui.AddComponent<KZPause>();
        ZGUIManager manager = ui.AddComponent<ZGUIManager>();
        manager._cover.SetActive(false);
        Under(manager._hourglassProc._hourglassObject, manager._hourglassProc._timeLabel);
        KZPlayerInfoUI hud = Make("HUD", ui.transform).AddComponent<KZPlayerInfoUI>();
        // This camera is later the buff label tracer's UI camera in PlayModes.
        hud._effectCameraTRS = Make("Effect Camera", ui.transform).AddComponent<Camera>().transform;
        GameObject buttons = Make("Buttons", hud.transform);
        buttons.SetActive(false);
        foreach (string name in new[] { "Left", "Right", "Shield", "Potion" }) Make(name, buttons.transform).AddComponent<UILabel>().text = name;
        // The potion count label, cooldown sprite and bounce tween become children of the Potion
        // button object.
        Under(buttons.transform.Find("Potion").gameObject, hud._potionProc._countLabel, hud._potionProc._coolTimeSprite, hud._potionProc._bounceTween);
        // The buttons group is the manager's only dynamic object.
        manager._dynamicObjects = new[] { buttons };

        // the end popup: message, stars, timer, rewards, buttons
        KZClearDefeat end = Make("End Popup", ui.transform).AddComponent<KZClearDefeat>();
        end._gamePlay = play;
        // Four stars, each with a Fill sprite as its child.
        end._starSprite = new UISprite[4];
        for (int i = 0; i < end._starSprite.Length; i++)
        {
            end._starSprite[i] = Make("Star " + (i + 1), end.transform).AddComponent<UISprite>();
            Make("Fill", end._starSprite[i].transform).AddComponent<UISprite>();
        }
        end._ButtonList = new GameObject[3];
        string[] names = { "Next", "Replay", "Lobby" };
        // The assignment inside the parentheses stores each button before its label is added, so
        // index 0 is Next, 1 is Replay and 2 is Lobby.
        for (int i = 0; i < names.Length; i++) (end._ButtonList[i] = Make(names[i], end.transform)).AddComponent<UILabel>().text = names[i];
        Under(end._ButtonList[0], end._nextButtonSprite);
        // The old collider's whole object is destroyed, and a new Collider on the Next button
        // takes its place in _nextButtonCollider.
        Object.Destroy(end._nextButtonCollider.gameObject);
        end._nextButtonCollider = end._ButtonList[0].AddComponent<Collider>();
        end._defeatOffObject = new[] { end._clearItemUI._grid.gameObject };
        manager._clearDefeat = end;
        manager._lastMapFailCutIn = Make("Fail CutIn", ui.transform).AddComponent<KZLastMapFailCutIn>();
        manager._lastMapFailCutIn._tex.gameObject.SetActive(false);

        KZTutorialPlay tutorial = Make("Tutorial", ui.transform).AddComponent<KZTutorialPlay>();
        tutorial._clearObject = end;
        // The manager reaches the tutorial through _stageAction, and the tutorial holds the end
        // popup as its clear object.
        manager._stageAction._tutorialPlay = tutorial;
        // it shows and hides the HUD's buttons, with a hint beside the one to use
        tutorial._leftTouch = buttons.transform.Find("Left").gameObject;
        tutorial._rightTouch = buttons.transform.Find("Right").gameObject;
        tutorial._shieldGameObject = buttons.transform.Find("Shield").gameObject;
        tutorial._potionGameObject = buttons.transform.Find("Potion").gameObject;
        tutorial._shieldMove = new[] { Make("Shield Hint", tutorial.transform) };
        tutorial._counterMove = new[] { Make("Counter Hint", tutorial.transform) };
        Hint(tutorial._rightMove, "Tap Right");
        Hint(tutorial._leftMove, "Tap Left");
        Hint(tutorial._potionMove, "Tap Potion");
        Hint(tutorial._shieldMove[0], "Hold Shield");
        Hint(tutorial._counterMove[0], "Hold Shield: each block strikes back");
        // The play scene gets its own item-unlock popup and option/tutorial popup, wired the same
        // way as in the lobby.
        KZItemUnlock unlock = Make("ItemUnlock", ui.transform).AddComponent<KZItemUnlock>();
        Under(unlock.popup, unlock.itemLabel);
        KZPopup popup = Make("Popup", ui.transform).AddComponent<KZPopup>();
        Under(popup.tutorial, popup.tutorialLabel);
        Under(popup.option, popup.bgmLabel, popup.effectLabel);
        PlayModes(play, patterns, player, hud);
    }

    // A pattern prefab: a chain of blocks, each step to the left (L) or right (R) of the one before.
    // What stands on each block: '-' nothing, 'C' coins, 'M' a monster, 'T' a trap, '?' the stage's mix, 'G' the goal.
    static ZGBlockPattern Pattern(Transform holder, string name, string path, string what)
    {
        ZGBlockPattern pattern = Make(name, holder).AddComponent<ZGBlockPattern>();
        // One block per character of what. path supplies the step before each block after the
        // first, so it needs at least what.Length - 1 characters, and what must not be empty.
        pattern._blockList = new ZGBlock[what.Length];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < what.Length; i++)
        {
            // Each position is NextPos of the previous one. For example, "RL" with "-CC" puts
            // block 0 at zero, block 1 one step right of it, and block 2 one step left of block 1.
            if (i > 0) pos = ZGBlockManager.NextPos(pos, path[i - 1] == 'L');
            ZGBlock block = pattern._blockList[i] = Make("Block " + i, pattern.transform).AddComponent<ZGBlock>();
            block.transform.localPosition = pos;
            block._blockType = what[i] == 'G' ? BLOCK_TYPE.GOAL : BLOCK_TYPE.NORMAL;
            block._blockTypeData = what[i] == '?' ? new[] { Kind(BLOCK_OBJECT.MONSTER, 20), Kind(BLOCK_OBJECT.TRAP, 15), Kind(BLOCK_OBJECT.COIN, 40), Kind(BLOCK_OBJECT.ATTACKER, 5) }
                : what[i] == 'M' ? new[] { Kind(BLOCK_OBJECT.MONSTER, 100) } : what[i] == 'T' ? new[] { Kind(BLOCK_OBJECT.TRAP, 100) }
                : what[i] == 'C' ? new[] { Kind(BLOCK_OBJECT.COIN, 100) } : new ZGBlockTypeData[0];
            // The link is set on the previous block: its left or right script points to this
            // block, matching that step's letter.
            if (i > 0 && path[i - 1] == 'L') pattern._blockList[i - 1]._leftScript = block;
            else if (i > 0) pattern._blockList[i - 1]._rightScript = block;
        }
        // The last block alone forms the pattern's last-block list.
        pattern._lastBlockList = new[] { pattern._blockList[what.Length - 1] };
        return pattern;
    }

    // a tutorial's pointer at the button to use: hidden until its step
    static GameObject Hint(GameObject hint, string text)
    {
        // The text becomes, for example, "> Tap Left". The hint is returned so the lobby can build
        // its guide array from it in one expression.
        hint.AddComponent<UILabel>().text = "> " + text;
        hint.SetActive(false);
        return hint;
    }

    static ZGBlockTypeData Kind(BLOCK_OBJECT kind, int percent)
    {
        return new ZGBlockTypeData { _blockType = kind, _percent = percent };
    }
}
