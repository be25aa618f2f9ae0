/*
 * Shared base for lobby panels: Open shows the root and calls the Start hook, Close hides it and
 * calls End, and Init just closes the panel. GetPlayerData caches the stat block, the equipped
 * items and their item table rows from the selected character, while the potion is read on each
 * access.
 */
using UnityEngine;
using System;

// 로비 패널의 공통 부분: root 를 켜고 끄며, 플레이어 데이터를 캐시한다.
[Serializable]
public class KZLobby_Base
{
    public GameObject root;

    public static KZLobby kzlobby { get { return KZLobby.instance; } }

    protected KZPlayerData _playerData;
    // 선택된 캐릭터는 항상 KZPlayerData 에서 읽는다 (GetPlayerData 전에도 쓸 수 있게).
    protected KZSvCharacter _character { get { return KZPlayerData.GetInstance().PlayerCharacter; } }
    protected KZSvStat _stat;
    protected KZSvItem _weapon;
    protected KZSvItem _helmet;
    protected KZSvItem _armor;
    protected KZSvItem _artifact1;
    protected KZSvItem _artifact2;
    protected KZSvItem _potion { get { return _character.GetItem(enumKZItemType.POTION); } }
    protected ZGExcelData_Item _weaponDBDBData;
    protected ZGExcelData_Item _helmetDBDBData;
    protected ZGExcelData_Item _armorDBDBData;
    protected ZGExcelData_Item _artifact1DBDBData;
    protected ZGExcelData_Item _artifact2DBDBData;

    public virtual void Init()
    {
        Close();
    }

    public virtual void Start()
    {
    }

    public virtual void End()
    {
    }

    public void Open()
    {
        root.SetActive(true);
        Start();
    }

    public void Close()
    {
        root.SetActive(false);
        End();
    }

    public void GetPlayerData()
    {
        _playerData = KZPlayerData.GetInstance();
        KZSvCharacter character = _character;

        // GetItem fills an empty weapon, helmet or armor slot with the first item of its list, so
        // this call can change the character's equipment.
        _stat = character.GetStat();
        _weapon = character.GetItem(enumKZItemType.WEAPON);
        _helmet = character.GetItem(enumKZItemType.HELMET);
        _armor = character.GetItem(enumKZItemType.ARMOR);
        _artifact1 = character.GetItem(enumKZItemType.ARTIFACT1);
        _artifact2 = character.GetItem(enumKZItemType.ARTIFACT2);

        // These copies are taken once; after re-equipping, GetPlayerData must run again for them
        // to match.
        _weaponDBDBData = _weapon.DBData;
        _helmetDBDBData = _helmet.DBData;
        _armorDBDBData = _armor.DBData;
        _artifact1DBDBData = _artifact1.DBData;
        _artifact2DBDBData = _artifact2.DBData;
    }
}
