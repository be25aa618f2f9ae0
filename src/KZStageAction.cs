/*
 * At stage start, shows one intro: the play tutorial takes precedence over the time-attack and
 * invisible-stage notices; separately, a fever stage reports the fever-entry quest event.
 */
using UnityEngine;

[System.Serializable]
public class KZStageAction
{
    public KZTutorialPlay _tutorialPlay;

    // 스테이지 시작: 튜토리얼 / 타임어택 / 투명 모드 안내, 피버 진입 퀘스트
    public void Init(ZGGamePlay gamePlay)
    {
        if (KZTutorialPlay.IsTutorial)
        {
            _tutorialPlay.TutorialStart();
        }
        else if (ZGBlockManager._stageType == STAGE_TYPE.Time)
        {
            KZTutorialPlay.TimeAttackMode(gamePlay);
        }
        else if (ZGBlockManager._stageType == STAGE_TYPE.Invisi)
        {
            KZTutorialPlay.InvisiMode(gamePlay);
        }

        if (KZFeverUI.IsFever)
        {
            PlayerQuestInGameCheckedClass.ENTER_FEVER();
        }
    }
}
