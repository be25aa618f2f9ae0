/*
 * Tracks which story cartoons have been watched and launches the Cartoon scene. Progress lives in
 * PlayerPrefs as "OK" under keys built from the cartoon key and, except for the opening, a
 * character suffix. CartoonPlay and OpeningCartoon set the static key that the Cartoon scene
 * reads, and CartoonComplete later marks that same key as watched.
 */
using UnityEngine;

public static class KZCartoon
{
	/// <summary>
	/// Optional callback that the Cartoon scene runs instead of its default scene routing; only the
	/// key-and-callback CartoonPlay sets it.
	/// </summary>
	public static System.Action _next = null;
	private static string _cartoonKey = string.Empty;

	public static string CartoonKey { get {return _cartoonKey; } }

	/// <summary>
	/// Appends ZIG for character type 0 and ZAG for any other type, so each character keeps its own
	/// watched flag; key "A" for type 1 becomes CARTOON_KEY_A_ZAG.
	/// </summary>
	private static string MakeKey(string key)
	{
		string characterString = (KZPlayerData.GetInstance().PlayerCharacterType == 0) ? "ZIG" : "ZAG";
		return string.Format("CARTOON_KEY_{0}_{1}", key, characterString);
	}

	/// <summary>
	/// True only for a non-empty key whose stored value is "NO" or absent, meaning CartoonComplete
	/// has not marked it yet.
	/// </summary>
	private static bool IsCartoon(string key, int map,int stage)
	{
		bool isCartoon = false;
		if ( !string.IsNullOrEmpty(key) )
		{
			string saveKey = MakeKey(key);
			isCartoon = PlayerPrefs.GetString(saveKey, "NO").Equals("NO");
		}

		return isCartoon;
	}

	/// <summary>
	/// True only when this character's cartoon for the stage is unwatched and its key, compared in
	/// lower case, contains "in".
	/// </summary>
	public static bool IsCartoon_In(int map, int stage)
	{
		tagKZStageData stageData = ZGDataContainer.GetStageData(map , stage );
		string key = (KZPlayerData.GetInstance().PlayerCharacterType == 0) ? stageData._cartoon1 : stageData._cartoon2;

		if ( IsCartoon(key, map, stage) )
			return key.ToLower().Contains("in");
		return false;
	}

	public static bool IsCartoon_Out(int map, int stage)
	{
		tagKZStageData stageData = ZGDataContainer.GetStageData(map , stage );
		string key = (KZPlayerData.GetInstance().PlayerCharacterType == 0) ? stageData._cartoon1 : stageData._cartoon2;
		if ( IsCartoon(key, map, stage) )
			return key.ToLower().Contains("out");
		return false;
	}

	public static void CartoonPlay(int map , int stage )
	{			
		tagKZStageData stageData = ZGDataContainer.GetStageData(map , stage );
		if ( stageData != null )
		{
			_cartoonKey = (KZPlayerData.GetInstance().PlayerCharacterType == 0) ? 
				stageData._cartoon1 : stageData._cartoon2;				

			KZLoading.LoadLevel("Cartoon" , null , 1.0f );		
		}
	}


	public static void CartoonPlay(string key, System.Action next)
	{
		_cartoonKey = key;
		_next = next;
		KZLoading.LoadLevel("Cartoon" , null , 1.0f );		
	}

	public static void OpeningCartoon()
	{
		_cartoonKey = "ANI_Openning"; 
		KZLoading.LoadLevel("Cartoon" , null , 1.0f );
		string saveKey = string.Format("CARTOON_KEY_{0}", "ANI_Openning");
		PlayerPrefs.SetString(saveKey, "OK");
	}

	// 보상 받기 및 다시 시청하기 선택 후 
	public static void CartoonComplete()
	{
		string saveKey = MakeKey(_cartoonKey);
		PlayerPrefs.SetString(saveKey, "OK");
	}

	public static bool IsOpeningCartoon
	{
		get
		{
			string saveKey = string.Format("CARTOON_KEY_{0}", "ANI_Openning");
			return PlayerPrefs.GetString(saveKey, "NO").Equals("NO");
		}
	}

	/// <summary>
	/// 캐릭터 스킨 여부 파악을 위한 카툰체크 여부.
	/// </summary>
	/// <returns><c>true</c>, 해당 컷 시청 완료<c>false</c>.</returns>
	/// <param name="cartoonKey">Cartoon key.</param>
	public static bool IsCheckedCartoon(string cartoonKey)
	{
		string saveKey1 = string.Format("CARTOON_KEY_{0}_{1}", cartoonKey, "ZIG");

		string saveKey2 = string.Format("CARTOON_KEY_{0}_{1}", cartoonKey, "ZAG");

		return PlayerPrefs.GetString(saveKey1).Equals("OK") ||
			PlayerPrefs.GetString(saveKey2).Equals("OK");
	}
}
