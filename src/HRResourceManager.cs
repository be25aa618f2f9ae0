using UnityEngine;

// 번들 이름은 Resources 아래 폴더: Resources/<번들>/<경로> 의 프리팹. Resources 가 읽은 것을 보관하므로 내려놓을 것이 없다.
public static class HRResourceManager
{
	public static GameObject GetResource( string bundleName, string assetPath )
	{
		return Resources.Load(bundleName + "/" + assetPath) as GameObject;
	}

	public static void Unloaded( string bundleName )
	{
	}
}
