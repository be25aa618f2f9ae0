/*
 * Sets the object's uniform scale from the saved screen mode: 1.3/0.85, about 1.53, in portrait,
 * otherwise 1, including when nothing is saved.
 */
using UnityEngine;

public class ZGSpriteScreenSize : MonoBehaviour
{
    // 카메라 orthographicSize (세로 1.3 / 가로 0.85) 비율만큼 배경을 키운다
    void Start()
    {
        Change();
    }

    public void Change()
    {
        bool isPortrait = PlayerPrefs.GetInt("ScrreenMode", (int)ScreenOrientation.LandscapeLeft) == (int)ScreenOrientation.Portrait;
        transform.localScale = Vector3.one * (isPortrait ? 1.3f / 0.85f : 1.0f);
    }
}
