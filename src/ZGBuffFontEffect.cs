/*
 * Text sprite that rises while fading in when played, holds for a second, then hides and runs an
 * optional callback. One frame after starting it registers itself on ZGPlayer.player by object
 * name. Subclasses replace the animation by overriding Coroutine, which Play starts by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGBuffFontEffect : MonoBehaviour 
{
    public SpriteRenderer _fontpSprite;
    public float _moveSpd = 0.8f;
    protected Transform _fontpSpriteTRS;
    void Awake()
    {
        _fontpSpriteTRS = _fontpSprite.transform;
        _fontpSprite.gameObject.SetActive(false);
    }

    System.Action _call;

	// Use this for initialization
	System.Collections.IEnumerator Start () {
		yield return null;
        // Names are checked in order with LevelUp first; fever text fills _feverEffect slots 0 to
        // 5 as H, A, E1, R, Y, E2, and other names register nowhere.
        if(gameObject.name.Contains("LevelUp"))
        {
            ZGPlayer.player._buffFontEffect = this;
        }else if(gameObject.name.Contains("Fever H"))
        {
            ZGPlayer.player._feverEffect[0] = this;
        }else if(gameObject.name.Contains("Fever A"))
        {
            ZGPlayer.player._feverEffect[1] = this;
        }else if(gameObject.name.Contains("Fever E1"))
        {
            ZGPlayer.player._feverEffect[2] = this;
        }
        else if (gameObject.name.Contains("Fever R"))
        {
            ZGPlayer.player._feverEffect[3] = this;
        }
        else if (gameObject.name.Contains("Fever Y"))
        {
            ZGPlayer.player._feverEffect[4] = this;
        }
        else if (gameObject.name.Contains("Fever E2"))
        {
            ZGPlayer.player._feverEffect[5] = this;
        }
	}
	
	public void Play()
	{
		_fontpSprite.gameObject.SetActive(true);
		// Clearing _call keeps a callback from an earlier Play from running.
		_call = null;
		// Stopping by name only affects coroutines started by name, so both calls use the string
		// form to restart the animation.
		StopCoroutine("Coroutine");
		StartCoroutine("Coroutine");
	}

    public void Play(System.Action call)
    {
        _fontpSprite.gameObject.SetActive(true);
        _call = call;
        StopCoroutine("Coroutine");
        StartCoroutine("Coroutine");
    }

	protected virtual IEnumerator Coroutine()
	{
        float moveSpd = _moveSpd; 
        float height = 0.39f;
		_fontpSpriteTRS.localPosition = new Vector3(0.0f, 0.16f);
		_fontpSprite.color = KZUTIL.NonAlpha;
		yield return null;
		float val = 0.0f;
		// Alpha follows height: val is local y over 0.39, so y 0.195 gives 0.5, and the loop ends
		// at y 0.39; at the default speed 0.8, rising from 0.16 takes about 0.29 seconds.
		while(val < 1.0f)
		{
			_fontpSpriteTRS.Translate(Vector3.up * Time.deltaTime * moveSpd);
			_fontpSprite.color = new Color(_fontpSprite.color.r, _fontpSprite.color.g,_fontpSprite.color.b,val);
			val = _fontpSpriteTRS.localPosition.y / height;
			yield return new WaitForSeconds(Time.deltaTime);
		}

		yield return new WaitForSeconds(1.0f);
		_fontpSprite.gameObject.SetActive(false);
        if (_call != null)
        {
            _call();
        }
	}
}
