using UnityEngine;
using System.Collections.Generic;

// 번들 이름별로 Resources/<번들>/<경로> 에서 읽은 프리팹을 보관한다.
public static class HRResourceManager
{
	static Dictionary<string, Dictionary<string, GameObject>> _bundles = new Dictionary<string, Dictionary<string, GameObject>>();

	public static GameObject GetResource( string bundleName, string assetPath )
	{
		Dictionary<string, GameObject> bundle;
		if ( !_bundles.TryGetValue(bundleName, out bundle) )
			_bundles[bundleName] = bundle = new Dictionary<string, GameObject>();

		GameObject go;
		if ( !bundle.TryGetValue(assetPath, out go) )
			bundle[assetPath] = go = Resources.Load(bundleName + "/" + assetPath) as GameObject;
		return go;
	}

	public static void Unloaded( string bundleName )
	{
		_bundles.Remove(bundleName);
	}
}
