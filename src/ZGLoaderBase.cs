/*
 * Loads every Transform asset under the Resources "Prefab" folder into a name-keyed table that
 * GetPrefab serves. GetPrefab logs an error and returns null for a missing name.
 */
using UnityEngine;
using System.Collections.Generic;


public abstract class ZGLoaderBase  {
	public abstract void Init();
}

public class ZGPrefabLoader : ZGLoaderBase
{		
	Dictionary<string , Transform>	_prefabList = new Dictionary<string, Transform>();

	public override void Init()
	{
		Debug.Log("Load ZGPrefabLoader");

		_prefabList.Clear();
		Object[] objs = Resources.LoadAll("Prefab" , typeof( Transform ));
		
		if ( objs != null )
		{
			foreach( Transform obj in objs)
			{
				// Dictionary.Add throws on a repeated key, so two prefabs with the same name stop
				// Init partway through.
				_prefabList.Add( obj.name , obj );
			}
		}

	}
	
	public Transform GetPrefab( string fileName )
	{				
		Transform t = null;
		bool found = _prefabList.TryGetValue( fileName , out t );
		if ( found == false )
		{
			Debug.LogError( ZGLog.Msg(fileName  ," key is null"));
		}		
		else if ( found  == true && t == null )
		{
			Debug.LogError( ZGLog.Msg(fileName  ," prefab is null"));
		}
			
		return t;				
	}
}
