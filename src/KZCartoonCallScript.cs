/*
 * Drives the end of the Cartoon scene. Once CartoonEnd is called, the scene is left on any touch,
 * left click or Space press, or after ten seconds. Next runs KZCartoon's pending callback if one
 * was set, and otherwise picks the scene from the cartoon key.
 */
using UnityEngine;

public class KZCartoonCallScript : MonoBehaviour {

	bool _isEnd;
	float	_autoNextTime = 10.0f;
	void Awake()
	{
		ZGSoundMgr.ChangeStopBGMSound();
	}
	// Use this for initialization
	void Start () {
		_isEnd = false;
		_autoNextTime = 10.0f;
	}

	public void CartoonEnd()
	{
		_isEnd = true;
	}

	public void CartoonSound( string fileName )
	{
		ZGSoundMgr.ChangeBGMSound(fileName);	
	}

	/// <summary>
	/// Checks run in order, so a key holding both "open" and "out" goes to MainMenu. Clearing the
	/// callback afterward returns later cartoons to key routing.
	/// </summary>
	void Next()
	{
		HRResourceManager.Unloaded("Cartoon");
        if (KZCartoon._next == null)
        {
            if (KZCartoon.CartoonKey.ToLower().Contains("open"))
            {
                KZLoading.LoadLevel("MainMenu", null, 1.0f);
                ZGSoundMgr.ChangeBGMSound("bgm_main");
            }
			else if (KZCartoon.CartoonKey.ToLower().Contains("out"))
			{
				KZLoading.LoadLevel("Lobby", null, 1.0f);
			}
            else
            {
                KZLoading.LoadLevel("PlayScene", null, 1.0f);
            }
        }
        else
        {
            KZCartoon._next();
            KZCartoon._next = null;
        }
	}
	void Update () {
		if (_isEnd)
		{
			_autoNextTime -= Time.deltaTime;
			if ( Input.touchCount > 0 ||  (Input.touchCount <= 0 && Input.GetMouseButtonDown(0)) || _autoNextTime <= 0.0f || Input.GetKeyDown(KeyCode.Space))
			{
				Next ();
			}
		}
	}
}
