/*
 * Switches one button between three sprite states. Init starts it gray-up, and only a Down state
 * shows the object's name in the label.
 */
using UnityEngine;

public class KZDeathKnightModeButton : MonoBehaviour
{
    public UISprite _button;
    public UILabel _label;

    public void Init()
    {
        GRAY_Up();
    }

    public void GRAY_Up()
    {
        Set("DK_Button_Gray_Up");
    }

    public void Blue_Up()
    {
        Set("DK_Button_Blue_Up");
    }

    public void Blue_Down()
    {
        Set("DK_Button_Blue_Down");
    }

    // 눌린(켜진) 버튼은 그림 위 글자에 이름을 띄운다
    void Set(string spriteName)
    {
        _button.spriteName = spriteName;
        _label.text = spriteName.EndsWith("Down") ? name : string.Empty;
    }
}
