/*
 * Click handler on a dark shop row that asks for confirmation, then passes the row's transform to
 * KZLobby.BuyDarkShopItem.
 */
using UnityEngine;

public class KZDarkShopItem : MonoBehaviour {
    
    KZLobby _kzlobby;

	// Use this for initialization
	void Awake () {        
        if(_kzlobby == null)
        {
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }
	}

	// Use this for initialization
	void Start () {
    }

    //////버튼 관련
    ///구매버튼
    public void Clk_BuyButton()
    {
        // Callback is one static slot, so it must be set before the popup shows.
        KZConfirm.Callback = BuyOK;
        KZConfirm._instance.Show_Confirm_PopUp(enumKZPOPUPTYPE.ASK_BUY);   
        
        ZGSoundMgr.PlaySound("Button_click");        
    }

    void BuyOK()
    {
        if(_kzlobby != null)
        {
            _kzlobby.BuyDarkShopItem(this.transform);
        }
    }
}
