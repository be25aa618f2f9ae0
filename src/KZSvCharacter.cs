/*
 * Saved state of one character: stage grades per map, equipment lists and equipped slots, quests,
 * achievements and fever letters. Equipped items are read through GetItem, which puts the first
 * listed item into an empty weapon, helmet or armor slot. Attack, defense and max HP combine the
 * level base, the matching equipped item's value and skill percentages summed over all equipped
 * items. Quest and achievement counters advance by event type and optional target.
 */
using System;
using UnityEngine;

[Serializable]
public class KZSvCharacter
{
    public const int ITEM_LIST_COUNT = 30;
    public const int ACHIEVE_COUNT = 64;

    public bool _isPlay = false;
    long _lastLogin = 0;

    public int CurrentMap { get; set; } = 1;
    public int CurrentStage { get; set; } = 1;
    public int CurrentStageLevel { get; set; }
    public int LastMap { get; set; }
    public int LastStage { get; set; }
    /// <summary>
    /// A new character starts with the level-1 base HP.
    /// </summary>
    public int HP { get; set; } = KZCalculation.GetPlayerHP(1);

    KZSvStat _stat = new KZSvStat();
    /// <summary>
    /// Only the map slots are filled by the constructor; the item, quest, achievement and fever
    /// arrays start with every entry null.
    /// </summary>
    KZSvMap[] _mapList = new KZSvMap[KZPlayerData.MAP_MAX_COUNT];
    public KZSvIngredient _ingredient = new KZSvIngredient();

    public KZSvItem[] _weaponList = new KZSvItem[ITEM_LIST_COUNT];
    public KZSvItem[] _helmetList = new KZSvItem[ITEM_LIST_COUNT];
    public KZSvItem[] _armorList = new KZSvItem[ITEM_LIST_COUNT];
    public KZSvItem[] _artifactList = new KZSvItem[ITEM_LIST_COUNT];

    KZSvItem _weapon = new KZSvItem();
    KZSvItem _helmet = new KZSvItem();
    KZSvItem _armor = new KZSvItem();
    KZSvItem _artifact1 = new KZSvItem();
    KZSvItem _artifact2 = new KZSvItem();
    /// <summary>
    /// The potion is a fixed item; SetCurrentItem has no case that replaces it.
    /// </summary>
    KZSvItem _potion = new KZSvItem() { Code = "POTION", Type = "POTION" };

    public KZSvQuest[] _dquestList = new KZSvQuest[KZExcelLoader_Quest.QUEST_COUNT];
    public KZSvQuest[] _wquestList = new KZSvQuest[KZExcelLoader_Quest.QUEST_COUNT];
    public KZSvAchievement[] _achieveList = new KZSvAchievement[ACHIEVE_COUNT];
    public KZSvFeverData[] _feverData = new KZSvFeverData[6];

    public KZSvCharacter()
    {
        for (int i = 0; i < _mapList.Length; ++i) _mapList[i] = new KZSvMap();
    }

    public KZSvItem[] WeaponList { get { return _weaponList; } }
    public KZSvItem[] HelmetList { get { return _helmetList; } }
    public KZSvItem[] ArmortList { get { return _armorList; } }
    public KZSvItem[] ArtifactList { get { return _artifactList; } }

    public KZSvMap GetMap(int index)
    {
        return _mapList[index];
    }

    public KZSvStat GetStat()
    {
        return _stat;
    }

    /// <summary>
    /// Sums the three difficulty grades of every stage on every map, so one stage graded 3 normal
    /// and 2 hard adds 5; it is recomputed on each read.
    /// </summary>
    public int totalGradeCount
    {
        get
        {
            int count = 0;
            foreach (KZSvMap map in _mapList)
            {
                for (int i = 0; i < KZPlayerData.STAGE_MAX_COUNT; ++i)
                {
                    KZSvStage stage = map.GetStage(i);
                    count += stage.Grade_NORMAL + stage.Grade_HARD + stage.Grade_HELL;
                }
            }
            return count;
        }
    }

    // 장착 슬롯이 비어 있으면 목록의 첫 아이템(기본 장비)을 장착한다.
    public KZSvItem GetItem(enumKZItemType type)
    {
        switch (type)
        {
            case enumKZItemType.WEAPON: return Equipped(ref _weapon, _weaponList);
            case enumKZItemType.HELMET: return Equipped(ref _helmet, _helmetList);
            case enumKZItemType.ARMOR: return Equipped(ref _armor, _armorList);
            // Artifact slots get no default item and come back as stored.
            case enumKZItemType.ARTIFACT1: return _artifact1;
            case enumKZItemType.ARTIFACT2: return _artifact2;
            case enumKZItemType.POTION: return _potion;
        }
        return null;
    }

    static KZSvItem Equipped(ref KZSvItem slot, KZSvItem[] list)
    {
        // A slot counts as empty when its code is null or empty; the first list entry is then put
        // in the slot by reference and marked bought.
        if (string.IsNullOrEmpty(slot.Code) && list[0] != null)
        {
            slot = list[0];
            slot.isBuy = true;
        }
        return slot;
    }

    public void SetCurrentItem(string code, enumKZItemType type)
    {
        // Any type other than weapon, helmet or armor searches the artifact list, so both artifact
        // slots draw from it.
        KZSvItem[] list = type == enumKZItemType.WEAPON ? _weaponList : type == enumKZItemType.HELMET ? _helmetList :
            type == enumKZItemType.ARMOR ? _armorList : _artifactList;
        KZSvItem item = Array.Find(list, x => x != null && x.Code == code);
        switch (type)
        {
            case enumKZItemType.WEAPON: _weapon = item; break;
            case enumKZItemType.HELMET: _helmet = item; break;
            case enumKZItemType.ARMOR: _armor = item; break;
            case enumKZItemType.ARTIFACT1: _artifact1 = item; break;
            case enumKZItemType.ARTIFACT2: _artifact2 = item; break;
        }
    }

    // 장착 아이템 스킬(ATT, DEF, CON)의 % 합
    float SkillRate(string skill)
    {
        float rate = 0f;
        // Reads the slots directly rather than through GetItem, so empty slots are not filled
        // here; a skill named in both columns of one item counts twice.
        foreach (KZSvItem item in new KZSvItem[] { _weapon, _helmet, _armor, _artifact1, _artifact2 })
        {
            ZGExcelData_Item db = item.DBData;
            if (db == null) continue;
            // A weapon with ATT 10 and armor with ATT 5 give a rate of 15.
            if (db.SKILL1 == skill) rate += db.SKILL1_VALUE;
            if (db.SKILL2 == skill) rate += db.SKILL2_VALUE;
        }
        return rate;
    }

    public int TotalAttack()
    {
        return KZCalculation.GetPlayerTotalAtt(KZCalculation.GetPlayerAtt(_stat.LEVEL), GetItem(enumKZItemType.WEAPON).GetEquipValue(), 0, SkillRate("ATT"));
    }

    public int TotalDefence()
    {
        return KZCalculation.GetPlayerTotalDef(KZCalculation.GetPlayerDef(_stat.LEVEL), GetItem(enumKZItemType.ARMOR).GetEquipValue(), 0, SkillRate("DEF"));
    }

    public int MaxHP
    {
        get { return KZCalculation.GetPlayerTotalHP(KZCalculation.GetPlayerHP(_stat.LEVEL), GetItem(enumKZItemType.HELMET).GetEquipValue(), SkillRate("CON")); }
    }

    public void SetLastLogin()
    {
        _lastLogin = DateTime.Now.Ticks;
    }

    // 진행 중인 일일/주간 퀘스트 중 같은 타입의 횟수를 올리고 목표에 닿으면 완료 처리
    public void SetQuestAdd(QUEST_TYPE type, string targetId = null, int count = 1)
    {
        string typeName = type.ToString();
        foreach (KZSvQuest[] list in new KZSvQuest[][] { _dquestList, _wquestList })
        {
            foreach (KZSvQuest quest in list)
            {
                if (quest == null || quest.isClear || quest.Type != typeName) continue;
                // With no target every quest of the type counts; with a target, only quests for
                // that monster.
                if (!string.IsNullOrEmpty(targetId) && targetId != quest.MonsterId) continue;
                // Capping keeps Count from passing TargetCount: 4 of 5 plus 3 becomes 5, and the
                // quest clears.
                quest.Count = Mathf.Min(quest.Count + count, quest.TargetCount);
                quest.isClear = quest.Count >= quest.TargetCount;
            }
        }
    }

    public KZSvAchievement GetAchieve(string code)
    {
        return Array.Find(_achieveList, x => x != null && x.data.CODE == code);
    }

    public void SetAchievementAdd(ACHIVEMENT_TYPE type, string targetId)
    {
        foreach (KZSvAchievement achieve in _achieveList)
        {
            // Counts only when targetId is listed in the achievement's TARGET_ID; each match adds
            // exactly one.
            if (achieve != null && achieve.data.TYPE == type && Array.IndexOf(achieve.data.TARGET_ID, targetId) >= 0)
                ++achieve.Count;
        }
    }

    public void SetAchieveReceive(string code)
    {
        // Moves to the next reward step, which RewordType then reads.
        ++GetAchieve(code).ReceiveStep;
    }
}
