/*
 * Loads cartoon rows of code, type and text, skipping any row with an empty code. GetData returns
 * all rows as a new array in file order.
 */
using System.Collections.Generic;

public class KZExcelLoader_Cartoon : ZKCSVReader
{
	public List< KZCartoonData > _DataList = new List< KZCartoonData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			KZCartoonData info = new KZCartoonData();
			info.CODE	= Str(var, "Code");
			info.TYPE	= Str(var, "Type");
			info.TEXT	= Str(var, "Text");

			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}

	public KZCartoonData[] GetData()
	{
		return _DataList.ToArray();
	}
}
