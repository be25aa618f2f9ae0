/*
 * Loads stage rows (map, stage, type, difficulty and attack rates, per-level times and two cartoon
 * codes), keeping only rows whose map and stage are both positive. GetStageData looks a stage up
 * by a linear search.
 */
using System.Collections.Generic;

public class KZExcelLoader_Stage : ZKCSVReader
{
	public List< tagKZStageData > _DataList = new List< tagKZStageData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			tagKZStageData info = new tagKZStageData();
			info._map				= Int(var, "Map");
			info._stage				= Int(var, "Stage");
			info._stageType			= Enm<STAGE_TYPE>(var, "Type");
			info._easy				= Flt(var, "Easy");
			info._normal			= Flt(var, "Normal");
			info._diffcult			= Flt(var, "Diffcult");
			info._Attackeasy		= Flt(var, "Attack_Easy");
			info._Attacknormal		= Flt(var, "Attack_Normal");
			info._Attackdiffcult	= Flt(var, "Attack_Diffcult");
			// Each level's time goes into the _time slot indexed by its enumStageLevel value.
			info._time[(int)enumStageLevel.NORMAL]	= Flt(var, "Time_Normal");
			info._time[(int)enumStageLevel.HARD]	= Flt(var, "Time_Hard");
			info._time[(int)enumStageLevel.HELL]	= Flt(var, "Time_Hell");
			info._cartoon1			= Str(var, "Cartoon1");
			info._cartoon2			= Str(var, "Cartoon2");

			if ( info._map > 0 && info._stage > 0 )
				_DataList.Add( info );
		}
	}

	public tagKZStageData GetStageData( int map, int stage )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// The first match wins, so a duplicate map and stage row later in the file is never
			// returned.
			if ( _DataList[ i ]._map == map && _DataList[ i ]._stage == stage ) return _DataList[ i ];
		}

		// On no match it logs the map and stage, as in "1-3", and returns null, which callers must
		// handle.
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "tagKZStageData => ", map.ToString(), "-", stage.ToString()));
		return null;
	}
}
