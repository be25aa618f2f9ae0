/*
 * Serializable record types for rows of game tables, one class per table, each extending
 * ZGExcelDataBase with CODE, NUMBER and NAME. Each Copy method first calls the base Copy, then
 * assigns every field of its own class into the given destination. Reference-typed values are
 * shared between the two records, except in the achievement record, which builds a new array and
 * refills its lists. ZGConstString maps a monster HP size to one of three heart sprite names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Root of every table record. The derived Copy methods are overloads, not overrides, so the
/// version that runs depends on the compile-time types of the record and the destination. A
/// destination typed as ZGExcelDataBase receives only the three base fields.
/// </summary>
[Serializable]
public class ZGExcelDataBase
{
    public      string              CODE            = string.Empty;
    public      int                 NUMBER;
    public      string              NAME            = string.Empty;


    /// <summary>
    /// Copies only the three shared fields. dest must not be null, or the first assignment throws a
    /// NullReferenceException.
    /// </summary>
    public       void               Copy(ZGExcelDataBase dest)
    {
        dest.CODE                   = CODE;
        dest.NUMBER                 = NUMBER;
        dest.NAME                   = NAME;
    }

   
}

#region ZGExcelData Monster Data

/// <summary>
/// Fields without an initializer start at zero, while DISTANCE starts at 1 and TYPE starts at
/// OBJECT_TYPE.MONSTER. A record keeps these values if nothing else assigns those fields.
/// </summary>
[Serializable]
public class        ZGExcelData_Monster : ZGExcelDataBase
{
    public          int                 MAP;
    public          int                 STAGE;

    public          int                 HP;
    public          int                 ATT;
    public          int                 DEF;

    public          int                 EXP;

    public          float               ASPD;

    public          int                 COIN;
    public          float               Coin_Rate       = 0;
    public          int                 STONE_P         = 0;
    public          int                 STONE_MIN;
    public          int                 STONE_MAX;

    public          string              DIVSION         = string.Empty;
    public          float               HP_Offset_Y;


    public          string              DISTANCE_TYPE   = string.Empty;
    public          float               DISTANCE        = 1;

    public          string              PREFAB          = string.Empty;
    public          float               INTERVAL_SEC;

    public          OBJECT_TYPE         TYPE            = OBJECT_TYPE.MONSTER;


    public          void                Copy(ZGExcelData_Monster dest)
    {
        // After the base three, all nineteen monster fields are copied. Because strings are
        // immutable, sharing them means later changes to dest cannot reach this record.
        base.Copy(dest);

        dest.MAP                        = MAP;
        dest.STAGE                      = STAGE;

        dest.TYPE                       = TYPE;
        dest.HP                         = HP;
        dest.ATT                        = ATT;
        dest.DEF                        = DEF;
        dest.EXP                        = EXP;

        dest.ASPD                       = ASPD;

        dest.COIN                       = COIN;
        dest.Coin_Rate                  = Coin_Rate;
        dest.STONE_P                    = STONE_P;
        dest.STONE_MIN                  = STONE_MIN;
        dest.STONE_MAX                  = STONE_MAX;

        dest.DIVSION                    = DIVSION;
        dest.HP_Offset_Y                = HP_Offset_Y;
        dest.INTERVAL_SEC               = INTERVAL_SEC;

        dest.DISTANCE_TYPE              = DISTANCE_TYPE;
        dest.DISTANCE                   = DISTANCE;

        dest.PREFAB                     = PREFAB;
    }
}

#endregion

#region ZGExcelData Item Data

/// <summary>
/// Item row with two skill slots, each made of a name string, a float value and an ITEM_SKILL.
/// MAX_GRADE starts at 1 and every other int or float field starts at 0.
/// </summary>
[Serializable]
public class        ZGExcelData_Item : ZGExcelDataBase
{
    public          string              TYPE                = string.Empty;
    public          int                 MAX_GRADE           = 1;


    public          string              BUY_TYPE            = string.Empty;
    public          int                 BUY_CNT             = 0;

    public          string              SKILL1              = string.Empty;
    public          float               SKILL1_VALUE        = 0;
    public          ITEM_SKILL          SKILL_1_TYPE;

    public          string              SKILL2              = string.Empty;
    public          float               SKILL2_VALUE        = 0;
    public          ITEM_SKILL          SKILL_2_TYPE;


    public          int                 DAMAGE              = 0;
    public          int                 ENCHANT_VALUE       = 0;
    public          int                 COIN                = 0;

    public          int                 COIN_INC            = 0;
    public          int                 EVOL_VALUE          = 0;

    public          int                 STONE               = 0;
    public          int                 STONE_INC           = 0;

    public          int                 REQUIRE_STAR        = 0;
    public          void                Copy(ZGExcelData_Item dest)
    {
        // All eighteen item fields follow the base ones. Any new field added to the class needs
        // its own line here, otherwise copies keep the destination's old value for it.
        base.Copy(dest);
        dest.TYPE                       = TYPE;
        dest.MAX_GRADE                  = MAX_GRADE;


        dest.BUY_TYPE                   = BUY_TYPE;
        dest.BUY_CNT                    = BUY_CNT;


        dest.SKILL1                     = SKILL1;
        dest.SKILL1_VALUE               = SKILL1_VALUE;
        dest.SKILL_1_TYPE               = SKILL_1_TYPE;

        dest.SKILL2                     = SKILL2;
        dest.SKILL2_VALUE               = SKILL2_VALUE;
        dest.SKILL_2_TYPE               = SKILL_2_TYPE;



        dest.DAMAGE                     = DAMAGE;
        dest.ENCHANT_VALUE              = ENCHANT_VALUE;
        dest.COIN                       = COIN;
        dest.COIN_INC                   = COIN_INC;

        dest.EVOL_VALUE                 = EVOL_VALUE;

        dest.STONE                      = STONE;
        dest.STONE_INC                  = STONE_INC;

        dest.REQUIRE_STAR               = REQUIRE_STAR;
    }
}

#endregion

#region KZExcelData Knight Data

/// <summary>
/// SEASON starts at 1, ATTRIBUTE at DEFAULT and SKILL at NONE. A fresh knight record therefore
/// holds these named enum values rather than zeroed ones.
/// </summary>
[Serializable]
public class             ZGExcelData_Knight : ZGExcelDataBase
{
    public      OBJECT_TYPE         TYPE;
    public                  int                 ATT;
    public                  int                 SEASON                          = 1;
    public                  int                 LEVEL;
    public                  float               LEVELUP_Y_OFFSET;
    public                  string              UI_NAME                         = string.Empty;
    public                  KNIGHT_ATTRIBUTE    ATTRIBUTE                       = KNIGHT_ATTRIBUTE.DEFAULT;
    public                  string              OPTION                          = string.Empty;
    public                  string              BOX                             = string.Empty;
    public                  KNIGHT_SKILL        SKILL                           = KNIGHT_SKILL.NONE;
    public                  int                 COIN                            = 0;


    public                  int                 PENALTY                         = 0;
    public                  int                 TOTAL_KILL_COUNT                = 0;

    public                  int                 NEXT_EXP                        = 0;

    ///////////////////////////////////////////////////////
    public                  void                Copy(ZGExcelData_Knight dest)
    {
        // All fourteen knight fields are copied after the base ones, NEXT_EXP and TOTAL_KILL_COUNT
        // included.
        base.Copy(dest);
        dest.TYPE               = TYPE;
        dest.ATT                = ATT;
        dest.SEASON             = SEASON;
        dest.LEVEL              = LEVEL;
        dest.LEVELUP_Y_OFFSET   = LEVELUP_Y_OFFSET;
        dest.ATTRIBUTE          = ATTRIBUTE;
        dest.UI_NAME            = UI_NAME;
        dest.OPTION             = OPTION;
        dest.BOX                = BOX;
        dest.SKILL              = SKILL;
        dest.COIN               = COIN;
        dest.PENALTY            = PENALTY;
        dest.TOTAL_KILL_COUNT   = TOTAL_KILL_COUNT;
        dest.NEXT_EXP           = NEXT_EXP;

    }
}

#endregion

#region KZExcelData Sound Data

/// <summary>
/// VOLUME defaults to 1 and TYPE defaults to EFFECT. The record stores both an AudioClip reference
/// and a separate AUDIO_NAME string.
/// </summary>
[Serializable]
public class        ZGExcelData_Sound : ZGExcelDataBase
{
    public          SOUND_TYPE          TYPE        = SOUND_TYPE.EFFECT;
    public          string              TARGET      = string.Empty;
    public          AudioClip           CLIP        = null;
    public          string              AUDIO_NAME  = string.Empty;
    public          float               VOLUME      = 1;

    public          void                Copy(ZGExcelData_Sound dest)
    {
        base.Copy(dest);

        dest.TYPE                       = TYPE;
        dest.TARGET                     = TARGET;
        // AudioClip is a reference type, so the copy points at the same clip object rather than a
        // duplicate.
        dest.CLIP                       = CLIP;
        dest.AUDIO_NAME                 = AUDIO_NAME;
        dest.VOLUME                     = VOLUME;
    }

}

#endregion

#region KZExcelData Block Data

/// <summary>
/// Holds a min, max and rate triple for each of bronze, silver and gold, plus a single GEM_RATE.
/// All of these start at zero.
/// </summary>
[Serializable]
public class            ZGExcelData_Block : ZGExcelDataBase
{
    public              int             STAGE;

    public              int             BRONZE_MIN      = 0;
    public              int             BRONZE_MAX      = 0;
    public              float           BRONZE_RATE     = 0;

    public              int             SILVER_MIN      = 0;
    public              int             SILVER_MAX      = 0;
    public              float           SILVER_RATE     = 0;

    public              int             GOLD_MIN        = 0;
    public              int             GOLD_MAX        = 0;
    public              float           GOLD_RATE       = 0;



    public              float           GEM_RATE        = 0;

    public              string          WEAK            = string.Empty;

    public              void            Copy(ZGExcelData_Block dest)
    {
        base.Copy(dest);

        dest.STAGE              = STAGE;

        dest.WEAK               = WEAK;

        dest.BRONZE_MIN         = BRONZE_MIN;
        dest.BRONZE_MAX         = BRONZE_MAX;
        dest.BRONZE_RATE        = BRONZE_RATE;

        dest.SILVER_MIN         = SILVER_MIN;
        dest.SILVER_MAX         = SILVER_MAX;
        dest.SILVER_RATE        = SILVER_RATE;

        dest.GOLD_MIN           = GOLD_MIN;
        dest.GOLD_MAX           = GOLD_MAX;
        dest.GOLD_RATE          = GOLD_RATE;

        dest.GEM_RATE           = GEM_RATE;
    }
}


#endregion

#region KZExcelData Trap Data

/// <summary>
/// TYPE starts at TRAP_TYPE.FIRE, and STIME and ETIME are floats starting at 0.
/// </summary>
[Serializable]
public class            ZGExcelData_Trap : ZGExcelDataBase
{
    public              TRAP_TYPE           TYPE        = TRAP_TYPE.FIRE;
    public              int                 STAGE;
    public              float               STIME       = 0.0f;
    public              float               ETIME       = 0.0f;

    public              void                Copy(ZGExcelData_Trap dest)
    {
        base.Copy(dest);

        dest.TYPE               = TYPE;
        dest.STAGE              = STAGE;
        dest.STIME              = STIME;
        dest.ETIME              = ETIME;
       
    }

}

#endregion

#region KZExcelData AttendEvent 1Data

/// <summary>
/// Three reward slots, each pairing an enumKZSellType with a count. A slot that is never filled
/// keeps NONE and 0.
/// </summary>
[Serializable]
public class ZGExcelData_AttendEvent1 : ZGExcelDataBase
{
    public enumKZSellType               TYPE1   = enumKZSellType.NONE;  // 보상 아이템 1
    public int                          QUAN1   = 0;                    // 보상 개수 1

    public enumKZSellType               TYPE2   = enumKZSellType.NONE;      // 보상 아이템 2
    public int                          QUAN2   = 0;                        // 보상 개수 2

    public enumKZSellType               TYPE3   = enumKZSellType.NONE;      // 보상 아이템 3
    public int                          QUAN3   = 0;                        // 보상 개수 3

    

    public void Copy(ZGExcelData_AttendEvent1 dest)
    {
        base.Copy(dest);

        dest.TYPE1           = TYPE1;
        dest.QUAN1           = QUAN1;

        dest.TYPE2           = TYPE2;
        dest.QUAN2           = QUAN2;

        dest.TYPE3           = TYPE3;
        dest.QUAN3           = QUAN3;

    }

}

#endregion

#region KZExcelData Quest Data

/// <summary>
/// The five L values are separate int fields rather than an array. MIN and MAX have no initializer
/// and start at 0.
/// </summary>
[Serializable]
public class ZGExcelData_Quest : ZGExcelDataBase
{
    public QUEST_TYPE                   TYPE;
  
    public string                       GUBUN   = string.Empty;                     // 구분  
    public string                       UNIT    = string.Empty;                     //  단위 ( 없으면 비워둠 )

    public int                          L1      = 0;                                // 시즌 1
    public int                          L2      = 0;                                // 시즌 2
    public int                          L3      = 0;                                // 시즌 3
    public int                          L4      = 0;                                // 시즌 4
    public int                          L5      = 0;                                // 시즌 5
  
    public int                          MIN;
    public int                          MAX;

    public enumKZSellType               REWORD_TYPE1 = enumKZSellType.NONE;      // 보상 아이템 1
    public int                          REWORD1 = 0;                             // 보상1개수


    public void                         Copy(ZGExcelData_Quest dest)
    {
        // Every quest field is copied after the base three, including the single reward type and
        // its count.
        base.Copy(dest);

        dest.GUBUN      = GUBUN;
        dest.UNIT       = UNIT;
        dest.TYPE       = TYPE;
    
        dest.L1         = L1;
        dest.L2         = L2;
        dest.L3         = L3;
        dest.L4         = L4;
        dest.L5         = L5;
 
        dest.MIN        = MIN;
        dest.MAX        = MAX;

        dest.REWORD_TYPE1 = REWORD_TYPE1;
        dest.REWORD1      = REWORD1;
    }
}

#endregion

#region KZExcelData Achivement Data

/// <summary>
/// COUNT, REWARD_TYPE, REWARD and TEXT are parallel lists read at the same index. TARGET_ID is a
/// plain array with no initializer.
/// </summary>
[Serializable]
public class ZGExcelData_Achivement : ZGExcelDataBase
{
    public ACHIVEMENT_TYPE              TYPE;


    public string[]                     TARGET_ID;



    public List<int>                    COUNT = new List<int>();     // 횟수

    public List<enumKZSellType>         REWARD_TYPE = new List<enumKZSellType>();     // 보상타입

    public List<int>                    REWARD = new List<int>();                // 보상개수

    public List<string>                 TEXT = new List<string>();      // 관련된 텍스트.


    public void                         Copy(ZGExcelData_Achivement dest)
    {
        // Unlike the other records, this Copy gives dest its own TARGET_ID array and refills
        // dest's existing lists, so later changes to one record's collections do not show in the
        // other. TARGET_ID must be non-null because its Length is read.
        base.Copy(dest);

        dest.TYPE               = TYPE;

        dest.TARGET_ID          = new string[TARGET_ID.Length];
        for (int i = 0; i < TARGET_ID.Length; i++)
        {
            dest.TARGET_ID[i]   = TARGET_ID[i];
        }

        dest.COUNT.Clear();
        for (int i = 0; i < COUNT.Count; i++)
        {
            dest.COUNT.Add(COUNT[i]);
        }

        dest.REWARD_TYPE.Clear();
        // This loop and the two below also run to COUNT.Count. REWARD_TYPE, REWARD and TEXT each
        // need at least as many entries as COUNT, or indexing throws ArgumentOutOfRangeException.
        // For example, with three COUNT entries and two TEXT entries, the copy throws at i = 2.
        // Entries beyond COUNT.Count are not copied.
        for (int i = 0; i < COUNT.Count; i++)
        {
            dest.REWARD_TYPE.Add(REWARD_TYPE[i]);
        }


        dest.REWARD.Clear();
        for (int i = 0; i < COUNT.Count; i++)
        {
            dest.REWARD.Add(REWARD[i]);
        }

        dest.TEXT.Clear();
        for (int i = 0; i < COUNT.Count; i++)
        {
            dest.TEXT.Add(TEXT[i]);
        }


    }
}

#endregion

#region KZExcelData Cartoon Data

/// <summary>
/// Pairs a TYPE string with a TEXT string, both starting empty.
/// </summary>
[Serializable]
public class ZGExcelData_Cartoon : ZGExcelDataBase
{
    public string                       TYPE = string.Empty;
    public string                       TEXT = string.Empty;

 
    public void                         Copy(ZGExcelData_Cartoon dest)
    {
        base.Copy(dest);

        dest.TYPE               = TYPE;
        dest.TEXT               = TEXT;
    }
}

#endregion

#region KZExcelData Country Data

/// <summary>
/// The only extra field is the _open flag, which defaults to false.
/// </summary>
[Serializable]
public class ZGExcelData_Country : ZGExcelDataBase
{
    public bool                         _open;

   


    public void                         Copy(ZGExcelData_Country dest)
    {


        base.Copy(dest);

        dest._open      = _open;
    }
}

#endregion

/// <summary>
/// Maps MONSTER_HP_SIZE values to the three heart sprite name constants.
/// </summary>
[Serializable]
public static class ZGConstString
{
    public    const string _hpSName = "heart1";
    public    const string _hpMName = "heart2";
    public    const string _hpLName = "heart3";

    public static string GetMonsterHPSpriteName(MONSTER_HP_SIZE size)
    {
        // LARGE, XLARGE and XXLARGE share heart3, and MEDIUM gets heart2. SMALL and any value
        // outside the listed cases fall back to heart1, so the method never returns null.
        switch (size)
        {
            case MONSTER_HP_SIZE.LARGE:
            case MONSTER_HP_SIZE.XLARGE:
            case MONSTER_HP_SIZE.XXLARGE:
                return _hpLName;
            case MONSTER_HP_SIZE.MEDIUM:
                return _hpMName;
            case MONSTER_HP_SIZE.SMALL:
                return _hpSName;

            default:
                return _hpSName;
        }
    }
}
