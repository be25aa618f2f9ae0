/*
 * Opens the dark shop: sets the localized title, refreshes player data, rebuilds the lobby's
 * dark-shop grid and reports the panel to KZPause. Closing destroys all UI effects.
 */
using UnityEngine;
using System;

[Serializable]
public class KZLobby_DarkShop : KZLobby_Base
{
    public UILabel titleLabel;
    
    public override void Init()
    {
        Close();
    }

    public override void Start()
    {
        titleLabel.text = ZGLocalize.Text("ID_DARKSHOP");
        GetPlayerData();
        KZLobby_Base.kzlobby.darkShopGrid.GetComponent<KZDarkShopGrid>().InitItem();
        KZPause._instance.CallBackProcess(LOBBY_TYPE.DARKSHOP);
    }
    
    public override void End()
    {   
        KZUIEffect.instance.AllEffectDestroy();
    }
}
