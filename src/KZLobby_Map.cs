/*
 * Selects the map and stage. MapStageUpdate labels each stage button with its star total or
 * "locked", and IsOpen decides which is which. OpenPopUp opens the level popup only for an open
 * stage, and SelectLevel highlights the chosen level. GoToPlay writes the map, stage and level
 * into the character, then plays the stage's cartoon or loads PlayScene. The popup is pushed onto
 * KZEscapeClass when it opens and popped when it closes. Closing also resets _level, so GoToPlay
 * refuses to start until a level is picked again.
 */
using UnityEngine;
using System;

// 맵/스테이지 선택. 마지막으로 깬 스테이지 (LastMap, LastStage) 의 다음까지 열린다.
[Serializable]
public class KZLobby_Map : KZLobby_Base
{
    public UILabel mapLabel;
    public UILabel[] stages;        // 스테이지 버튼 1..10
    public GameObject popup;
    public UILabel stageLabel;
    public UISprite normalButton;
    public UISprite hardButton;
    public UISprite hellButton;

    int _map = 1;
    int _stage = 0;
    int _level = 0;     // 1 NORMAL, 2 HARD, 3 HELL, 0 선택 안 함

    public override void Start()
    {
        popup.SetActive(false);
        MapStageUpdate(Mathf.Max(1, _character.CurrentMap), 0);
        KZPause._instance.CallBackProcess(LOBBY_TYPE.MAP);
    }

    public override void End()
    {
        ClosePopUp();
    }

    bool IsOpen(int map, int stage)
    {
        KZSvCharacter character = _character;
        // Stages are encoded as map*100+stage. With LastMap 2 and LastStage 4, next is 205, so 2-5
        // is open and 2-6 is locked. A fresh character (0, 0) gets 101.
        int next = Mathf.Max(1, character.LastMap) * 100 + character.LastStage + 1;
        // When LastStage has reached STAGE_MAX_COUNT, the first stage of the next map opens, for
        // example 301 after map 2.
        if (character.LastStage >= KZPlayerData.STAGE_MAX_COUNT) next = (character.LastMap + 1) * 100 + 1;
        return map * 100 + stage <= next;
    }

    public void OpenPopUp(int stage)
    {
        if (!IsOpen(_map, stage)) return;

        _stage = stage;
        stageLabel.text = _map + "-" + _stage;
        // Grays all three level buttons and clears any earlier choice.
        SelectLevel(0);
        popup.SetActive(true);
        KZEscapeClass.Push(ClosePopUp);
    }

    public void ClosePopUp()
    {
        popup.SetActive(false);
        _level = 0;
        KZEscapeClass.Pop(ClosePopUp);
    }

    // round 는 맵 두 개씩 묶인 구역이 바뀌는 방향 (-1, 0, 1): 배경 그림만 바뀐다.
    public void MapStageUpdate(int map, int round)
    {
        _map = map;
        _character.CurrentMap = map;
        mapLabel.text = "MAP " + map;
        for (int i = 0; i < stages.Length; i++)
        {
            // Map and stage indexes here are zero-based.
            KZSvStage stage = _character.GetMap(map - 1).GetStage(i);
            bool open = IsOpen(map, i + 1);
            // Grades 3, 2 and 0 give a label such as "1-4 *5".
            stages[i].text = map + "-" + (i + 1) + (open ? " *" + (stage.Grade_NORMAL + stage.Grade_HARD + stage.Grade_HELL) : " locked");
            // Only the newest open stage gets the unlock effect, because it is the one whose
            // following stage is still closed.
            if (open && !IsOpen(map, i + 2)) KZUIEffect.instance.StageUnLock(stages[i].transform);
        }
    }

    public void SelectLevel(int level)
    {
        _level = level;
        UISprite[] buttons = { normalButton, hardButton, hellButton };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Levels 1 to 3 map to buttons 0 to 2, and level 0 lights none of them.
            buttons[i].spriteName = (i + 1 == level) ? "button_yellow1" : "button_gray";
        }
        if (level > 0) KZUIEffect.instance.StageLevelSelected(buttons[level - 1].transform);
    }

    public void GoToPlay()
    {
        if (_level == 0)
        {
            kzlobby.PopUpMessageOpen(enumKZPOPUPTYPE.NOT_SELECTED_LEVEL);
            return;
        }

        KZSvCharacter character = _character;
        character.CurrentMap = _map;
        character.CurrentStage = _stage;
        // The stored level is zero-based, so NORMAL is 0.
        character.CurrentStageLevel = _level - 1;

        if (KZCartoon.IsCartoon_In(_map, _stage))
        {
            KZCartoon.CartoonPlay(_map, _stage);
        }
        else
        {
            KZLoading.LoadLevel("PlayScene");
        }
    }
}
