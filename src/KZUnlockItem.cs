// 별 획득으로 새로 해금된 아이템 (KZItemUnlock 목록의 항목)
[System.Serializable]
public class KZUnlockItem
{
    public string code;
}
