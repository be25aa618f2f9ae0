using UnityEngine;

// 무료 코인 버튼: 재사용 대기 시간을 세고, 받을 수 있으면 (로비 화면에서) 버튼에 이펙트를 띄운다.
public class KZFreeCoinTime : MonoBehaviour
{
    public static float time = 0f;
    public static KZFreeCoinTime _instance = null;

    public int freeCoin = 200;
    public bool paused = false;     // 이펙트를 띄운 뒤 멈춤 (로비 화면이 열리면 다시 띄운다)
    public UILabel timeLabel;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (time > 0f)
        {
            time = Mathf.Max(0f, time - Time.deltaTime);
        }
        else if (!paused && KZLobby_Lobby.isActive)
        {
            paused = true;
            KZUIEffect.instance.FreeCoinTime(transform, true);
        }

        timeLabel.text = time > 0f ? string.Format("{0:00}:{1:00}", (int)time / 60, (int)time % 60) : string.Empty;
    }
}
