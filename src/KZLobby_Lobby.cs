/*
 * Main lobby panel: opening it flags the lobby as active, lets the free-coin effect show again and
 * lights the mission button when any daily or weekly quest is cleared but its reward not yet
 * received; closing clears the flag.
 */
using UnityEngine;
using System;

[Serializable]
public class KZLobby_Lobby : KZLobby_Base
{
    public static bool isActive = false;

    public Transform missionButton;

    public override void Start()
    {
        isActive = true;
        KZFreeCoinTime._instance.paused = false;
        CheckAchievement();
    }

    public override void End()
    {
        isActive = false;
    }

    // 받을 보상이 있는 미션이 있으면 미션 버튼에 이펙트를 띄운다.
    public void CheckAchievement()
    {
        KZSvCharacter character = _character;
        KZUIEffect.instance.MissionClear(missionButton, HasReward(character._dquestList) || HasReward(character._wquestList));
    }

    bool HasReward(KZSvQuest[] list)
    {
        return Array.Exists(list, x => x != null && x.isClear && !x.isReceive);
    }
}
