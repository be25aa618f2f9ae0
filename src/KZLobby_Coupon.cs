/*
 * Shows the coupon text chosen by the player's character type, and opens an external store page
 * when the download button is clicked.
 */
using UnityEngine;
using System;

[Serializable]
public class KZLobby_Coupon : KZLobby_Base
{
    public UILabel couponLabel;
    public string _couponZig = string.Empty;
    public string _couponZag = string.Empty;

    public override void Init()
    {
        Close();
    }

    public override void Start()
    {
        GetPlayerData();
        // Only ZIG and ZAG are handled; any other type leaves the label's previous text in place.
        if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZIG)
        {
            couponLabel.text = _couponZig;
        }
        else if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZAG)
        {
            couponLabel.text = _couponZag;
        }
    }
    
    public override void End()
    {
        
    }

    public void Clk_Download()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.talritro.blockkingdom1");
    }
}
