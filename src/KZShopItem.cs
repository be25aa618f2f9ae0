/*
 * Buy button of a shop row with three paths chosen by sell_type_: reward ads play a video and
 * grant the potion on completion, cash offers buy at once, and every other type first asks for
 * confirmation.
 */
using UnityEngine;

public class KZShopItem : MonoBehaviour {

    KZLobby _kzlobby;
    public enumKZSellType sell_type_ = enumKZSellType.NONE;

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
        if (sell_type_ == enumKZSellType.REWARD_ADS)
        {
            // Does nothing while the ad interval for the potion video has not elapsed.
            if (!AdsIntervalManager.Instance.isItPossibleToShowAds(eIntervalType.R_Video_Potion))
            {
                return;
            }

            AdsIntervalManager.Instance.PauseNow();
            OneWayManager.ShowAds("1", (_placement, _state) => {
                // Only the COMPLETED state grants the reward and restarts the interval; other
                // states do nothing.
                if(string.Equals(_state, "COMPLETED"))
                {
                    Debug.Log("DKAds: Oneway Ok");
                    if (_kzlobby != null)
                    {
                        _kzlobby.OnFinishedRewardAdsPortion();
                        AdsIntervalManager.Instance.RefreshAdsInterval(eIntervalType.R_Video_Potion);
                        DukeManager.Instance.WatchRewardPotionVideo();
                    }
                }
            });
            return;
        }

        if (sell_type_ == enumKZSellType.CASH)
        {
            _kzlobby.BuyShopItem(this.transform);

            ZGSoundMgr.PlaySound("Button_click");
            return;
        }


        // Callback is a static slot shared by every row, so it is set just before the popup opens.
        KZConfirm.Callback = BuyOK;
        KZConfirm._instance.Show_Confirm_PopUp(enumKZPOPUPTYPE.ASK_BUY);   
        
        ZGSoundMgr.PlaySound("Button_click");        
    }

    void BuyOK()
    {
        if(_kzlobby != null)
        {
            _kzlobby.BuyShopItem(this.transform);
        }
    }    
}
