/*
 * Per-screen-mode data: Set keeps button images upright in landscape and turns each one 90 degrees
 * about z otherwise.
 */
using UnityEngine;


[System.Serializable]
public class tagScreenModeData
{
	public ZGSpriteScreenSize _screenSize;
	public UISprite[] _buttonImage;
	
	public void Set(bool isLandScape)
	{
		for(int i = 0; i < _buttonImage.Length; ++i)
			_buttonImage[i].cachedTransform.localRotation = isLandScape? Quaternion.Euler(0,0,0) : Quaternion.Euler(0,0,90);
	}
	
}
