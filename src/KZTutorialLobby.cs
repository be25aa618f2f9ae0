using UnityEngine;

// 로비 튜토리얼: 캐릭터 선택 → 플레이 튜토리얼 → 강화 메뉴, 무기 교체, 강화, 스테이지 선택. 단계 콜백은 KZPopup.OnOpenTutorial 이 닫힐 때 불린다.
public class KZTutorialLobby : MonoBehaviour
{
    public static bool isTutorial = false;
    public static KZTutorialLobby _instance = null;

    public int lobbyStep = 0;
    public bool isEnchant = false;
    // 다음에 누를 버튼을 가리키는 표시, 단계 순서대로: 강화 메뉴, 무기 교체, 인벤 닫기, 강화, 로비, 시작, 스테이지 1, 출발
    public GameObject[] _guide;

    void Awake()
    {
        _instance = this;
        // 튜토리얼이 시작한 첫 스테이지까지는 결과 광고가 없다
        KZTutorial.TutorialPlay = isTutorial = PlayerPrefs.GetString("TUTORIAL_LOBBY", "N").Equals("N");
    }

    void Guide(int step)
    {
        for (int i = 0; i < _guide.Length; i++)
        {
            _guide[i].SetActive(i == step);
        }
    }

    // 플레이 튜토리얼을 아직 안 했으면 그 스테이지로
    bool PlayTutorial()
    {
        if (PlayerPrefs.GetString("TUTORIAL_PLAY", "N").Equals("Y")) return false;

        KZLoading.LoadLevel("PlayScene");
        return true;
    }

    public void SelectedCharacter()
    {
        KZPlayerData.GetInstance().Save();

        if (PlayTutorial() == false)
        {
            KZLobby.instance.Clk_Lobby();
        }
    }

    public void LobbyStart()
    {
        if (PlayTutorial() == false)
        {
            Guide(0);
        }
    }

    public void UpgradeMenu() { Guide(1); }
    public void Inventory() { Guide(2); }
    public void ItemUpgrade() { Guide(3); }
    public void ItemUpgradeComplete() { Guide(4); }
    public void LobbyGo() { Guide(5); }
    public void StageSelect() { Guide(6); }

    // 마지막 단계: 이제 레벨을 고르고 출발한다. 튜토리얼은 다시 나오지 않는다
    public void GameStart()
    {
        Guide(7);

        isTutorial = false;
        isEnchant = false;
        PlayerPrefs.SetString("TUTORIAL_LOBBY", "Y");
        KZPlayerData.GetInstance().Save();
    }
}
