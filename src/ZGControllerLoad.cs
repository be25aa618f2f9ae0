/*
 * Finds an animator controller by name, skipping null entries; returns null on no match.
 */
using UnityEngine;

public class ZGControllerLoad : MonoBehaviour
{
	public RuntimeAnimatorController[] _controllerList = null;

	public RuntimeAnimatorController Find( string fileName )
	{
		return System.Array.Find(_controllerList, x => x != null && x.name == fileName);
	}
}
