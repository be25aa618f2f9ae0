/*
 * Drives the in-game HUD for HP, experience, level, coins and potion, and routes button presses to
 * the player. Awake stores the single instance in a static field, so the static methods reach
 * whichever HUD woke last. Start caches the player, character and stats data and then refreshes
 * the gauges. Only Refresh and CoinRefresh check for a missing instance; the other static members
 * need a live HUD.
 */
using UnityEngine;

public class KZPlayerInfoUI : MonoBehaviour
{
    static KZPlayerInfoUI _instance = null;

    public UIProgressBar _hpProgress = null;
    public UIProgressBar _expProgress = null;

    public UISprite _faceSprite = null;

    public UILabel _levelLabel = null;
    public UILabel _hpLabel = null;

    const string _faceName_zig = "profile_zig";
    const string _faceName_zag = "profile_zag";

    KZPlayerData _playerData = null;
    KZSvCharacter _characterData = null;
    KZSvStat _characterStats = null;

    public KZPotionProcess _potionProc = null;

    public GameObject[] _landscapeButton = null;
    public GameObject[] _portraitButton = null;

    public KZCoinProcess _coinProc = null;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _playerData = KZPlayerData.GetInstance();
        _faceSprite.spriteName = _playerData.PlayerCharacterType == enumKZCHARACTER.ZIG ? _faceName_zig : _faceName_zag;
        _characterData = _playerData.PlayerCharacter;
        _characterStats = _characterData.GetStat();

        _potionProc.Init(_characterData.GetItem(enumKZItemType.POTION));

        Refresh();
    }

    void Update()
    {
        // The potion process is ticked every frame with the frame time.
        _potionProc.Update(Time.deltaTime);
    }

    void GaugeRefresh()
    {
        // Clamps the level to at least 1 for the experience lookup.
        int nextExp = ZGDataContainer.GetExp(Mathf.Max(1, _characterStats.LEVEL));

        _hpProgress.value = (float)_characterData.HP / (float)_characterData.MaxHP;
        _expProgress.value = (float)_characterStats.EXP / (float)nextExp;

        _levelLabel.text = _characterStats.LEVEL.ToString();
        // Shows HP no lower than 0, while the bar above uses the raw ratio.
        _hpLabel.text = string.Format("{0}/{1}", Mathf.Max(0, _characterData.HP), _characterData.MaxHP);

        _coinProc.Refresh();
    }

    public static void Refresh()
    {
        if (_instance != null)
        {
            _instance.GaugeRefresh();
        }
    }

    public static void CoinRefresh()
    {
        if (_instance != null)
        {
            _instance._coinProc.Refresh();
        }
    }

    public void Clk_Potion()
    {
        _potionProc.Clk(_characterData);
    }

    void PotionBounceOff()
    {
        _potionProc.BounceOff();
    }

    public void Clk_Shield()
    {
        ZGPlayer.player.OnShield(true);
    }

    public void Release_Shield()
    {
        ZGPlayer.player.OnShield(false);
    }

    public void Clk_Left()
    {
        ZGPlayer.player.Clk_Left();
    }

    public void Clk_RIght()
    {
        ZGPlayer.player.Clk_RIght();
    }

    /// <summary>
    /// Shows one button set and hides the other, depending on orientation.
    /// </summary>
    public static void OnChangeUI(bool isLandScape)
    {
        for(int i = 0; i < _instance._landscapeButton.Length; i++)
        {
            _instance._landscapeButton[i].SetActive(isLandScape);
        }

        for (int i = 0; i < _instance._portraitButton.Length; i++)
        {
            _instance._portraitButton[i].SetActive(!isLandScape);
        }
    }

    public Transform _effectCameraTRS = null;

    Transform _deathKnightModeUI = null;
    /// <summary>
    /// Creates the mini-game UI on first use and reuses it afterwards; child 0 holds the
    /// KZDeathKnightModeUI. If the prefab is missing, the call does nothing.
    /// </summary>
    public static void OnDeathKnightModeUI(KZBossMonster boss)
    {
        if(_instance._deathKnightModeUI == null)
        {
            Transform prefab = ZGDataContainer.GetPrefab("DeathModeObject");
            if(prefab != null)
            {
                _instance._deathKnightModeUI = KZUTIL.Instantiate<Transform>(prefab, _instance.transform);
            }
        }

        if(_instance._deathKnightModeUI != null)
        {
            _instance._deathKnightModeUI.GetChild(0).GetComponent<KZDeathKnightModeUI>().Init(boss);
        }
    }

    public static Transform EffectCamera
    {
        get
        {
            return _instance._effectCameraTRS;
        }
    }

    public static void UsePotion()
    {
        _instance.Clk_Potion();
    }
}
