/*
 * Scene controller for a play session, held as a static singleton that Awake assigns. Start runs
 * the pause callback when no tutorial is active, waits one frame, then calls Play. Play resets the
 * block manager, zombie screen, player and stage UI, then picks background, weather and music
 * either from the player's current map or for fever mode. The screen-mode methods toggle an
 * orientation saved in PlayerPrefs and apply it together with a matching camera size. The static
 * delegates are null by default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGGamePlay : MonoBehaviour
{
	public delegate	void	delegateVoidString		(string loginID);
	public delegate	void	delegateVoidStringString(string a,string b);
	public delegate	void	delegateVoidVoid		();
    public delegate void delegateVoidint(int cash);

    public                  GameObject              _snowWeather;
    public                  ZGBlockManager          _blockManager;
    public                  GameObject              _waveGroup;
    public                  GameObject              _lavaGroup;
    public                  ZGCloudManager          _cloudManager;
    public                  GameObject              _feverObject;

    public                  ZGMissileManager        _missileManager;

    public                  Sprite[]                _slimeKingMissileSpriteList;

    public static           delegateVoidString      CompleteLogin       = null;
    public static           delegateVoidVoid        ShowBanner          = null;
    public static           delegateVoidVoid        ShowInterstitial    = null;
    public static           delegateVoidVoid        OfferWall           = null;
    public static           delegateVoidint         BuyCash             = null;
    public static           delegateVoidVoid        OpenStore           = null;
    public static           delegateVoidVoid        UnityAds            = null;
    public static           delegateVoidVoid        Share               = null;
    public static           delegateVoidVoid        ScreenShot          = null;

    public                  KZZombieScrren           _zombieScreen       = null;

    /// <summary>
    /// Logs an error and returns null when no ZGGamePlay has run Awake, so callers must handle a
    /// null block manager.
    /// </summary>
    public static           ZGBlockManager  BlockManager
    {
        get
        {
            if(_instance != null)
            {
                return _instance._blockManager;
            }
            else
            {
                ZGLog.LogError("ZGGamePlay instance is null !");
                return null;
            }
        }
    }

    public static          ZGGamePlay              INSTANCE
    {
        get { return _instance; }
    }

    /// <summary>
    /// First stops the clouds and hides all three weather groups, then enables at most one effect
    /// for the map. Maps outside the listed cases, such as the -1 that Play passes in fever mode,
    /// end with no weather. For example, map 15 shows only the wave group. Calling this with no
    /// instance throws.
    /// </summary>
    public static               void            BackgroundChange(int map)
    {
        _instance._cloudManager.Stop();

        _instance._snowWeather.SetActive(false);
        _instance._waveGroup.SetActive(false);
        _instance._lavaGroup.SetActive(false);

        switch (map)
        {
            case 17:
            case 18:
            case 21:
            case 22:
            case 1:
            case 2:
            case 3:
            case 4:
                _instance._cloudManager.Play();     
                break;
            case 13:
            case 14:
                _instance._snowWeather.SetActive(true);
                break;
            case 15:
            case 16:
                _instance._waveGroup.SetActive(true);
                break;
            case 19:
            case 20:
                _instance._lavaGroup.SetActive(true);
                break;
        }
    }

    public              tagScreenModeData       _screenModeData = new tagScreenModeData();

    /// <summary>
    /// Awake assigns this without any check, so if two ZGGamePlay objects exist, the later Awake
    /// wins.
    /// </summary>
    static              ZGGamePlay              _instance = null;

    /*-----------------------------------------------------------------------------------------------------------*/
    #region instance

    void        Awake()
    {
        _instance = this;
    }

    #endregion

    IEnumerator         Start()
    {
        // The pause callback is skipped while either tutorial flag is set.
        if (KZPause._instance != null && KZTutorial.TutorialPlay == false && KZTutorialPlay.IsTutorial == false)
        {
            KZPause._instance.CallBackProcess(LOBBY_TYPE.PLAY);
        }

        // Waiting one frame lets every scene object finish its Awake and Start before Play resets
        // them.
        yield return null;
        Play();         
        yield return new WaitForSeconds(0.1f);
    }

    void        ChangeScreenMode()
    {
        // The value stored under "ScrreenMode" is a ScreenOrientation cast to int, with
        // LandscapeLeft used when nothing is saved. Portrait uses the larger orthographic size
        // (1.3 against 0.85), so the camera shows more vertical world space.
        ScreenOrientation mode = (ScreenOrientation)PlayerPrefs.GetInt("ScrreenMode", (int)ScreenOrientation.LandscapeLeft);

        if(mode == ScreenOrientation.Portrait)
        {
            Camera.main.orthographicSize = 1.3f;
            Screen.orientation = ScreenOrientation.Portrait;

            KZPlayerInfoUI.OnChangeUI(false);
        }
        else
        {
            Camera.main.orthographicSize = 0.85f;
            Screen.orientation = ScreenOrientation.LandscapeLeft;

            KZPlayerInfoUI.OnChangeUI(true);
        }

        // After 0.5 seconds, the saved setting is read again and the orientation and camera size
        // are applied a second time.
        StartCoroutine(WaitScreenChange());
    }

    IEnumerator WaitScreenChange()
    {
        yield return new WaitForSeconds(0.5f);

        ScreenOrientation mode = (ScreenOrientation)PlayerPrefs.GetInt("ScrreenMode", (int)ScreenOrientation.LandscapeLeft);
        Screen.orientation = mode;

        if (mode == ScreenOrientation.Portrait)
        {
            Camera.main.orthographicSize = 1.3f;
        }
        else
        {
            Camera.main.orthographicSize = 0.85f;
        }
    }

    public void Clk_ScreenModeChange()
    {
        // Any saved value other than LandscapeLeft becomes LandscapeLeft, so the toggle only ever
        // stores these two orientations. _screenModeData.Set receives true for landscape. The new
        // value is saved before ChangeScreenMode runs, because that method reads it back from
        // PlayerPrefs.
        ScreenOrientation mode = (ScreenOrientation)PlayerPrefs.GetInt("ScrreenMode", (int)ScreenOrientation.LandscapeLeft);

        if(mode == ScreenOrientation.LandscapeLeft)
        {
            PlayerPrefs.SetInt("ScrreenMode", (int)ScreenOrientation.Portrait);
            _screenModeData.Set(false);
        }
        else
        {
            PlayerPrefs.SetInt("ScrreenMode", (int)ScreenOrientation.LandscapeLeft);
            _screenModeData.Set(true);
        }
        _screenModeData._screenSize.Change();
        ChangeScreenMode();

        Debug.Log("Chagne Screen Mode");
    }

    public          void        Play()
    {
        // Monster missiles are cleared and the block manager, zombie screen and player are reset
        // before the UI objects are initialized.
        MonsterMissileManager.DeleteAll();
        _blockManager.Init();
        _zombieScreen.Init();
        ZGPlayer.player.Init();

        ZGUIManager._instance.DynamicOnOffObject(true);
        ZGUIManager._instance._stageAction.Init(this);
        ZGUIManager._instance._hourglassProc.Init(KZPlayerData.GetInstance().PlayerCharacter);

        if (KZFeverUI.IsFever == false)
        {
            // The music number is (map + 1) / 2 in integer division. Maps 1 and 2 give 1, maps 3
            // and 4 give 2, and map 13 gives 7. ZGBackGroundMap.Init receives the map number minus
            // one.
            ZGGamePlay.BackgroundChange(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap);

            ZGBackGroundMap.Init(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap - 1);
            ZGSoundMgr.ChangeBGMSound((KZPlayerData.GetInstance().PlayerCharacter.CurrentMap + 1) / 2);



            _feverObject.SetActive(false);
        }
        else
        {
            // Fever mode shows the fever object, clears all weather by passing -1, and plays
            // "fever_sound" by name.
            _feverObject.SetActive(true);
            ZGGamePlay.BackgroundChange(-1);
            ZGBackGroundMap.FeverInit();
            ZGSoundMgr.ChangeBGMSound("fever_sound");
        }
    }

    public          static      void        OnChangeButtonState(bool isFlag)
    {
        if(_instance == null)
        {
            ZGLog.LogError("ZGGamePlay instance is null !");
            return;
        }
    }

}
