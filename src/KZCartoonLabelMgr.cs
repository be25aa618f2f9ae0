/*
 * Shows cartoon captions as pooled UI labels that follow scene objects. Each KZCartoonText object
 * registers through the static Add, which takes an inactive child label, copies its GUIText's
 * localized text, size and color, and blanks the GUIText. LateUpdate then keeps every label over
 * its target, and Remove returns the label to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class CartoonLabelData
{
	public Transform  _targetTRS;
	public UILabel _label;

	/// <summary>
	/// Maps the target's world position through the main camera to viewport coordinates, then
	/// through the UI camera back to world space, with z fixed at 0.
	/// </summary>
	public void Reposition( Camera uiCamera )
	{
		if ( _targetTRS != null && _label != null && _label.cachedTransform != null )
		{
			Vector3 pos = Camera.main.WorldToViewportPoint(_targetTRS.position);
			Vector3 wPos = uiCamera.ViewportToWorldPoint(pos);
			wPos.z = 0.0f;
			_label.cachedTransform.position = wPos;
		}
	}
}

public class KZCartoonLabelMgr : MonoBehaviour {
	
	static KZCartoonLabelMgr _instance = null;
	public Camera _uiCamera;
	
	UILabel[] _label;
	
	public List<CartoonLabelData> _textList = new List<CartoonLabelData>();

	void Awake()
	{
		_instance = this;
	}
	
	/// <summary>
	/// Add relies on _label being filled here, and clearing _textList drops any entry registered
	/// before this runs.
	/// </summary>
	void Start () {
		_label = GetComponentsInChildren<UILabel>();
		
		for ( int i = 0 ; i < _label.Length ; ++i )
		{
			_label[i].cachedGameObject.SetActive(false);
		}
		
		_textList.Clear();
	}
	
	
	/// <summary>
	/// Hands out the first inactive child label and activates it; logs an error and returns null
	/// when every label is in use.
	/// </summary>
	UILabel Label
	{
		get{
			for ( int i = 0 ;  i <  _label.Length ; ++i )
			{
				if ( _label[i].gameObject.activeSelf == false )
				{
					_label[i].gameObject.SetActive(true);
					return _label[i];
				}
			}
			Debug.LogError("Label Count low");
			return null;
		}
	}
	
	public static void Add( Transform target)
	{
		if ( target != null )
		{
			
			CartoonLabelData	data = new CartoonLabelData();			

			data._label = _instance.Label;
			GUIText orgT = target.GetComponent<GUIText>();
			data._label.text = ZGLocalize.Text(orgT.text);
			data._label.fontSize = orgT.fontSize;
			
			orgT.text = string.Empty;
			data._label.color = orgT.color;
			
			data._targetTRS = target;
			
			_instance._textList.Add( data );
		}
	}
	
	public static void Remove( Transform target)
	{
		if ( target != null )
		{
			for ( int i = 0 ; i < _instance._textList.Count ; ++i )
			{
				if ( _instance._textList[i]._targetTRS == target )
				{
					_instance._textList[i]._targetTRS = null;
					if ( _instance._textList[i]._label != null )
					{
						_instance._textList[i]._label.gameObject.SetActive(false);
						_instance._textList[i]._label = null;
					}
					
					_instance._textList.RemoveAt(i);
				}
			}
		}
	}
	
	void LateUpdate()
	{
		for ( int i = 0 ; i  < _textList.Count ; ++i )
		{
			if ( _textList[i] != null )
				_textList[i].Reposition(_uiCamera);
		}
	}
}
