using System;

// 로비 메시지 팝업 KZPopUp (KZLobby.PopUpMessageOpen / PopUpMessageClose). 파일 이름이 KZPopup.cs 와 대소문자만 다르면 빌드가 겹치므로 따로 둔다.
[Serializable]
public class KZPopUp : KZLobby_Base
{
    public UILabel messageLabel;
    public UILabel okLabel;

    public override void Start()
    {
        KZEscapeClass.Push(Close);
    }

    public override void End()
    {
        KZEscapeClass.Pop(Close);
    }
}
