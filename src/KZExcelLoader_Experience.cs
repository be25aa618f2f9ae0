using UnityEngine;
using System.Collections.Generic;

public class KZExcelLoader_Experience : ZKCSVReader
{
	public List<int> _expList = new List<int>();	// 한 줄이 한 레벨 (1부터): 다음 레벨까지 필요한 EXP

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_expList.Clear();
		foreach(Dictionary<string,object> var in data)
			_expList.Add( Int(var, "Exp") );
	}

	public int GetMaxExp( int level )
	{
		return _expList[ Mathf.Min(level, _expList.Count) - 1 ];
	}
}
