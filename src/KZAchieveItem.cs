/*
 * Holds the NGUI label and sprite references for one achievement row and, when the row's reward
 * button is clicked, hands the row's own transform to the KZLobby component on the "UI Root"
 * object.
 */
using UnityEngine;

[System.Serializable]
public class AchieveUISet
{
    public UILabel Code;
    public UILabel Desc;
    public UILabel Count;
    public UILabel RewordLabel;
    public UILabel Reword;
    public UISprite RewordButton;
    public UISprite RewordType;

    public UISprite[] Achieve = new UISprite[3];
}

public class KZAchieveItem : MonoBehaviour {

    private KZLobby _kzlobby;

    void Awake()
    {
        if (_kzlobby == null)
        {
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }
    }

    void Start()
    {
    }

    public void Clk_RewordButton()
    {
        if (_kzlobby != null)
        {
            _kzlobby.Achieve_Receive(this.transform);                
        }
    }

    /// <summary>
    /// 첫번째 인자값을 가진 트랜스폼중 두번째 인자로 준 이름과 일치하는 하위 게임오브젝트의 트랜스폼을 리턴
    /// </summary>
    private Transform GetChildObj(Transform source, string strName)
    {
        // GetComponentsInChildren includes source itself and skips inactive objects, so the first
        // match in that order wins, source included; the result is null when nothing matches.
        Transform[] pTransforms = source.GetComponentsInChildren<Transform>();

        Transform pObject = null;

        foreach (Transform pValue in pTransforms)
        {
            if (pValue.name == strName)
            {
                pObject = pValue;
                break;
            }
        }

        return pObject;
    }
}
