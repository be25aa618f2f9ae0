using UnityEngine;
using System;

// 로비 튜토리얼. 단계 콜백은 KZPopup.OnOpenTutorial 이 닫힐 때 불린다.
public class KZTutorialLobby : MonoBehaviour
{
    public static bool isTutorial = false;
    public static KZTutorialLobby _instance = null;

    public int lobbyStep = 0;
    public bool isEnchant = false;

    void Awake()
    {
        _instance = this;
    }

    public void LobbyStart() { throw new NotImplementedException(); }
    public void LobbyGo() { throw new NotImplementedException(); }
    public void SelectedCharacter() { throw new NotImplementedException(); }
    public void UpgradeMenu() { throw new NotImplementedException(); }
    public void StageSelect() { throw new NotImplementedException(); }
    public void GameStart() { throw new NotImplementedException(); }
    public void Inventory() { throw new NotImplementedException(); }
    public void ItemUpgrade() { throw new NotImplementedException(); }
    public void ItemUpgradeComplete() { throw new NotImplementedException(); }
}
