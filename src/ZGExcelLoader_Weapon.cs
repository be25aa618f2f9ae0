/*
 * Turns parsed CSV rows into weapon item records and keeps only rows with a non-empty Code. Find
 * then looks an item up by code and, if given, by type.
 */
using System.Collections.Generic;

public class ZGExcelLoader_Weapon : ZKCSVReader
{
	public List< ZGExcelData_Item > _DataList = new List< ZGExcelData_Item >();

	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			ZGExcelData_Item info = new ZGExcelData_Item();
			info.CODE			= Str(var, "Code");
			// The type is stored in upper case so Find can match it against an upper-cased
			// argument: "sword" and "Sword" both become "SWORD".
			info.TYPE			= Str(var, "Type").ToUpper();
			info.MAX_GRADE		= Int(var, "Max_Grade");
			info.BUY_TYPE		= Str(var, "Buy_Type");
			info.BUY_CNT		= Int(var, "Buy_Cnt");
			info.SKILL1			= Str(var, "Skill1");
			info.SKILL1_VALUE	= Flt(var, "Skill1_Value");
			info.SKILL2			= Str(var, "Skill2");
			info.SKILL2_VALUE	= Flt(var, "Skill2_Value");
			info.DAMAGE			= Int(var, "Damage");
			info.ENCHANT_VALUE	= Int(var, "Enchant_Value");
			info.COIN			= Int(var, "Coin");
			info.COIN_INC		= Int(var, "Coin_Inc");
			info.EVOL_VALUE		= Int(var, "Evol_Value");
			info.STONE			= Int(var, "Stone");
			info.STONE_INC		= Int(var, "Stone_Inc");
			info.REQUIRE_STAR	= Int(var, "Require_Star");

			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}

	public ZGExcelData_Item Find( string CODE, string TYPE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// A null or empty TYPE matches any row, so the first row with that code is returned.
			// Otherwise the code must match case-sensitively and the type must match after
			// upper-casing.
			if ( _DataList[ i ].CODE.Equals(CODE) && ( string.IsNullOrEmpty(TYPE) || _DataList[ i ].TYPE.Equals(TYPE.ToUpper()) ) )
				return _DataList[ i ];
		}

		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Item => ", CODE));
		return null;
	}
}
