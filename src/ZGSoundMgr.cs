using UnityEngine;

// 사운드 표(Sound)의 코드로 소리를 찾는다. 배경음/효과음 스위치는 ZGOPTION 이 켜고 끈다.
// 소리를 내는 장치가 없는 빌드라 배경음 요청은 받기만 하고 아무것도 남기지 않는다.
public static class ZGSoundMgr
{
	static bool _init = false;
	static bool _effectOn = true;

	public static ZGExcelData_Sound LastEffect { get; private set; }

	static void Init()
	{
		if ( _init ) return;
		_init = true;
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
	}

	// 맵 구간별 배경음: bgm_1, bgm_2 ...
	public static void ChangeBGMSound( int index )
	{
		ChangeBGMSound("bgm_" + index);
	}

	public static void ChangeStopBGMSound()
	{
	}

	public static void StopBgmSound()
	{
	}

	public static void ResumeBgmSound()
	{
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
