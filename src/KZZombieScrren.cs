using UnityEngine;

public class KZZombieScrren : MonoBehaviour
{
    public GameObject _screen;

    // 투명(Invisi) 스테이지: 좀비 화면이 길을 가린다
    public void Init()
    {
        _screen.SetActive(ZGBlockManager._stageType == STAGE_TYPE.Invisi);
    }
}
