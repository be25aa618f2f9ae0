/*
 * Holds the saved game state as one shared, lazily created instance: account data, two character
 * records and a money record. Coin and Gem live in the money record and are shared by both
 * characters, while the ingredient and potion properties go through PlayerCharacter, which picks
 * whichever character has its play flag set; a character must be selected before those are used.
 * Init fills fresh stage grades, achievements, attendance days, fever and dark-shop slots.
 * AlwaysInit rebuilds daily and weekly quests when the stored date differs from today, and Load,
 * Save and Delete move the four records to and from their files through FileIOGameData.
 */
using UnityEngine;

[System.Serializable]
public class KZPlayerData
{
    /// <summary>
    /// Init loops over this many maps per character; STAGE_MAX_COUNT bounds the stages reset per
    /// map in InitCharacterStage.
    /// </summary>
    public const int MAP_MAX_COUNT = 22;
    public const int STAGE_MAX_COUNT = 10;
    public const int STAGE_LEVEL_MAX_COUNT = 3;

    /// <summary>
    /// Sizes the attendance array in KZSvPlayer, and reaching this day number resets that calendar.
    /// </summary>
    public const int ATTEND_EVENT1_COUNT = 28;
    private static KZPlayerData _instance = null;

    /// <summary>
    /// Creates the instance on the first call; every later call returns the same object.
    /// </summary>
    public static KZPlayerData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new KZPlayerData();           
        }
        return _instance;
    }
    
    public KZSvPlayer _player = new KZSvPlayer();
    public KZSvCharacter _zig = new KZSvCharacter();
    public KZSvCharacter _zag = new KZSvCharacter();
    KZSvUserMoney _money = new KZSvUserMoney();
    /// <summary>
    /// Stays empty until AlwaysInit detects a new day; Save writes it to the "WeekMission" key only
    /// when it is not empty.
    /// </summary>
    string monDay = string.Empty;

    /// <summary>
    /// Compares by reference against the two character fields, so it returns NONE when
    /// PlayerCharacter is null.
    /// </summary>
    public enumKZCHARACTER PlayerCharacterType
    {
        get
        {
            if (PlayerCharacter == _zig)
            {
                return enumKZCHARACTER.ZIG;
            }
            else if (PlayerCharacter == _zag)
            {
                return enumKZCHARACTER.ZAG;
            }
            return enumKZCHARACTER.NONE;
        }
    }
    /// <summary>
    /// If both play flags are set, _zig wins. When neither is set it returns null; the NONE call
    /// matches no case in SelectCharacter and leaves both flags as they were.
    /// </summary>
    public KZSvCharacter PlayerCharacter
    {
        get
        {
            if (_zig != null && _zig._isPlay == true)
            {
                return _zig;
            }
            else if(_zag != null && _zag._isPlay == true)
            {
                return _zag;
            }

            SelectCharacter(enumKZCHARACTER .NONE);
            return null;
        }
    }

    /// <summary>
    /// ZIG or ZAG sets that character's flag, clears the other's and stamps its last login; any
    /// other value changes nothing.
    /// </summary>
    public void SelectCharacter(enumKZCHARACTER character)
    {
        switch (character)
        {
            case enumKZCHARACTER.ZIG:
                _zig._isPlay = true;
                _zag._isPlay = false;
                _zig.SetLastLogin();
                break;
            case enumKZCHARACTER.ZAG:
                _zig._isPlay = false;
                _zag._isPlay = true;
                _zag.SetLastLogin();
                break;
        }
    }

    /// <summary>
    /// Any value other than ZIG, including NONE, returns _zag.
    /// </summary>
    public KZSvCharacter GetCharacter(enumKZCHARACTER characterType)
    {
        if (characterType == enumKZCHARACTER.ZIG)
        {
            return _zig;
        }
        else
        {
            return _zag;
        }
    }

    /// <summary>
    /// Reads and writes the money record, not the playing character, so switching characters keeps
    /// the same balance.
    /// </summary>
    public int Coin
    {
        get
        {
            return _money.COIN;
        }
        set
        {
           _money.COIN = value;

        }
    }

    public int Gem
    {
        get
        {
            return _money.GEM;
        }
        set
        {
            _money.GEM = value;
        }
    }

    /// <summary>
    /// Adds count to the counter named by type. COIN and POTION also add count to the playing
    /// character's quest progress, ZERO also notifies DukeManager, and EXP goes to ZGPlayer.player
    /// instead of a counter. NONE and unlisted types do nothing. Every case except GEM and EXP
    /// reads PlayerCharacter, so a character must be playing.
    /// </summary>
    public void TakeIngredient(enumKZSellType type, int count)
    {
        switch(type)
        {
            case enumKZSellType.COIN:        Coin += count;
                                             GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.GET_COIN,null,count);
                                             break;
            case enumKZSellType.POTION:      Potion += count;
                                             GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.BUY_POTION, null, count);
                                             break;
            case enumKZSellType.WE01:        We01 += count; break;
            case enumKZSellType.WE02:        We02 += count; break;
            case enumKZSellType.WE03:        We03 += count; break;
            case enumKZSellType.HE01:        He01 += count; break;
            case enumKZSellType.HE02:        He02 += count; break;
            case enumKZSellType.HE03:        He03 += count; break;
            case enumKZSellType.AR01:        Ar01 += count; break;
            case enumKZSellType.AR02:        Ar02 += count; break;
            case enumKZSellType.AR03:        Ar03 += count; break;
            case enumKZSellType.AT01:        At01 += count; break;
            case enumKZSellType.AT02:        At02 += count; break;
            case enumKZSellType.AT03:        At03 += count; break;
            case enumKZSellType.ZERO:        Zero += count;
                                             DukeManager.Instance.BuyDarkMark();
                                             break;
            case enumKZSellType.GEM:         Gem += count;   break;
            case enumKZSellType.EXP:         ZGPlayer.player.Expup(count); break;
        }
    }

    /// <summary>
    /// Each ingredient property below reads and writes the playing character's _ingredient record,
    /// so the values change when the selected character changes.
    /// </summary>
    public int We01
    {
        get{ return PlayerCharacter._ingredient.WE01; }
        set{ 
            PlayerCharacter._ingredient.WE01 = value; 
        }
    }

    public int We02
    {
        get{ return PlayerCharacter._ingredient.WE02; }
        set{ 
            PlayerCharacter._ingredient.WE02 = value; 
        }
    }

    public int We03
    {
        get{ return PlayerCharacter._ingredient.WE03; }
        set{ 
            PlayerCharacter._ingredient.WE03 = value; 
        }
    }

    public int He01
    {
        get{ return PlayerCharacter._ingredient.HE01; }
        set{ 
            PlayerCharacter._ingredient.HE01 = value; 
        }
    }

    public int He02
    {
        get{ return PlayerCharacter._ingredient.HE02; }
        set{ 
            PlayerCharacter._ingredient.HE02 = value; 
        }
    }

    public int He03
    {
        get{ return PlayerCharacter._ingredient.HE03; }
        set{ 
            PlayerCharacter._ingredient.HE03 = value; 
        }
    }

    public int Ar01
    {
        get{ return PlayerCharacter._ingredient.AR01; }
        set{ 
            PlayerCharacter._ingredient.AR01 = value; 
        }
    }

    public int Ar02
    {
        get{ return PlayerCharacter._ingredient.AR02; }
        set{ 
            PlayerCharacter._ingredient.AR02 = value; 
        }
    }

    public int Ar03
    {
        get{ return PlayerCharacter._ingredient.AR03; }
        set{ 
            PlayerCharacter._ingredient.AR03 = value; 
        }
    }

    public int At01
    {
        get{ return PlayerCharacter._ingredient.AT01; }
        set{ 
            PlayerCharacter._ingredient.AT01 = value; 
        }
    }

    public int At02
    {
        get{ return PlayerCharacter._ingredient.AT02; }
        set{ 
            PlayerCharacter._ingredient.AT02 = value; 
        }
    }

    public int At03
    {
        get{ return PlayerCharacter._ingredient.AT03; }
        set{ 
            PlayerCharacter._ingredient.AT03 = value; 
        }
    }

    public int Zero
    {
        get{ return PlayerCharacter._ingredient.ZERO; }
        set{ 
            PlayerCharacter._ingredient.ZERO = value; 
        }
    }

    /// <summary>
    /// Potions are stored as the Value of the character's POTION item rather than as an ingredient
    /// field.
    /// </summary>
    public int Potion
    {
        get
        {
            return PlayerCharacter.GetItem(enumKZItemType.POTION).Value;
        }
        set
        {
            PlayerCharacter.GetItem(enumKZItemType.POTION).Value = value;
        }
    }

    /// <summary>
    /// Matches the exact, case-sensitive name; anything else, for example "coin", returns NONE,
    /// which TakeIngredient ignores.
    /// </summary>
    public enumKZSellType ReturnSellType(string sType)
    {
        enumKZSellType retType = enumKZSellType.NONE;
        switch(sType)
        {
            case "COIN":    retType = enumKZSellType.COIN; break;
            case "POTION":  retType = enumKZSellType.POTION; break;
            case "WE01":    retType = enumKZSellType.WE01; break;
            case "WE02":    retType = enumKZSellType.WE02; break;
            case "WE03":    retType = enumKZSellType.WE03; break;
            case "HE01":    retType = enumKZSellType.HE01; break;
            case "HE02":    retType = enumKZSellType.HE02; break;
            case "HE03":    retType = enumKZSellType.HE03; break;
            case "AR01":    retType = enumKZSellType.AR01; break;
            case "AR02":    retType = enumKZSellType.AR02; break;
            case "AR03":    retType = enumKZSellType.AR03; break;
            case "AT01":    retType = enumKZSellType.AT01; break;
            case "AT02":    retType = enumKZSellType.AT02; break;
            case "AT03":    retType = enumKZSellType.AT03; break;
            case "ZERO":    retType = enumKZSellType.ZERO; break;
            case "GEM":     retType = enumKZSellType.GEM; break;
			case "EXP":     retType = enumKZSellType.EXP; break;
        }
        return retType;
    }

    /// <summary>
    /// Resets stage grades on every map of both characters, then fills the remaining lists with
    /// fresh entries. It writes by index into arrays that must already be at least as long as the
    /// data.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < MAP_MAX_COUNT; ++i)
        {
            KZSvMap map = null;
            map = _zig.GetMap(i);
            InitCharacterStage(map);

            map = _zag.GetMap(i);
            InitCharacterStage(map);
        }
        
        ZGExcelData_Achivement[] ach = ZGDataContainer.GetAchivementsList();
        for (int i = 0; i < ach.Length; i++)
        {
            // A single achievement object is stored in both characters' lists, so while in memory
            // a change made through one character shows through the other.
            KZSvAchievement svAch = new KZSvAchievement();
            svAch.data = ach[i];
            _zig._achieveList[i] = svAch;
            _zag._achieveList[i] = svAch;
        }

        // Days are numbered from 1 and start unattended, the same layout
        // KZSvPlayer.InitAttendEvent1 builds.
        for (int i = 0; i < _player._attend1List .Length; ++i)
        {
            KZSvUserAttend1 attendEvent = new KZSvUserAttend1();
            attendEvent.Day = i + 1;
            attendEvent.isAttend = false;
            _player._attend1List[i] = attendEvent;
        }

        // Fills every fever and dark-shop slot with a new object so later code finds no null
        // entries.
        for (int i = 0; i < _zig._feverData.Length; ++i)
        {
            _zig._feverData[i] = new KZSvFeverData();
        }

        for (int i = 0; i < _zag._feverData.Length; ++i)
        {
            _zag._feverData[i] = new KZSvFeverData();
        }

        for (int i = 0; i < _player._darkShopList.Length; ++i)
        {
        	KZSvDarkShopData darkShopData = new KZSvDarkShopData();
			
			_player._darkShopList[i] = darkShopData;
        }
    }

    /// <summary>
    /// Compares today's date text with the "AttendEventDate" preference and rebuilds quests only
    /// when they differ; this method does not write that key itself.
    /// </summary>
    public void AlwaysInit()
    {
        KZQuestData[] dailyQuests = null;
        KZQuestData[] weeklyQuests = null;
        string today = string.Empty;
        string attendDate = string.Empty;

        // Both sides are plain strings, so a match needs the stored value to be in the same format
        // that DateTime.ToString produces here.
        today = System.DateTime.Today.ToString();
        attendDate = PlayerPrefs.GetString("AttendEventDate");

        if(today != attendDate)
        {                        
            // Each character gets daily ("D") quests chosen by its own level and last map. Entries
            // are written by index, so slots past the new quest count keep their old quests.
            dailyQuests = ZGDataContainer.GetQuestData(_zig.GetStat().LEVEL, "D", _zig.LastMap);
            for(int i=0; i<dailyQuests.Length; i++)
            {
                _zig._dquestList[i] = InitQuestData(dailyQuests[i]);
            }

            dailyQuests = ZGDataContainer.GetQuestData(_zag.GetStat().LEVEL, "D", _zag.LastMap);
            for(int i=0; i<dailyQuests.Length; i++)
            {
                _zag._dquestList[i] = InitQuestData(dailyQuests[i]);
            }
            
            // Set whenever a new day is detected, so the next Save makes "WeekMission" non-empty.
            // Example: first run on a Tuesday builds weekly quests because the key is empty; after
            // a save, a Wednesday run rebuilds only the daily ones, and the next Monday rebuilds
            // both.
            monDay = System.DayOfWeek.Monday.ToString();
            // today is reused here to hold the weekday name instead of the date.
            today = System.DateTime.Today.DayOfWeek.ToString();

            if (today == monDay || string.IsNullOrEmpty(PlayerPrefs.GetString("WeekMission")))
            {
                weeklyQuests = ZGDataContainer.GetQuestData(_zig.GetStat().LEVEL, "W", _zig.LastMap);
                for (int i = 0; i < weeklyQuests.Length; i++)
                {
                    _zig._wquestList[i] = InitQuestData(weeklyQuests[i]);
                }

                weeklyQuests = ZGDataContainer.GetQuestData(_zag.GetStat().LEVEL, "W", _zag.LastMap);
                for (int i = 0; i < weeklyQuests.Length; i++)
                {
                    _zag._wquestList[i] = InitQuestData(weeklyQuests[i]);
                }
            }
        }
    }

    /// <summary>
    /// Copies the template's settings and starts progress at zero, not cleared and not received.
    /// </summary>
    KZSvQuest InitQuestData(KZQuestData _QuestData)
    {
        KZSvQuest _InitQuest = new KZSvQuest();
        _InitQuest.Gubun = _QuestData.gubun;
        _InitQuest.Type = _QuestData.questType.ToString();
        _InitQuest.Count = 0;
        _InitQuest.TargetCount = _QuestData.cnt;
        _InitQuest.MonsterId = _QuestData.monsterId;
        _InitQuest.RewordType = _QuestData.rewordType1.ToString();
        _InitQuest.RewordCnt = _QuestData.reword1;
        _InitQuest.isClear = false;
        _InitQuest.isReceive = false;

        return _InitQuest;
    }

    /// <summary>
    /// Skips a null map or stage; otherwise sets the grade of each of the three difficulties to
    /// zero.
    /// </summary>
    void InitCharacterStage(KZSvMap map)
    {
        if (map != null)
        {
            for (int i = 0; i < STAGE_MAX_COUNT; ++i)
            {
                KZSvStage stage = map.GetStage(i);
                if (stage != null)
                {
                    stage.Grade_NORMAL = 0;
                    stage.Grade_HARD = 0;
                    stage.Grade_HELL = 0;
                }                
            }
        }
    }

    /// <summary>
    /// Gives the caller a new item with only Code and Type set; Value and the other fields keep
    /// their defaults.
    /// </summary>
    void InitItem(out KZSvItem svItem, string Code, string Type)
    {
        svItem = new KZSvItem();
        svItem.Code = Code;
        svItem.Type = Type;
    }
        
    /// <summary>
    /// Each record has its own file, and Save and Delete use the same four names.
    /// </summary>
    public void Load()
    {
        FileIOGameData<KZSvCharacter>.Read("1h8a1e8r2y8e.hae", ref _zig);
        FileIOGameData<KZSvCharacter>.Read("1h8a1e8r2y9e.hae", ref _zag);
        FileIOGameData<KZSvUserMoney>.Read("1h8a1e8r2y0e.hae", ref _money);
        FileIOGameData<KZSvPlayer>.Read("1h8a1e8r2y1e.hae", ref _player);
    }
        
    /// <summary>
    /// Stores the weekly marker before writing the files.
    /// </summary>
    public void Save()
    {
        if(!string.IsNullOrEmpty(monDay))
        {
            PlayerPrefs.SetString("WeekMission", monDay);
        }

        FileIOGameData<KZSvCharacter>.Write("1h8a1e8r2y8e.hae", _zig);
        FileIOGameData<KZSvCharacter>.Write("1h8a1e8r2y9e.hae", _zag);

        FileIOGameData<KZSvUserMoney>.Write("1h8a1e8r2y0e.hae", _money);
        FileIOGameData<KZSvPlayer>.Write("1h8a1e8r2y1e.hae", _player);
    }

    /// <summary>
    /// Also clears every PlayerPrefs key, including "AttendEventDate" and "WeekMission", so the
    /// next AlwaysInit counts as a new day and rebuilds the weekly quests as well.
    /// </summary>
    public void Delete()
    {
        FileIOGameData<KZSvCharacter>.Delete("1h8a1e8r2y8e.hae");
        FileIOGameData<KZSvCharacter>.Delete("1h8a1e8r2y9e.hae");
        FileIOGameData<KZSvUserMoney>.Delete("1h8a1e8r2y0e.hae");
        FileIOGameData<KZSvPlayer>.Delete("1h8a1e8r2y1e.hae");

        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Only saves to the local files through Save.
    /// </summary>
    public void Upload()
    {
        Save();
    }

    public void DownLoad()
    {
    }
}
