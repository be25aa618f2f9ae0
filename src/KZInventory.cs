/*
 * Drives the equipment inventory panel. Each Open_*_Inven call fills the grid with one equipment
 * list from _character and passes the code of the item equipped in that slot. It then records
 * which category is shown and refreshes the four piece counters. UpdatePiece reads that recorded
 * category to pick sprites and counts from _playerData, so the category must be set before it
 * runs. inventoryUIUpdate hands a grid cell's UI to the upgrade panel's formatter in inventory
 * mode.
 */
using UnityEngine;
using System;

[Serializable]
public class KZInventory : KZLobby_Base
{
    public Transform inventoryGridTrans;
    /// <summary>
    /// Cached grid component. Init fills it only while it is still empty and inventoryGridTrans is
    /// assigned; inventoryUIUpdate relies on it.
    /// </summary>
    KZInventoryGrid inventoryGrid;
    public Transform player;
    public UISprite pieceImg0;
    public UILabel pieceCnt0;
    public UISprite pieceImg1;
    public UILabel pieceCnt1;
    public UISprite pieceImg2;
    public UILabel pieceCnt2;
    public UISprite pieceImg3;
    public UILabel pieceCnt3;
    /// <summary>
    /// Created with new rather than taken from the scene, and used here only for its
    /// ItemUI_InfoSetting formatter.
    /// </summary>
    KZLobby_Upgrade _upgradeUI = new KZLobby_Upgrade();
    /// <summary>
    /// Category last opened. It stays NONE until an Open_* method runs, and UpdatePiece has no case
    /// for NONE, so the counters are left untouched.
    /// </summary>
    enumKZItemType itemType = enumKZItemType.NONE;
    
    
    public override void Init()
    {
        // Hides the panel first, then caches the grid component once.
        Close();
        if(inventoryGrid == null && inventoryGridTrans != null) inventoryGrid = inventoryGridTrans.GetComponent<KZInventoryGrid>();
    }

    public override void Start()
    {
        // Player data must be refreshed before any Open_* method reads _character or UpdatePiece
        // reads _playerData. The preview character stays hidden while the inventory is open.
        GetPlayerData();
        player.gameObject.SetActive(false);
        KZPause._instance.CallBackProcess(LOBBY_TYPE.INVENTORY);
    }
    
    public override void End()
    {        
        KZUIEffect.instance.AllEffectDestroy();
    }

    public void UpdatePiece()
    {
        // In every category slot 0 shows the same ZERO sprite and the _playerData.Zero count.
        // Slots 1 to 3 take that category's own three codes and counts.
        switch (itemType)
        {
            case enumKZItemType.WEAPON:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "WE01";
                pieceImg2.spriteName = "WE02";
                pieceImg3.spriteName = "WE03";
                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.We01.ToString();
                pieceCnt2.text = _playerData.We02.ToString();
                pieceCnt3.text = _playerData.We03.ToString();
                break;
            case enumKZItemType.HELMET:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "HE01";
                pieceImg2.spriteName = "HE02";
                pieceImg3.spriteName = "HE03";
                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.He01.ToString();
                pieceCnt2.text = _playerData.He02.ToString();
                pieceCnt3.text = _playerData.He03.ToString();
                break;
            case enumKZItemType.ARMOR:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "AR01";
                pieceImg2.spriteName = "AR02";
                pieceImg3.spriteName = "AR03";
                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.Ar01.ToString();
                pieceCnt2.text = _playerData.Ar02.ToString();
                pieceCnt3.text = _playerData.Ar03.ToString();
                break;
            case enumKZItemType.ARTIFACT:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "AT01";
                pieceImg2.spriteName = "AT02";
                pieceImg3.spriteName = "AT03";
                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.At01.ToString();
                pieceCnt2.text = _playerData.At02.ToString();
                pieceCnt3.text = _playerData.At03.ToString();
                break;
        }
    }
    
    public void inventoryUIUpdate(Transform obj, KZSvItem _item, bool isPurchased = false)
    {
        // MappingUI turns the grid cell transform into its ItemUISet. Passing true selects
        // inventory mode, so the card shows buy price, star lock and the equip button instead of
        // enchant or evolution controls.
        _upgradeUI.ItemUI_InfoSetting(inventoryGrid.MappingUI(obj), _item, _item.DBData, true, isPurchased);
    }

    //새로 init 할 때
    public void Open_Weapon_Inven()
    {
        // itemType is set after the grid is filled but before UpdatePiece. Otherwise the counters
        // would still show the previous category.
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(_character, _character.WeaponList, _character.GetItem(enumKZItemType.WEAPON).Code);
        itemType = enumKZItemType.WEAPON;
        UpdatePiece();
    }

    public void Open_Helmet_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(_character, _character.HelmetList, _character.GetItem(enumKZItemType.HELMET).Code);
        itemType = enumKZItemType.HELMET;
        UpdatePiece();
    }

    public void Open_Armor_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(_character, _character.ArmortList, _character.GetItem(enumKZItemType.ARMOR).Code);
        itemType = enumKZItemType.ARMOR;
        UpdatePiece();
    }
    
    
    public void Open_Artifact1_Inven()
    {
        // Both artifact slots list the same ArtifactList and differ only in the equipped code
        // passed in. Both set itemType to ARTIFACT, so they share one set of counters.
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(_character, _character.ArtifactList, _character.GetItem(enumKZItemType.ARTIFACT1).Code);
        itemType = enumKZItemType.ARTIFACT;
        UpdatePiece();
    }

    public void Open_Artifact2_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(_character, _character.ArtifactList, _character.GetItem(enumKZItemType.ARTIFACT2).Code);
        itemType = enumKZItemType.ARTIFACT;
        UpdatePiece();
    }
}
