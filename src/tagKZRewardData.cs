/*
 * Holds the reward for one map and stage. GetValueToStar clamps the star to the range 1 to the
 * array length and indexes from 0, so star 0 reads _value[0] and star 9 reads the last entry.
 */
using UnityEngine;

public class tagKZRewardData
{
	public int _map;
	public int _stage;
	public enumKZSellType _type = enumKZSellType.NONE;
	public float _rate;
	public int[] _value = new int[5];	// 별 1~3, HARD(4), HELL(5)

	public int GetValueToStar(int star)
	{
		return _value[Mathf.Clamp(star, 1, _value.Length) - 1];
	}
}
