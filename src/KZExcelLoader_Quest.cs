/*
 * Loads quest rows, dropping any without a division. GetData filters by division and level band,
 * then draws up to QUEST_COUNT at random with no quest type repeated; the entries returned are the
 * stored objects themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZExcelLoader_Quest : ZKCSVReader
{
	public const int QUEST_COUNT = 5;	// 일일/주간 퀘스트 개수

	public List< KZQuestData > _DataList = new List< KZQuestData >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			KZQuestData info = new KZQuestData();
			// Upper-casing lets a "d" in the file match a lookup for "D".
			info.gubun			= Str(var, "Gubun").ToUpper();
			info.questType		= Enm<QUEST_TYPE>(var, "Type");
			info.cnt			= Int(var, "Cnt");
			info.monsterId		= Str(var, "Monster");
			info.rewordType1	= Enm<enumKZSellType>(var, "Reword_Type");
			info.reword1		= Int(var, "Reword");
			info.minLevel		= Int(var, "Min");
			info.maxLevel		= Int(var, "Max");

			if ( !string.IsNullOrEmpty(info.gubun) )
				_DataList.Add( info );
		}
	}

	// 레벨 구간(Min~Max, Max 0 은 상한 없음)과 구분(D/W)에 맞는 퀘스트 중 타입이 겹치지 않게 QUEST_COUNT 개를 뽑는다.
	public KZQuestData[] GetData( int level, string gubun, int map )
	{
		// For example, at level 12 a row with Min 10 and Max 0 qualifies, but one with Min 1 and
		// Max 9 does not.
		List< KZQuestData > pool = _DataList.FindAll( x => x.gubun == gubun && level >= x.minLevel && (x.maxLevel == 0 || level <= x.maxLevel) );
		List< KZQuestData > list = new List< KZQuestData >();
		while ( pool.Count > 0 && list.Count < QUEST_COUNT )
		{
			KZQuestData quest = pool[ Random.Range(0, pool.Count) ];
			// Dropping every row of the drawn type keeps each type to one quest per draw.
			pool.RemoveAll( x => x.questType == quest.questType );
			list.Add( quest );
		}
		return list.ToArray();
	}
}
