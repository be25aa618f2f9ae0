/*
 * Builds the tutorial text table from parsed rows, dropping rows without an ID; GetData returns
 * the first entry with that ID, or logs an error and returns null.
 */
using System.Collections.Generic;

public class KZExcelLoader_Tutorial : ZKCSVReader
{
	public List< KZTutorialData > _DataList = new List< KZTutorialData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		// Clearing first makes a second load replace the table instead of appending to it.
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			KZTutorialData info = new KZTutorialData();
			info.ID		= Str(var, "ID");
			info.TEXT	= Str(var, "Text");

			if ( !string.IsNullOrEmpty(info.ID) )
				_DataList.Add( info );
		}
	}

	public KZTutorialData GetData( string id )
	{
		KZTutorialData info = _DataList.Find( x => x.ID == id );
		if ( info == null )
			ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "KZTutorialData => ", id));
		return info;
	}
}
