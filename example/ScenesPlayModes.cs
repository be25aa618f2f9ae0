// The "PlayScene" parts of the stage modes: boss and fever patterns, weather and the lava fire, the knight's buffs and effects, the fever letters, the screen mode.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Adds the mode parts to the stage that PlayScene built, reusing its pattern holder, knight
    /// and HUD.
    /// </summary>
    static void PlayModes(ZGGamePlay play, Transform patterns, ZGPlayer player, KZPlayerInfoUI hud)
    {
        ZGBlockManager blocks = play._blockManager;
        ZGBlockPattern boss = Pattern(patterns, "Boss", "RLR", "C--G");
        // The boss object stands on block 2, the empty block just before the goal.
        Make("Boss", boss._blockList[2].transform).AddComponent<KZBossMonster>();
        blocks._bossPatterns = new ZGBlockPattern[KZPlayerData.MAP_MAX_COUNT];
        // Every map's entry refers to the same boss pattern instance.
        for (int i = 0; i < blocks._bossPatterns.Length; i++) blocks._bossPatterns[i] = boss;
        blocks._feverStartPattern = Pattern(patterns, "Fever Start", "R", "-C");
        blocks._feverModePattern = new[] { Pattern(patterns, "Fever A", "RLRRLLRL", "CCCCCCCCC"), Pattern(patterns, "Fever B", "LRLLRRLR", "CCCCCCCCC") };
        blocks._feverEndPattern = Pattern(patterns, "Fever END", "RL", "-CG");
        // This replaces the coins set on the middle safe pattern's block 1 with a sure chest.
        blocks._safePattern_MID._blockList[1]._blockTypeData = new[] { Kind(BLOCK_OBJECT.CHEST, 100) };
        // The fall effect is a child of the fever object and moves straight down at speed 0.5.
        KZMoveFeverEffect fall = Make("Fever Fall", play._feverObject.transform).AddComponent<KZMoveFeverEffect>();
        fall._speed = 0.5f;
        fall._dirVec = new Vector2(0f, -1f);

        // the fire falls on the lava maps only: its manager wakes with the lava group
        play._lavaGroup.SetActive(false);
        play._missileManager.transform.parent = play._lavaGroup.transform;
        // Switching the manager itself on leaves the lava group's active state alone to decide
        // whether it runs.
        play._missileManager.gameObject.SetActive(true);
        // The fire prefab is loaded by its path from Resources.
        play._missileManager._firePrefab = Resources.Load<Transform>("Prefab/MissileFire");

        foreach (string name in new[] { "LevelUp", "Fever H", "Fever A", "Fever E1", "Fever R", "Fever Y", "Fever E2" }) Make(name, player.transform).AddComponent<ZGBuffFontEffect>();
        player._powerUpEffect = Make("PowerUp", player.transform).AddComponent<ZGBuffFontEffect_PowerUp>();
        player._powerDownEffect = Make("PowerDown", player.transform).AddComponent<ZGBuffFontEffect_PowerDown>();
        player._shieldBuff._effectObject.AddComponent<ParticleSystem>();
        player._shieldBuff._effectObject.SetActive(false);
        player._reverseBuff._effectObject = player._body.gameObject;
        // The buff label moves under the HUD. Its tracer gets the HUD's effect camera as _uiCamera
        // and Camera.main, the camera tagged MainCamera in PlayScene, as _targetCamera.
        player._buffLabel.transform.parent = hud.transform;
        KZLabelTracePlayer trace = player._buffLabel.gameObject.AddComponent<KZLabelTracePlayer>();
        trace._uiCamera = hud._effectCameraTRS.GetComponent<Camera>();
        trace._targetCamera = Camera.main;

        Make("Fever", hud.transform).AddComponent<KZFeverUI>();
        hud._landscapeButton = new[] { Make("Landscape", hud.transform) };
        hud._portraitButton = new[] { Make("Portrait", hud.transform) };
        hud._landscapeButton[0].AddComponent<UILabel>().text = "Landscape";
        hud._portraitButton[0].AddComponent<UILabel>().text = "Portrait";
        // The portrait button starts hidden, leaving only Landscape shown.
        hud._portraitButton[0].SetActive(false);
        play._screenModeData._buttonImage = new[] { Make("ScreenMode", hud.transform).AddComponent<UISprite>() };
    }
}
