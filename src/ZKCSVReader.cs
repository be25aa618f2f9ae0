/*
 * Parses the text of _csvFile into one dictionary per row, from trimmed header name to raw cell
 * string. This runs each time Unity deserializes the component, and the list goes to SetData,
 * which does nothing unless a subclass overrides it. Subclasses then read typed values from each
 * row through Str, Int, Flt and Enm.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

// ExcelData 프리팹의 CSV(TextAsset)를 읽어 한 줄에 Dictionary 하나로 SetData 에 넘긴다.
public class ZKCSVReader : MonoBehaviour, ISerializationCallbackReceiver
{
	public TextAsset _csvFile = null;

	public virtual void SetData( List< Dictionary<string,object> > data )
	{
	}

	public void OnAfterDeserialize()
	{
		SetData( Parse(_csvFile.text) );
	}

	// 첫 줄은 헤더. "..." 안의 쉼표/줄바꿈은 값, "" 는 따옴표 하나. 값은 모두 string.
	public static List< Dictionary<string,object> > Parse( string text )
	{
		List< List<string> > rows = new List< List<string> >();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;

		// A quote opens a quoted stretch even in the middle of a cell, so the input a"b,c"d yields
		// the single cell ab,cd.
		for ( int i = 0; i < text.Length; i++ )
		{
			char c = text[i];
			if ( quoted )
			{
				if ( c != '"' ) cell.Append(c);
				else if ( i + 1 < text.Length && text[i + 1] == '"' ) { cell.Append('"'); i++; }
				else quoted = false;
			}
			else if ( c == '"' ) quoted = true;
			else if ( c == ',' ) { row.Add(cell.ToString()); cell.Length = 0; }
			else if ( c == '\r' || c == '\n' )
			{
				// A \r\n pair counts as one break, so a blank line becomes a row with one empty
				// cell, which is skipped below.
				if ( c == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ) i++;
				row.Add(cell.ToString()); cell.Length = 0;
				rows.Add(row); row = new List<string>();
			}
			else cell.Append(c);
		}
		// Keeps a last line that has no newline after it; text that ends in a newline adds no
		// extra row here.
		if ( cell.Length > 0 || row.Count > 0 ) { row.Add(cell.ToString()); rows.Add(row); }

		List< Dictionary<string,object> > list = new List< Dictionary<string,object> >();
		for ( int r = 1; r < rows.Count; r++ )
		{
			if ( rows[r].TrueForAll(string.IsNullOrEmpty) ) continue;
			Dictionary<string,object> dic = new Dictionary<string,object>();
			// Missing trailing cells become "", cells beyond the header's count are dropped, and a
			// repeated header name keeps its later column.
			for ( int k = 0; k < rows[0].Count; k++ )
				dic[ rows[0][k].Trim() ] = k < rows[r].Count ? rows[r][k] : string.Empty;
			list.Add(dic);
		}
		return list;
	}

	// 없는 열이나 빈 칸은 "" / 0 / 기본값
	protected static string Str( Dictionary<string,object> row, string key )
	{
		object v;
		return row.TryGetValue(key, out v) ? v.ToString().Trim() : string.Empty;
	}

	protected static int Int( Dictionary<string,object> row, string key )
	{
		string s = Str(row, key);
		// The value is parsed as a float and then truncated toward zero, so "2.7" gives 2 and
		// "-2.7" gives -2; non-numeric text throws FormatException.
		return string.IsNullOrEmpty(s) ? 0 : (int)float.Parse(s, CultureInfo.InvariantCulture);
	}

	protected static float Flt( Dictionary<string,object> row, string key )
	{
		string s = Str(row, key);
		return string.IsNullOrEmpty(s) ? 0f : float.Parse(s, CultureInfo.InvariantCulture);
	}

	protected static T Enm<T>( Dictionary<string,object> row, string key ) where T : struct
	{
		T v;
		// A failed parse leaves default(T); names match without regard to case, and numeric text
		// parses as well.
		System.Enum.TryParse<T>(Str(row, key), true, out v);
		return v;
	}
}
