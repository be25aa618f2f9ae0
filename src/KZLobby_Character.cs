using System;

// 캐릭터 선택 패널 (선택은 KZLobby.Clk_SelectOk_ZIG / ZAG)
[Serializable]
public class KZLobby_Character : KZLobby_Base
{
}
