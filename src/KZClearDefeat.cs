/*
 * Runs the end-of-stage result popup. OpenEndPopup is the entry point: on a clear it grades the
 * run by play time against the level's perfect time, keeps the best grade, advances saved
 * progress, sets quest flags and reports completion, then saves and schedules a sound. SetUI
 * starts a chained animation: the last star fade calls OnTimeEffect, the timer count-up then calls
 * OnItem, the message sprite flips, rewards are granted through _clearItemUI, and OnButton reveals
 * the buttons. Map, Stage, Level and star are captured in OpenEndPopup and read again at the end
 * of that chain. On a defeat no star fade starts, so the chain never runs and the buttons show at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZClearDefeat : MonoBehaviour
{
    public ZGGamePlay _gamePlay = null;
    public UISprite _messageSprite = null;
    public UISprite _nextButtonSprite = null;
    public Collider _nextButtonCollider = null;
    /// <summary>
    /// Each entry's active state is set to the clear flag, so these objects show only on a clear.
    /// </summary>
    public GameObject[] _defeatOffObject = null;
    /// <summary>
    /// Placed at 132 up on a clear; on a defeat it starts at 1500 up and bounces down to 45.
    /// </summary>
    public GameObject _defeatClearObj = null;
    /// <summary>
    /// NORMAL uses every entry but the last; HARD and HELL use only the last entry.
    /// </summary>
    public UISprite[] _starSprite = null;
    public UILabel _timerLabel = null;
    public UILabel _timerLabel_shadow = null;
    /// <summary>
    /// Hidden during the clear animation until OnButton runs; shown at once on a defeat.
    /// </summary>
    public GameObject[] _ButtonList = null;

    private const string _clearMessageSpriteName = "clear";
    private const string _defeatMessageSpriteName = "defeat";
    public KZClearItemData _clearItemUI = null;

    /// <summary>
    /// Set only on a clear, and read later by SetClearImageChange to choose rewards.
    /// </summary>
    int Map = 1;
    int Stage = 1;

    enumStageLevel Level = enumStageLevel.NORMAL;
    int star = 0;

    /// <summary>
    /// Lets Clk_Lobby and Clk_Next play a cartoon only after a clear.
    /// </summary>
    bool _isClear = false;

    // Use this for initialization
    void Start()
    {
        // The popup starts hidden; OpenEndPopup activates it.
        NGUITools.SetActive(gameObject, false);
    }
    /// <summary>
    /// Caps the shrink acceleration and sets the regrow lerp rate in SetClearImageChange.
    /// </summary>
    public float spd = 8.0f;

    public void OpenEndPopup(bool isClear)
    {
        KZFeverUI.FeverEnd();
        // Clears the previous reward list and destroys old reward slots before this result is
        // shown.
        _clearItemUI.Init();
        if (isClear)
        {
            Map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
            Stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
            Level = (enumStageLevel)KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;
            // Map and stage numbers are 1-based, while the stored lists are indexed from 0.
            KZSvMap map = KZPlayerData.GetInstance().PlayerCharacter.GetMap(Map-1);
            KZSvStage stageData = map.GetStage(Stage - 1);

            // Packs progress into one comparable number, such as map 2 stage 5 giving 205. This
            // ordering holds only while stage numbers stay under 100.
            int cur = Map * 100 + Stage;
            int last = KZPlayerData.GetInstance().PlayerCharacter.LastMap * 100 + KZPlayerData.GetInstance().PlayerCharacter.LastStage;
            // With >=, replaying the furthest stage keeps the record the same, and a later stage
            // moves it forward.
            if(cur >= last)
            {
                KZPlayerData.GetInstance().PlayerCharacter.LastMap = Map;
                KZPlayerData.GetInstance().PlayerCharacter.LastStage = Stage;
            }

            star = 0;
            // The perfect time depends on map, stage and difficulty.
            float perfectTime = ZGDataContainer.GetTimeData(Map, Stage, Level);
            switch (Level)
            {
                case enumStageLevel.NORMAL:
                    // Mathf.Max keeps the best grade, so a slower replay never lowers a saved
                    // grade.
                    star = SetGradeCount_NORMAL(perfectTime);
                    stageData.Grade_NORMAL = Mathf.Max(stageData.Grade_NORMAL, star);

                    if(ZGBlockManager._stageType == STAGE_TYPE.Normal)
                    {
                        // Quest flags are set only in normal-type stages that pass the quest stage
                        // check.
                        if(PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2(Map, Stage))
                        {
                            // Quest
                            PlayerQuestInGameCheckedClass.CLEAR_NORMAL = true;
                            if(star == 3)
                            {
                                PlayerQuestInGameCheckedClass.CLEAR_STAR = true;
                            }
                        }
                    }

                    break;
                case enumStageLevel.HARD:
                    // HARD and HELL grade to 0 or 1.
                    star = SetGradeCount_HARD(perfectTime);
                    stageData.Grade_HARD = Mathf.Max(stageData.Grade_HARD, star);
                    if (ZGBlockManager._stageType == STAGE_TYPE.Normal)
                    {
                        if (PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2(Map, Stage))
                        {
                            // Quest
                            PlayerQuestInGameCheckedClass.CLEAR_HARD = true;
                        }
                    }
                    break;
                case enumStageLevel.HELL:
                    star = SetGradeCount_HELL(perfectTime);
                    stageData.Grade_HELL = Mathf.Max(stageData.Grade_HELL, star); 
                    if (ZGBlockManager._stageType == STAGE_TYPE.Normal)
                    {
                        if (PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2(Map, Stage))
                        {
                            // Quest
                            PlayerQuestInGameCheckedClass.CLEAR_HELL = true;
                        }
                    }
                    break;
            }

            SetUI(true, star, Level);

            DukeManager.Instance.CompleteStage(Map, Stage);

            // Both branches report the map when its last stage is cleared; the map 1 branch passes
            // 1, which equals Map there.
            if(Map == 1 && Stage == KZPlayerData.STAGE_MAX_COUNT)
            {
                DukeManager.Instance.CompleteMap(1);
                
            }
            else if(Stage == KZPlayerData.STAGE_MAX_COUNT)
            {
                DukeManager.Instance.CompleteMap(Map);
            }

            PlayerQuestInGameCheckedClass.CLEAR_MAP(Map, Stage);
        }
        else
        {
            // A defeat passes grade 0 and the default NORMAL level; SetUI ignores both on that
            // path.
            SetUI(false, 0);
        }

        NGUITools.SetActive(this.gameObject, true);

        // Saves after the grade and progress have been updated.
        KZPlayerData.GetInstance().Save();


        // Cancels any sound, timer or image coroutine left over from an earlier opening before
        // starting the new sound.
        StopAllCoroutines();
        StartCoroutine(EffectSound(isClear));
    }

    /// <summary>
    /// Grades with 3 stars at or under the perfect time, 2 stars up to 1.5 times it, and 1 star
    /// otherwise. For a perfect time of 60, a run of 60 gives 3, 85 gives 2 and 95 gives 1.
    /// </summary>
    int SetGradeCount_NORMAL(float perfectTime)
    {
        if (ZGPlayer.player._playTime <= perfectTime)
        {
            return 3;
        }
        else if (ZGPlayer.player._playTime <= perfectTime + perfectTime * 0.5f)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Gives 1 only within the perfect time; HELL uses the same rule.
    /// </summary>
    int SetGradeCount_HARD(float perfectTime)
    {
        if (ZGPlayer.player._playTime <= perfectTime)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    int SetGradeCount_HELL(float perfectTime)
    {
        if (ZGPlayer.player._playTime <= perfectTime)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    void SetUI(bool isClear, int gradeCnt, enumStageLevel level = enumStageLevel.NORMAL)
    {
        _messageSprite.spriteName = (isClear ? _clearMessageSpriteName : _defeatMessageSpriteName);
        _nextButtonSprite.color = (isClear ? Color.white : Color.gray);
        _nextButtonCollider.enabled = (isClear ? true : false);
        _isClear = isClear;

        for (int i = 0; i < _defeatOffObject.Length; i++)
        {
            NGUITools.SetActive(_defeatOffObject[i], isClear);
        }

        if (isClear)
        {
            // The clear panel pops in, scaling from zero to full size over 0.2 s.
            _defeatClearObj.transform.localPosition = Vector3.up * 132;
            gameObject.transform.localScale = Vector3.zero;

            TweenScale tweenScale = TweenScale.Begin(this.gameObject, 0.2f, Vector3.one);
            tweenScale.method = UITweener.Method.EaseIn;

            // Hides every star first so that only the ones for this level are shown.
            for (int i = 0; i < _starSprite.Length; i++)
            {
                NGUITools.SetActive(_starSprite[i].gameObject, false);
            }

            UISprite tweenStarSprite = null;

            switch(level)
            {
                case enumStageLevel.NORMAL:
                    // Each earned star's child sprite fades in with delays of 0.6, 0.8 and 1.0 s.
                    // Only the star whose number equals gradeCnt carries the callback, so with 2
                    // stars the second one starts the timer. A clear always grades NORMAL at 1 or
                    // more, so some star carries it.
                    for (int i = 0; i < _starSprite.Length -1; i++)
                    {
                        NGUITools.SetActive(_starSprite[i].gameObject, true);
                        tweenStarSprite = _starSprite[i].cachedTransform.GetChild(0).GetComponent<UISprite>();
                        tweenStarSprite.alpha = 0;

                        if ((i + 1) <= gradeCnt)
                        {
                            OnTweenAlpha(tweenStarSprite.gameObject, i * 0.2f + 0.6f, 0.4f, ((i + 1) == gradeCnt));
                        }
                    }
                    break;
                case enumStageLevel.HARD:
                    // HARD and HELL show only the last star slot.
                    NGUITools.SetActive(_starSprite[_starSprite.Length - 1].gameObject, true);
                    tweenStarSprite = _starSprite[_starSprite.Length - 1].cachedTransform.GetChild(0).GetComponent<UISprite>();
                    tweenStarSprite.alpha = 0;

                    // 별을 못 얻었으면 빈 별 자리만 트윈해서 타이머를 시작한다
                    OnTweenAlpha(gradeCnt > 0 ? tweenStarSprite.gameObject : _starSprite[_starSprite.Length - 1].gameObject, .6f, 0.4f, true);
                    break;
                case enumStageLevel.HELL:
                    NGUITools.SetActive(_starSprite[_starSprite.Length - 1].gameObject, true);
                    tweenStarSprite = _starSprite[_starSprite.Length - 1].cachedTransform.GetChild(0).GetComponent<UISprite>();
                    tweenStarSprite.alpha = 0;

                    // 별을 못 얻었으면 빈 별 자리만 트윈해서 타이머를 시작한다
                    OnTweenAlpha(gradeCnt > 0 ? tweenStarSprite.gameObject : _starSprite[_starSprite.Length - 1].gameObject, .6f, 0.4f, true);
                    break;
            }

            // Reset here; SetLabelTimer counts up to the play time later.
            _timerLabel_shadow.text = _timerLabel.text = "00:00";

            // Hidden until OnButton runs at the end of the clear chain.
            for (int i = 0; i < _ButtonList.Length; i++)
            {
                NGUITools.SetActive(_ButtonList[i].gameObject, false);
            }
        }
        else
        {
            // Starts high off screen so the bounce tween drops the panel into view over 0.8 s.
            _defeatClearObj.transform.localPosition = Vector3.up * 1500;

            TweenPosition tweenPos = TweenPosition.Begin(_defeatClearObj, 0.8f, Vector3.up * 45f);
            tweenPos.method = UITweener.Method.BounceIn;
            _timerLabel_shadow.text = _timerLabel.text = string.Empty;

            for (int i = 0; i < _ButtonList.Length; i++)
            {
                NGUITools.SetActive(_ButtonList[i].gameObject, true);
            }
        }
    }

    IEnumerator EffectSound(bool isClear)
    {
        // Delays the sound so that it plays after the popup has opened.
        yield return new WaitForSeconds(0.5f);
        if (isClear)
        {
            ZGSoundMgr.PlaySound("Clear");
        }
        else
        {
            ZGSoundMgr.PlaySound("Defeat");
        }
    }
    /// <summary>
    /// Fades obj in after delay. When isLast is set, it registers OnTimeEffect by name as the NGUI
    /// finish callback, so renaming that method silently breaks the chain.
    /// </summary>
    void OnTweenAlpha(GameObject obj, float delay, float duration, bool isLast)
    {
        TweenAlpha tweenAlpha = TweenAlpha.Begin(obj, duration, 1.0f, 0.0f);
        tweenAlpha.delay = delay;
        tweenAlpha.method = UITweener.Method.EaseIn;

        if (isLast)
        {
            tweenAlpha.eventReceiver = this.gameObject;
            tweenAlpha.callWhenFinished = "OnTimeEffect";
        }
    }

    void OnTimeEffect()
    {
        StartCoroutine(SetLabelTimer());
    }

    /// <summary>
    /// Counts the seconds up first, then the minutes, one step every 0.02 s. For a play time of
    /// 125.7 (min 2, sec 5) it shows 00:00 to 00:04, then 00:05 and 01:05, and finally 02:05.
    /// </summary>
    IEnumerator SetLabelTimer()
    {
        yield return null;

        int min = (int)(ZGPlayer.player._playTime / 60);
        int sec = (int)(ZGPlayer.player._playTime % 60);
        int check_sec = 0;
        int check_min = 0;

        ZGSoundMgr.PlaySound("Buzzer");
        while (check_sec != sec || check_min != min)
        {
            if (check_sec != sec)
            {
                _timerLabel_shadow.text = _timerLabel.text = string.Format("00:{0}", (check_sec++).ToString("D2"));
            }
            else if (check_min != min)
            {
                _timerLabel_shadow.text = _timerLabel.text = string.Format("{0}:{1}", (check_min++).ToString("D2"), sec.ToString("D2"));
            }

            yield return new WaitForSeconds(0.02f);
        }

        // Shows the exact final value after the loop, including the case of zero seconds and zero
        // minutes.
        _timerLabel_shadow.text = _timerLabel.text = string.Format("{0}:{1}", min.ToString("D2"), sec.ToString("D2"));
        
        // Continues the chain; the buzzer is stopped only after the count finishes.
        OnItem();

        ZGSoundMgr.StopSound("Buzzer");
    }

    void OnItem()
    {
        StartCoroutine(SetClearImageChange());
    }

    /// <summary>
    /// Squashes the message sprite horizontally at a speed that grows by spd×0.01 each frame,
    /// capped at spd. It swaps the sprite once the width reaches zero, then grows it back with a
    /// lerp.
    /// </summary>
    IEnumerator SetClearImageChange()
    {
        yield return null;
        Vector3 to = Vector3.zero;
        float acc = 0f;
        while(_messageSprite.cachedTransform.localScale.x > 0f)
        {
            to = _messageSprite.cachedTransform.localScale;
            to.x -= (Time.deltaTime * acc);
            acc += (spd * 0.01f);
            if(acc > spd)
            {
                acc = spd;
            }
            _messageSprite.cachedTransform.localScale = to;

            if(_messageSprite.cachedTransform.localScale.x <= 0.01f)
            {
                _messageSprite.cachedTransform.localScale = to;
            }

            yield return null;
        }

        // The swap happens while the sprite is flat, so the flip hides the change.
        _messageSprite.spriteName = "clearEmptyImage";
        yield return null;

        while (_messageSprite.cachedTransform.localScale.x < 1.0f)
        {
            _messageSprite.cachedTransform.localScale = Vector3.Lerp(_messageSprite.cachedTransform.localScale, Vector3.one, Time.deltaTime * spd);

            // Lerp only ever approaches 1, so snapping at 0.9 lets the loop end.
            if (_messageSprite.cachedTransform.localScale.x >= 0.9f)
            {
                _messageSprite.cachedTransform.localScale = Vector3.one;
            }
              
            yield return null;
        }

        yield return null;

        // NORMAL rewards are keyed by stars (1 to 3); HARD and HELL pass 4 and 5 in the star slot.
        if (Level == enumStageLevel.NORMAL)
        {
            _clearItemUI.Init(Map, Stage, star);
        }
        else
        {
            _clearItemUI.Init(Map, Stage, Level == enumStageLevel.HARD ? 4 : 5);
        }

        OnButton();

        // Checks for an item unlock after the rewards have been granted.
        if (KZItemUnlock._instance.CheckItemUnlock())
        {
            ZGSoundMgr.PlaySound("levelup");
            KZItemUnlock.Show_ItemUnlock();
        }
    }

    /// <summary>
    /// Hides the next button's parent for HARD and HELL, and for the last stage of even-numbered
    /// maps.
    /// </summary>
    void OnButton()
    {
        for (int i = 0; i < _ButtonList.Length; i++)
        {
            NGUITools.SetActive(_ButtonList[i].gameObject, true);
        }

        enumStageLevel level = (enumStageLevel)KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;

        if (level != enumStageLevel.NORMAL)
        {
            _nextButtonSprite.cachedTransform.parent.gameObject.SetActive(false);
        }
        else if (KZPlayerData.GetInstance().PlayerCharacter.CurrentMap % 2 == 0 && KZPlayerData.GetInstance().PlayerCharacter.CurrentStage == KZPlayerData.STAGE_MAX_COUNT)
        {
            _nextButtonSprite.cachedTransform.parent.gameObject.SetActive(false);
        }
    }

    public void Clk_Lobby()
    {
        int map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
        int stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
        // Checks for a cartoon on leaving this stage; it is played only after a clear.
        bool isCartoon = KZCartoon.IsCartoon_Out(map, stage);

        if (isCartoon && _isClear)
        {
            KZCartoon.CartoonPlay(map, stage);
        }
        else
        {
            KZLoading.LoadLevel("Lobby");
            ZGSoundMgr.ChangeBGMSound("bgm_main");
        }
        ZGUIManager._instance.OnCover(true);

        // Shows a full-screen ad only outside tutorials and when the interval allows, then
        // restarts the interval.
        if (KZTutorial.TutorialPlay == false && KZTutorialPlay.IsTutorial == false && AdsIntervalManager.Instance.isItPossibleToShowAds(eIntervalType.Full_Resurt) == true)
        {
            AdsIntervalManager.Instance.PauseNow();
            CBAdsManager.Instance.Show();
            AdsIntervalManager.Instance.RefreshAdsInterval(eIntervalType.Full_Resurt);
        }
    }

    /// <summary>
    /// PlayScene loads whatever map and stage are current, which Clk_Next relies on after it
    /// advances them.
    /// </summary>
    public void Clk_RePlay()
    {
        KZLoading.LoadLevel("PlayScene");
        NGUITools.SetActive(gameObject, false);
        ZGUIManager._instance.OnCover(true);
    }

    public void Clk_Next()
    {
        // A boss map moves on to stage 1 of the next map; any other map moves to the next stage.
        if(ZGBlockManager.BOSS_MAP)
        {
            KZPlayerData.GetInstance().PlayerCharacter.CurrentMap++;
            KZPlayerData.GetInstance().PlayerCharacter.CurrentStage = 1;
        }
        else
        {
            KZPlayerData.GetInstance().PlayerCharacter.CurrentStage++;
        }
        // Checks for a cartoon on entering the new stage; otherwise the new stage loads straight
        // away.
        bool isCartoon = KZCartoon.IsCartoon_In(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);

        if (isCartoon && _isClear)
        {
            KZCartoon.CartoonPlay(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);
            ZGUIManager._instance.OnCover(true);
        }
        else
        {
            Clk_RePlay();
        }
    }

    public void Clk_AD()
    {

    }
}
