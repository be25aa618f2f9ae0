/*
 * Loads reward rows with a type, a rate and one value per Star column, up to the length of _value,
 * dropping rows of type NONE.
 */
using System.Collections.Generic;

public class KZExcelLoader_StageReward : ZKCSVReader
{
	public List< tagKZRewardData > _DataList = new List< tagKZRewardData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			tagKZRewardData info = new tagKZRewardData();
			info._map	= Int(var, "Map");
			info._stage	= Int(var, "Stage");
			info._type	= Enm<enumKZSellType>(var, "Type");
			info._rate	= Flt(var, "Rate");
			for ( int i = 0; i < info._value.Length; i++ )
				info._value[i] = Int(var, "Star" + (i + 1));

			if ( info._type != enumKZSellType.NONE )
				_DataList.Add( info );
		}
	}

	// Map/Stage 가 0 인 줄은 모든 맵/스테이지에 해당
	public tagKZRewardData[] GetData( int map, int stage )
	{
		// For example, map 2 stage 3 matches rows with (0,0), (2,0), (0,3) and (2,3), but not
		// (1,3).
		return _DataList.FindAll( x => (x._map == 0 || x._map == map) && (x._stage == 0 || x._stage == stage) ).ToArray();
	}
}
