/*
 * Registers this object's GUIText caption while enabled and releases it on disable.
 */
using UnityEngine;

public class KZCartoonText : MonoBehaviour {
	
	void OnEnable()
	{
		KZCartoonLabelMgr.Add(transform);
	}

	void OnDisable()
	{
		KZCartoonLabelMgr.Remove(transform);
	}
}
