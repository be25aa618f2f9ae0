/*
 * Reads attendance-event rows (rotation, day and three reward type and quantity pairs), dropping
 * rows whose day is not positive. GetData returns one rotation's rows.
 */
using System.Collections.Generic;

public class KZExcelLoader_AttendEvent1 : ZKCSVReader
{
	public List< KZAttendEven1Data > _DataList = new List< KZAttendEven1Data >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			KZAttendEven1Data info = new KZAttendEven1Data();
			info.ROTATION	= Int(var, "Rotation");
			info.NUMBER		= Int(var, "Day");
			info.TYPE1		= Enm<enumKZSellType>(var, "Type1");
			info.QUAN1		= Int(var, "Quan1");
			info.TYPE2		= Enm<enumKZSellType>(var, "Type2");
			info.QUAN2		= Int(var, "Quan2");
			info.TYPE3		= Enm<enumKZSellType>(var, "Type3");
			info.QUAN3		= Int(var, "Quan3");

			if ( info.NUMBER > 0 )
				_DataList.Add( info );
		}
	}

	public KZAttendEven1Data[] GetData( int rotation )
	{
		List< KZAttendEven1Data > list = _DataList.FindAll( x => x.ROTATION == rotation );
		// Rows come back ordered by day: days 3, 1, 2 return as 1, 2, 3. A rotation with no rows
		// gives an empty array.
		list.Sort( (a, b) => a.NUMBER.CompareTo(b.NUMBER) );
		return list.ToArray();
	}
}
