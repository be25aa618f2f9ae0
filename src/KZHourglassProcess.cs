/*
 * Time-attack countdown: Init arms it only on Time stages and loads the stage limit, and each
 * Update while the player is playing subtracts the frame time and ends the stage as lost at zero.
 */
using UnityEngine;

[System.Serializable]
public class KZHourglassProcess
{
    public GameObject _hourglassObject;
    public UILabel _timeLabel;

    float _time = 0.0f;
    bool _isRun = false;

    // 타임어택 스테이지: 스테이지 시간 안에 골에 닿지 못하면 패배
    public void Init(KZSvCharacter character)
    {
        _isRun = ZGBlockManager._stageType == STAGE_TYPE.Time;
        _time = ZGDataContainer.GetTimeData(character.CurrentMap, character.CurrentStage, (enumStageLevel)character.CurrentStageLevel);
        _hourglassObject.SetActive(_isRun);
        Update(0.0f);
    }

    public void Update(float deltaTime)
    {
        if (_isRun == false || ZGPlayer.player._isPlay == false) return;

        _time -= deltaTime;
        // Rounding up shows 0.3 seconds left as 1, and clamping keeps a negative remainder from
        // showing below 0.
        _timeLabel.text = ((int)System.Math.Ceiling(System.Math.Max(0.0f, _time))).ToString();

        if (_time <= 0.0f)
        {
            _isRun = false;
            ZGUIManager._instance.StageEnd(false);
        }
    }
}
