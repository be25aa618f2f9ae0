using UnityEngine;

// 지금 열려 있는 화면을 기억하고, 앱이 백그라운드로 가면 (로딩 중이 아니면) 저장한다.
public class KZPause : MonoBehaviour
{
    public static KZPause _instance = null;

    LOBBY_TYPE _type = LOBBY_TYPE.LOADING;

    void Awake()
    {
        _instance = this;
    }

    public void CallBackProcess(LOBBY_TYPE type)
    {
        _type = type;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause && _type != LOBBY_TYPE.LOADING) KZPlayerData.GetInstance().Save();
    }
}
