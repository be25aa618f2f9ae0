using UnityEngine;

// 메인 메뉴: 화면을 누르면 로비로 간다.
public class KZMainMenu : MonoBehaviour
{
    public void Clk_Start()
    {
        KZLoading.LoadLevel("Lobby");
    }
}
