/*
 * Holds the scene's single UI manager, reached through _instance, which Awake sets. It advances
 * the hourglass each frame and toggles the cover and a set of objects. At stage end it shows the
 * last-map fail cut-in for a defeat on the final map, or the clear or defeat popup otherwise.
 */
using UnityEngine;

public class ZGUIManager : MonoBehaviour
{
    public static ZGUIManager _instance = null;

    public KZStageAction _stageAction;
    public KZHourglassProcess _hourglassProc;

    public GameObject _cover;
    public GameObject[] _dynamicObjects;
    public KZClearDefeat _clearDefeat;
    public KZLastMapFailCutIn _lastMapFailCutIn;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        _hourglassProc.Update(Time.deltaTime);
    }

    public void OnCover(bool isOn)
    {
        _cover.SetActive(isOn);
    }

    public void DynamicOnOffObject(bool isOn)
    {
        for (int i = 0; i < _dynamicObjects.Length; i++)
        {
            _dynamicObjects[i].SetActive(isOn);
        }
    }

    // 스테이지 종료: 마지막 맵에서 지면 컷인 후 패배 팝업
    public void StageEnd(bool isClear)
    {
        // _isPlay is cleared first, so input and damage stop before any popup opens.
        ZGPlayer.player._isPlay = false;

        if (isClear == false && KZPlayerData.GetInstance().PlayerCharacter.CurrentMap == KZPlayerData.MAP_MAX_COUNT)
        {
            _lastMapFailCutIn.OnOpen();
        }
        else
        {
            OnOpeEndPopup(isClear);
        }
    }

    public static void OnOpeEndPopup(bool isClear)
    {
        _instance._clearDefeat.OpenEndPopup(isClear);
    }
}
