/*
 * Power-down text: it is shown at y 0.16, tweens to the local origin over 0.5 seconds, and the
 * tween then calls END by name to hide it.
 */
using UnityEngine;
using System.Collections;

public class ZGBuffFontEffect_PowerDown : ZGBuffFontEffect 
{
    protected override IEnumerator Coroutine ()
	{
		_fontpSpriteTRS.localPosition = new Vector3(0.0f, 0.16f);
		_fontpSprite.gameObject.SetActive(true);
		yield return null;
		TweenPosition tweenPos = TweenPosition.Begin(_fontpSprite.gameObject, 0.5f, Vector3.zero);
		tweenPos.eventReceiver = gameObject;
		tweenPos.callWhenFinished = "END";
	}

	void END()
	{
		_fontpSprite.gameObject.SetActive(false);
	}
}
