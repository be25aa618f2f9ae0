/*
 * Controls the single background map sprite through static calls on the instance registered in
 * Awake, and each call does nothing if none is registered. Stage changes fade the sprite in while
 * opening the clouds. BossIn closes the clouds and fades the sprite out before showing the boss
 * effect, and fever swaps in a black-tinted fever sprite.
 */
using UnityEngine;
using System.Collections;

public class ZGBackGroundMap : MonoBehaviour {
    public Sprite[] _stageSprite;
    public Sprite _feverSprite;
    public SpriteRenderer _mapSprite;

    public GameObject _bossEffect;

    public Vector3 _initPos = new Vector3(0.0f, -0.9f, 10.0f);
    static ZGBackGroundMap _instance = null;

    void Awake()
    {
        // Without linked stage sprites the object destroys itself before registering as _instance.
        if(_stageSprite == null)
        {
            ZGLog.LogError("Stage Map Not LInk");
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    public static void Init(int map)
    {
        if(_instance != null)
        {
            _instance.StopAllCoroutines();
            // ChangeMap's coroutine runs to its first yield here, and the lines below then
            // override it, so the sprite ends as _stageSprite[map] at full alpha, which ends any
            // fade loop on its next step.
            ChangeMap(map);
            _instance._bossEffect.gameObject.SetActive(false);
            _instance._mapSprite.sprite = _instance._stageSprite[map];
            _instance._mapSprite.transform.localPosition = _instance._initPos;
            _instance._mapSprite.color = Color.white;
        }
    }

    public static void FeverInit()
    {
        if(_instance != null)
        {
            _instance.StopAllCoroutines();
            _instance._bossEffect.gameObject.SetActive(false);
            _instance._mapSprite.sprite = _instance._feverSprite;
            _instance._mapSprite.color = Color.black;
            _instance._mapSprite.transform.localPosition = _instance._initPos;
        }
    }

    public static void BossIn()
    {
        if (_instance != null)
        {
            ZGCloudManager._instance.AllClose();
            _instance.StartCoroutine(_instance.BossInCoroutine());
        }
    }

    public static void ChangeMap(int stage)
    {
        // Stages above 10 wrap, so 13 gives 3 and 20 gives 0, while 10 and below pass unchanged.
        stage = stage > 10 ? stage % 10 : stage;
        if (_instance != null)
        {
            _instance.StopAllCoroutines();
            _instance.StartCoroutine(_instance.ChangeMapCoroutine(stage));
        }
    }

    System.Collections.IEnumerator BossInCoroutine()
    {
        // Alpha drops by each step's frame time, so fading out from 1 takes roughly one second.
        while(_mapSprite.color.a > 0.0f)
        {
            _mapSprite.color = new Color(_mapSprite.color.r, _mapSprite.color.g, _mapSprite.color.b, _mapSprite.color.a - Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        _bossEffect.gameObject.SetActive(true);
	}

    System.Collections.IEnumerator ChangeMapCoroutine(int stage)
    {
        _mapSprite.sprite = _stageSprite[stage];
		_bossEffect.gameObject.SetActive(false);
        // Skipped when alpha is already 1, and in that case the clouds are not opened here.
        while (_mapSprite.color.a < 1.0f)
        {
            _mapSprite.color = new Color(_mapSprite.color.r, _mapSprite.color.g, _mapSprite.color.b, _mapSprite.color.a + Time.deltaTime);
            ZGCloudManager._instance.AllOpen();
            yield return new WaitForSeconds(Time.deltaTime);
        }

	    yield return null;
	}
}
