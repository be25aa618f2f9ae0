using UnityEngine;

public class KZDeathKnightModeButton : MonoBehaviour
{
    public UISprite _button;

    public void Init()
    {
        GRAY_Up();
    }

    public void GRAY_Up()
    {
        _button.spriteName = "DK_Button_Gray_Up";
    }

    public void Blue_Up()
    {
        _button.spriteName = "DK_Button_Blue_Up";
    }

    public void Blue_Down()
    {
        _button.spriteName = "DK_Button_Blue_Down";
    }
}
