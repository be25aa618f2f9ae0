/*
 * Grants the attendance reward at most once per calendar day. A PlayerPrefs date string guards it;
 * the first unattended day is marked, up to three rewards from the current rotation's row for that
 * day are given, and the player data is saved. The static instance is set in Awake.
 */
using UnityEngine;

public class KZAttendEvent : MonoBehaviour
{
	public static KZAttendEvent _instance = null;

	void Awake()
	{
		_instance = this;
	}

	// 하루 한 번: 출석하지 않은 첫 날을 출석 처리하고 그 날의 보상을 준다.
	public void CheckAttendEvent()
	{
		string today = System.DateTime.Today.ToString();
		if ( PlayerPrefs.GetString("AttendEventDate") == today ) return;

		KZPlayerData pd = KZPlayerData.GetInstance();
		int day = System.Array.Find(pd._player.AttendList, x => !x.isAttend).Day;
		KZAttendEven1Data reward = System.Array.Find(ZGDataContainer.AttendEvent1Data(pd._player.AttendLotation), x => x.NUMBER == day);
		pd._player.SetAttend1(day);
		Reward(pd, reward.TYPE1, reward.QUAN1);
		Reward(pd, reward.TYPE2, reward.QUAN2);
		Reward(pd, reward.TYPE3, reward.QUAN3);

		// The date is stored only after the rewards are given, just before saving.
		PlayerPrefs.SetString("AttendEventDate", today);
		pd.Save();
	}

	static void Reward( KZPlayerData pd, enumKZSellType type, int quan )
	{
		if ( type == enumKZSellType.NONE ) return;
		pd.TakeIngredient(type, quan);
		KZLobby.instance.CreateRewordPrefab(type, quan);
	}
}
