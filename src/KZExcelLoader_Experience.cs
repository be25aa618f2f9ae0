using UnityEngine;
using System.Collections.Generic;

public class KZExcelLoader_Experience : ZKCSVReader
{
	public List<int> _expList = new List<int>();	// [레벨-1] = 다음 레벨까지 필요한 EXP

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_expList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			int level = Int(var, "Level");
			if ( level < 1 ) continue;
			while ( _expList.Count < level ) _expList.Add(0);
			_expList[level - 1] = Int(var, "Exp");
		}
	}

	public int GetMaxExp( int level )
	{
		if ( _expList.Count == 0 ) return 0;
		return _expList[ Mathf.Clamp(level, 1, _expList.Count) - 1 ];
	}
}
