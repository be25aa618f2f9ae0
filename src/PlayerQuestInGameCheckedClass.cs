/*
 * Holds flags set during a stage and turns them into quest progress for the current player
 * character. Init resets the no-damage style flags to true and the difficulty and star flags to
 * false. CLEAR_MAP reports every flag still set, plus one quest for the current stage type. The
 * other methods each report a single in-game event right away.
 */
using UnityEngine;

public static class PlayerQuestInGameCheckedClass
{
    public static bool CLEAR_NORMAL   = false;
    public static bool CLEAR_HARD     = false;
    public static bool CLEAR_HELL     = false;
    public static bool CLEAR_STAR     = false;

    public static bool CLEAR_NO_DAMAGE = true;
    public static bool CLEAR_NO_TRAP = true;
    public static bool CLEAR_NO_HP = true;
    public static bool CLEAR_NO_FALL = true;

    public static void Init()
    {
        CLEAR_NO_DAMAGE = true;
        CLEAR_NO_TRAP = true;
        CLEAR_NO_HP = true;
        CLEAR_NO_FALL = true;
        CLEAR_NORMAL = false;
        CLEAR_HARD = false;
        CLEAR_HELL = false;
        CLEAR_STAR = false;
    }

    public static void CLEAR_MAP(int map, int stage)
    {
        KZSvCharacter pc = KZPlayerData.GetInstance().PlayerCharacter;

        if(pc != null)
        { 
            // The four no-damage, no-trap, no-HP and no-fall quests are not counted on map 1,
            // stages 1 and 2.
            if(CLEAR_NO_DAMAGE && Checked_Map1Stage1_2(map, stage))
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_NO_DAMAGE);
            }

            if(CLEAR_NO_TRAP && Checked_Map1Stage1_2(map, stage))
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_NO_TRAP);
            }

            if(CLEAR_NO_HP && Checked_Map1Stage1_2(map, stage))
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_NO_HP);
            }

            if(CLEAR_NO_FALL && Checked_Map1Stage1_2(map, stage))
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_NO_FALL);
            }

            if(CLEAR_NORMAL)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_NORMAL);
            }

            if(CLEAR_HARD)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_HARD);
            }

            if(CLEAR_HELL)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_HELL);
            }

            if(CLEAR_STAR)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_STAR);
            }

            // The stage type comes from ZGBlockManager._stageType, so at most one of Time, Invisi
            // or Boss is reported.
            if(ZGBlockManager._stageType == STAGE_TYPE.Time)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_TIME);
            }

            if(ZGBlockManager._stageType == STAGE_TYPE.Invisi)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_TRANSPARENT);
            }

            if(ZGBlockManager._stageType == STAGE_TYPE.Boss)
            {
                pc.SetQuestAdd(QUEST_TYPE.CLEAR_BOSS);
            }

        }

    }

    /// <summary>
    /// Unlike CLEAR_MAP, these helpers call PlayerCharacter with no null check, so a player
    /// character must exist before they run.
    /// </summary>
    public static void BLOCKING()
    {
        KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.BLOCKING);
    }

    public static void GET_COIN(int count)
    {
        // The collected amount is passed as count, together with an empty string argument.
        KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.GET_COIN, "", count);
    }

    public static void ENTER_FEVER()
    {
        KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.ENTER_FEVER);
    }

    public static void USE_POTION()
    {
        KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.USE_POTION);
    }

    public static void LEVEL_UP()
    {
        KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.LEVEL_UP);
    }


    /// <summary>
    /// Returns false only for map 1, stage 1 or 2. For example, (1, 3) and (2, 1) both return true.
    /// </summary>
    public static bool Checked_Map1Stage1_2(int map, int stage)
    {
        if(map != 1) return true;

        if(stage != 1 && stage != 2) return true;

        return false;        
    }
}
