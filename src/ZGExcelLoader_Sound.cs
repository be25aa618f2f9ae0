/*
 * Sound table from parsed rows, keeping rows with a Code; Find returns the first exact match or
 * logs an error and returns null.
 */
using System.Collections.Generic;

public class ZGExcelLoader_Sound : ZKCSVReader
{
	public List< ZGExcelData_Sound > _DataList = new List< ZGExcelData_Sound >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			ZGExcelData_Sound info = new ZGExcelData_Sound();
			info.CODE		= Str(var, "Code");

			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}

	public ZGExcelData_Sound Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// Stored codes are never null, since empty ones are dropped at load.
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}

		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Sound => ", CODE));
		return null;
	}
}
