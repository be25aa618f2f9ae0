using UnityEngine;

// 사운드 표(Sound)의 코드로 소리를 찾는다. 배경음/효과음 스위치는 ZGOPTION 이 켜고 끈다.
public static class ZGSoundMgr
{
	static bool _init = false;
	static bool _bgmOn = true;
	static bool _effectOn = true;

	public static ZGExcelData_Sound LastEffect { get; private set; }
	public static ZGExcelData_Sound BGM { get; private set; }
	public static bool IsBGMPlaying { get { Init(); return BGM != null && _bgmOn; } }
	public static bool IsEffectOn { get { Init(); return _effectOn; } }

	static void Init()
	{
		if ( _init ) return;
		_init = true;
		_bgmOn = ZGOPTION.BGMSOUND;
		_effectOn = ZGOPTION.EFFECTSOUND;
	}

	static ZGExcelData_Sound Find( string name )
	{
		return ZGDataContainer.GetExcelData("Sound", name) as ZGExcelData_Sound;
	}

	public static void PlaySound( string name )
	{
		Init();
		if ( _effectOn )
			LastEffect = Find(name);
	}

	public static void StopSound( string name )
	{
		if ( LastEffect != null && LastEffect.CODE == name )
			LastEffect = null;
	}

	public static void ChangeBGMSound( string name )
	{
		BGM = Find(name);
	}

	// 맵 구간별 배경음: bgm_1, bgm_2 ...
	public static void ChangeBGMSound( int index )
	{
		ChangeBGMSound("bgm_" + index);
	}

	public static void ChangeStopBGMSound()
	{
		BGM = null;
	}

	public static void StopBgmSound()
	{
		Init();
		_bgmOn = false;
	}

	public static void ResumeBgmSound()
	{
		Init();
		_bgmOn = true;
	}

	public static void StopEffectSound()
	{
		Init();
		_effectOn = false;
		LastEffect = null;
	}

	public static void ResumeEffectSound()
	{
		Init();
		_effectOn = true;
	}
}
