/*
 * Drives the quest popup for the daily and weekly lists. Open_Quest shows the panel, has
 * KZQuestGrid spawn one row per quest (the grid calls back into questUISetting for each row) and
 * keeps the list. Receive_Reword later finds a row's quest by its type text, marks it received,
 * grants the reward and redraws the row. Clk_Back hides the panel and saves the player data, which
 * is where received rewards are persisted.
 */
using UnityEngine;

public class KZQuest : MonoBehaviour {

	public UILabel Title; //퀘스트 타이틀

	public Transform QuestTrs;
	public Transform QuestGridTrans;

	public UISprite dayMissionBt; //버튼 데이폼션
	public UISprite weekMissionBt;//버튼 위크미션
	public UILabel dayMissionLb;
	public UILabel weekMissionLb;

	KZSvQuest[] _questList; //퀘스트들

	KZPlayerData _playerData;
    KZLobby _kzlobby;

    /// <summary>
    /// Fetched from KZPopup.Instance on each access, so this component must sit on that popup's
    /// GameObject for the grid's callbacks to reach it.
    /// </summary>
    public static KZQuest _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZQuest>();
        }
    }

    void Awake()
    {
        QuestTrs.gameObject.SetActive(false);
    }

    void Start()
    {
        // Receive_Reword and the button handlers need this reference, so they must not run before
        // Start.
        _playerData = KZPlayerData.GetInstance();
    }

    ///퀘스트 오픈
    public void Open_Quest(KZSvQuest[] questList)
    {
        KZPause._instance.CallBackProcess(LOBBY_TYPE.QUEST);
        Title.text = ZGLocalize.Text("ID_MISSION");
        dayMissionLb.text = ZGLocalize.Text("ID_MISSION_D");
        weekMissionLb.text = ZGLocalize.Text("ID_MISSION_W");
        // Found here rather than in Awake, so Receive_Reword and Clk_Back depend on Open_Quest
        // having run once.
        if (_kzlobby == null)
        {
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }
        QuestTrs.gameObject.SetActive(true);
        //그리드
        QuestGridTrans.GetComponent<KZQuestGrid>().InitQuestItem(questList);
        //데이타
        _questList = null;
        _questList = questList;
    }

    ///데이타로 UI세팅 
    public void questUISetting(QuestUISet questUI, KZSvQuest questData)
    {
        string questString = string.Empty;

        //퀘스트타입 && 퀘스트 설명
        questUI.QuestType.text = questData.Type;
        // The localized template may hold {0}, replaced with the target count, and {m}, replaced
        // with the localized name for ID_ plus the monster id.
        questString = ZGLocalize.Text("ID_QST_" + questData.Type);
        questString = questString.Replace("{0}", questData.TargetCount.ToString());
        questString = questString.Replace("{m}",ZGLocalize.Text("ID_" + questData.MonsterId));
        questUI.QuestDesc.text = questString;

        //보상받기 버튼
        //퀘스트 완료
        if (questData.isClear)
        {
            //보상받음
            if (questData.isReceive)
            {
                // Cleared and received shows a gray button with the check; only the
                // cleared-but-unreceived case below gets the yellow button.
                questUI.Button.spriteName = "button_gray";
                questUI.ButtonLabel.text = ZGLocalize.Text("ID_REWORD_COMPLETE");
                questUI.Check.alpha = 1f;
            }
            //보상 안받음
            else
            {
                questUI.Button.spriteName = "button_yellow1";
                questUI.ButtonLabel.text = ZGLocalize.Text("ID_REWORD_RECEIVE");
                questUI.Check.alpha = 0f;
            }
        }
        //퀘스트 미완료
        else
        {
            questUI.Button.spriteName = "button_gray";
            questUI.ButtonLabel.text = ZGLocalize.Text("ID_IN_PROGRESS");
            questUI.Check.alpha = 0f;
        }

        //보상
        questUI.Reword.spriteName = questData.RewordType;
        questUI.Quan.text = questData.RewordCnt.ToString();

        // Clamps the stored count, changing the quest data itself; Count 12 with TargetCount 10
        // becomes 10, filling the bar to 1.0 and showing 10/10.
        if (questData.Count > questData.TargetCount) questData.Count = questData.TargetCount;
        
        questUI.ProgressBar.GetComponent<UISprite>().fillAmount = (float)questData.Count / (float)questData.TargetCount;
        questUI.ProgressLabel.text = questData.Count + "/" + questData.TargetCount;
    }

    //////보상받기
    public void Receive_Reword(Transform trans)
    {
        QuestUISet questUI = QuestGridTrans.GetComponent<KZQuestGrid>().MappingUI(trans);
        // The row's quest type label, set from questData.Type in questUISetting, is the key back
        // into _questList.
        string questType = questUI.QuestType.text;
        enumKZSellType sellType = enumKZSellType.NONE;
        int sellCount = 0;

        for(int i=0 ; i < _questList.Length ; i++)
        {
            // Every entry of that type that is cleared and not yet received is paid, so a second
            // click finds none and grants nothing.
            if(questType == _questList[i].Type && _questList[i].isClear && !_questList[i].isReceive)
            {
                sellType = _playerData.ReturnSellType(_questList[i].RewordType);
                sellCount = _questList[i].RewordCnt;
                // Marked before the row is redrawn so the button turns gray with the check shown.
                _questList[i].isReceive = true;
                questUISetting(questUI, _questList[i]);

                _playerData.TakeIngredient(sellType, sellCount);

                //퀘스트 항목에서 '일일' 퀘스트였다면, 아래 코드 작성
                if (_questList[i].Gubun == "D")
                {
                    // Daily entries (Gubun D) also count toward the daily quest progress.
                    _playerData.PlayerCharacter.SetQuestAdd(QUEST_TYPE.DAILY_QUEST, null);
                }
                
                _kzlobby.CreateRewordPrefab(sellType, sellCount);
            }
        }
    }    

    //////버튼 관련
    ///데이 버튼
    public void Clk_Day_Quest()
    {
        Open_Quest(_playerData.PlayerCharacter._dquestList);
        dayMissionBt.spriteName = "button_yellow1";
        weekMissionBt.spriteName = "button_gray";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    ///위크 버튼
    public void Clk_Week_Quest()
    {
        Open_Quest(_playerData.PlayerCharacter._wquestList);
        dayMissionBt.spriteName = "button_gray";
        weekMissionBt.spriteName = "button_yellow1";
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    ///닫기 버튼
    public void Clk_Back(){

        QuestTrs.gameObject.SetActive(false);
        _kzlobby._lobbyUI.CheckAchievement();
        // Saves after hiding the panel so the received flags set by Receive_Reword persist.
        _playerData.Save();

        ZGSoundMgr.PlaySound("Button_click");            
    }

}
