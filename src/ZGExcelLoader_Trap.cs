/*
 * Turns parsed CSV rows into trap records and keeps those with a non-empty Code. Find and
 * GetTrapGroups read the list that SetData clears and refills, so they see only the rows from the
 * last load.
 */
using System.Collections.Generic;

public class ZGExcelLoader_Trap : ZKCSVReader
{
	public List< ZGExcelData_Trap > _DataList = new List< ZGExcelData_Trap >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			ZGExcelData_Trap info = new ZGExcelData_Trap();
			info.CODE		= Str(var, "Code");
			info.STAGE		= Int(var, "Stage");
			info.STIME		= Flt(var, "STime");
			info.ETIME		= Flt(var, "ETime");

			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}

	public ZGExcelData_Trap Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// Code is compared case-sensitively. If codes repeat, the first row loaded wins.
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}

		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Trap => ", CODE));
		return null;
	}

	public ZGExcelData_Trap[] GetTrapGroups()
	{
		return _DataList.ToArray();
	}
}
