/*
 * Per-scene popup host: Awake records the instance, initializes the escape stack and hides the
 * tutorial, option and loading bar. The tutorial bubble and the option panel each push their close
 * handler when opened and pop it when closed, then run the caller's one-shot callback.
 */
using UnityEngine;
using System;

// 씬마다 하나: 튜토리얼 말풍선, 옵션, 로딩 바, 보상 팝업의 부모 (KZQuest 도 같은 오브젝트에 있다).
public class KZPopup : MonoBehaviour
{
    static KZPopup _instance = null;
    public static KZPopup Instance { get { return _instance; } }

    [SerializeField] Transform _cameraTrs;
    public Transform CameraTrs { get { return _cameraTrs; } }

    public GameObject tutorial;
    public UILabel tutorialLabel;
    public GameObject option;
    public UILabel bgmLabel;
    public UILabel effectLabel;
    public GameObject loadingBar;

    Action _tutorialClose = null;
    Action _optionClose = null;

    void Awake()
    {
        _instance = this;
        KZEscapeClass.Init();
        tutorial.SetActive(false);
        option.SetActive(false);
        loadingBar.SetActive(false);
    }

    public void OnOpenTutorial(string tutorialId, Action onClose)
    {
        // The bubble text comes from the tutorial table entry with this ID.
        tutorialLabel.text = ZGDataContainer.GetTutorialData(tutorialId).TEXT;
        _tutorialClose = onClose;
        tutorial.SetActive(true);
        KZEscapeClass.Push(Clk_CloseTutorial);
    }

    public void Clk_CloseTutorial()
    {
        // The callback is taken and cleared before it runs, so a tutorial it opens keeps its new
        // callback, and a repeated close cannot run the old one twice.
        Action onClose = _tutorialClose;
        _tutorialClose = null;
        tutorial.SetActive(false);
        KZEscapeClass.Pop(Clk_CloseTutorial);
        if (onClose != null) onClose();
    }

    public void Show_LoadingBar()
    {
        loadingBar.SetActive(true);
    }

    public static void OpenOption(Action onClose)
    {
        // Static entry that goes through the scene's instance, so Awake must have run in the
        // current scene first.
        _instance._optionClose = onClose;
        _instance.OptionUpdate();
        _instance.option.SetActive(true);
        KZEscapeClass.Push(_instance.Clk_CloseOption);
    }

    void OptionUpdate()
    {
        bgmLabel.text = ZGOPTION.BGMSOUND ? "ON" : "OFF";
        effectLabel.text = ZGOPTION.EFFECTSOUND ? "ON" : "OFF";
    }

    public void Clk_BGM()
    {
        ZGOPTION.BGMSOUND = !ZGOPTION.BGMSOUND;
        OptionUpdate();
    }

    public void Clk_Effect()
    {
        ZGOPTION.EFFECTSOUND = !ZGOPTION.EFFECTSOUND;
        OptionUpdate();
    }

    public void Clk_CloseOption()
    {
        // Same take-then-clear order as the tutorial close, for the same reason.
        Action onClose = _optionClose;
        _optionClose = null;
        option.SetActive(false);
        KZEscapeClass.Pop(Clk_CloseOption);
        if (onClose != null) onClose();
    }
}
