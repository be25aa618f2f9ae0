/*
 * The first Text call builds the table once from the Localize resource. If the CSV repeats an ID,
 * the later row overwrites the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

// Resources "Localize" (CSV: ID,Text) 의 문자열. 없는 키는 그대로 돌려준다.
public static class ZGLocalize
{
	static Dictionary<string, string> _table = null;

	public static string Text( string id )
	{
		if ( _table == null )
		{
			_table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Localize") as TextAsset;
			foreach ( Dictionary<string, object> row in ZKCSVReader.Parse(asset.text) )
				_table[ row["ID"].ToString() ] = row["Text"].ToString();
		}

		string text;
		return _table.TryGetValue(id, out text) ? text : id;
	}
}
