/*
 * Returns the first assigned sprite whose name matches exactly; null entries are skipped, and no
 * match gives null.
 */
using UnityEngine;

public class ZGSpriteLoad : MonoBehaviour
{
	public Sprite[] _spriteList = null;

	public Sprite GetSprite( string spriteName )
	{
		return System.Array.Find(_spriteList, x => x != null && x.name == spriteName);
	}
}
