/*
 * Shows a cut-in of the current character, zig or zag, while game time is frozen. It slides to the
 * mirrored x position with a bounce, then turns gray and fades out, then restores time and opens
 * the defeat popup. End, which sets the time scale back, is reached only through tween callbacks,
 * so these tweens must run on unscaled time.
 */
using UnityEngine;

public class KZLastMapFailCutIn : MonoBehaviour
{
    public Texture _zigTexture = null;
    public Texture _zagTexture = null;
    public UITexture _tex = null;
    public Transform _widgetTRS = null;

    public void OnOpen()
    {
        _tex.mainTexture = KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG ? _zigTexture : _zagTexture;
        _tex.gameObject.SetActive(true);

        Vector3 pos = _widgetTRS.localPosition;
        // Mirrors the widget's x, so a widget at -400 targets 400.
        pos.x = -pos.x;

        TweenPosition tweenPos = TweenPosition.Begin(_tex.gameObject, 1f, pos);
        tweenPos.ResetToBeginning();
        tweenPos.method = UITweener.Method.BounceIn;
        tweenPos.eventReceiver = this.gameObject;
        tweenPos.callWhenFinished = "AlphaGo";

        Time.timeScale = 0;
    }

    void AlphaGo()
    {
        float delayTime = 0.5f;
        TweenColor tween_c = TweenColor.Begin(_tex.gameObject, delayTime, Color.gray);
        tween_c.delay = 2f;

        TweenAlpha tween_a = TweenAlpha.Begin(_tex.gameObject, 0.5f, 0f, 0f);
        // The fade starts at 2 + 0.5 + 1 = 3.5 s, which leaves the gray image up for 1 s after the
        // color tween ends.
        tween_a.delay = tween_c.delay + delayTime + 1f;

        tween_a.eventReceiver = this.gameObject;
        tween_a.callWhenFinished = "End";
    }

    void End()
    {
        Time.timeScale = 1;
        _tex.gameObject.SetActive(false);
        // Passes false, so the popup opens as a defeat.
        ZGUIManager.OnOpeEndPopup(false);
    }

}
