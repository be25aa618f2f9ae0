/*
 * Follows the same open sequence as the other lobby panels, using the shop grid, and adds a potion
 * counter. ShopUIUpdate can be called again on its own to refresh that counter from _potion.
 */
using UnityEngine;
using System;

[Serializable]
public class KZLobby_Shop : KZLobby_Base
{
    public UILabel titleLabel;
    public UILabel potionCnt;
    
    public override void Init()
    {
        Close();
    }

    public override void Start()
    {
        titleLabel.text = ZGLocalize.Text("ID_SHOP");
        GetPlayerData();
        KZLobby_Base.kzlobby.shopGrid.GetComponent<KZShopGrid>().InitItem();
        // Runs after GetPlayerData so the potion count reflects the refreshed player fields.
        ShopUIUpdate();
        KZPause._instance.CallBackProcess(LOBBY_TYPE.SHOP);
    }
    
    public override void End()
    {   
        KZUIEffect.instance.AllEffectDestroy();
    }

    public void ShopUIUpdate()
    {
        potionCnt.text = _potion.Value.ToString();
    }
}
