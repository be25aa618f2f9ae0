/*
 * Spawns and lays out the quest rows. InitQuestItem clears old rows, instantiates the Quest Item
 * prefab for each non-null quest and has KZQuest fill it through MappingUI; a coroutine then
 * resets the scroll view and repositions the grid one frame later.
 */
using UnityEngine;
using System.Collections;

public class KZQuestGrid : MonoBehaviour {

    public UIScrollView scrollView;
    Transform item;

	// Use this for initialization
	void Start () {

    }


    void OnDisable()
    {       
        foreach (Transform child in this.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    public void InitQuestItem(KZSvQuest[] questList)
    {
        // Destroys the old rows; the destroys take effect at frame end, which RePosition waits
        // out.
        OnDisable();
        item = ZGDataContainer.GetPrefab("Quest Item");
        for (int i = 0; i < questList.Length; i++)
        {
            // Null entries are skipped, so the row count can be below the list length.
            if(questList[i] != null)
            {
                Transform spawnObj = KZUTIL.Instantiate<Transform>(item, this.transform);            
            
                KZQuest._instance.questUISetting(MappingUI(spawnObj), questList[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        yield return null;
        scrollView.ResetPosition();
        GetComponent<UIGrid>().Reposition();
    }


    //아이템들 UI매핑
    public QuestUISet MappingUI(Transform obj)
    {
        // Each named child must exist and be active under the row, or GetComponent on the null
        // result fails.
        return new QuestUISet()
        {
            QuestType = GetChildObj(obj, "Quest Type").GetComponent<UILabel>(),
            QuestDesc = GetChildObj(obj, "Quest Desc").GetComponent<UILabel>(),
            Button = GetChildObj(obj, "Button").GetComponent<UISprite>(),
            ButtonLabel = GetChildObj(obj, "Button Label").GetComponent<UILabel>(),
            Reword = GetChildObj(obj, "Reword").GetComponent<UISprite>(),
            Quan = GetChildObj(obj, "Quan").GetComponent<UILabel>(),
            ProgressBar = GetChildObj(obj, "Progress Bar").GetComponent<UISprite>(),
            ProgressLabel = GetChildObj(obj, "Progress Label").GetComponent<UILabel>(),
            Check = GetChildObj(obj, "Check").GetComponent<UISprite>(),
        };
    }

    /// <summary>
    /// Returns the first match in depth-first order over source and its active descendants, source
    /// included, or null if none matches.
    /// </summary>
    Transform GetChildObj(Transform source, string strName)
    {
        Transform[] all = source.GetComponentsInChildren<Transform>();
        Transform resultObj = null;
        foreach (Transform child in all)
        {
            if (child.name == strName)
            {
                resultObj = child;
                break;
            }
        }
        return resultObj;
    }
}

/// <summary>
/// Holds the widgets of one quest row for questUISetting to fill.
/// </summary>
[System.Serializable]
public class QuestUISet
{
    public UILabel QuestType;
    public UILabel QuestDesc;
    public UISprite Button;
    public UILabel ButtonLabel;
    public UISprite Reword;
    public UILabel Quan;
    public UISprite ProgressBar;
    public UILabel ProgressLabel;
    public UISprite Check;
}
