/*
 * Builds ZGExcelData_Block entries from block table rows. Each entry holds a stage, a weak value,
 * bronze, silver and gold min/max ranges with their drop rates, and a gem rate. Find looks one up
 * by code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;
public class ZGExcelLoader_Block : ZKCSVReader
{
	public List< ZGExcelData_Block > _DataList = new List< ZGExcelData_Block >();
	
	//csv 데이터를 읽어서 쉽게 사용하기 위해 클래스 형식으로 변환한다.
	public ZGExcelLoader_Block()
	{
	}
	
	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			string number =  var["No"].ToString(); 
			if ( string.IsNullOrEmpty(number) )
				continue;
			
			string strStage =  var["stage"].ToString(); 
			// A row needs both No and stage filled. The numeric columns below are parsed without a
			// blank check, so they must hold numbers.
			if ( string.IsNullOrEmpty(strStage) )
				continue;
			
			ZGExcelData_Block info =  new ZGExcelData_Block();	
			info.NAME		= var["Name"].ToString();
			info.NUMBER		= int.Parse(number);
			info.CODE		= var["Code"].ToString();
			info.STAGE		= int.Parse(strStage);
			info.WEAK		= var["Weak"].ToString();

		
			info.BRONZE_MIN		= int.Parse(var["bronze_min"].ToString());
			info.BRONZE_MAX		= int.Parse(var["bronze_max"].ToString());							
			// Rates are read with the invariant culture, so a dot decimal works on any device
			// locale, and are then scaled by 100: 0.25 becomes 25.
			info.BRONZE_RATE	= float.Parse(var["bronze_rate"].ToString(), CultureInfo.InvariantCulture) * 100f;				
			
			info.SILVER_MIN		= int.Parse(var["silver_min"].ToString());
			info.SILVER_MAX		= int.Parse(var["silver_max"].ToString());
			info.SILVER_RATE	= float.Parse(var["silver_rate"].ToString(), CultureInfo.InvariantCulture) * 100f;
			
			info.GOLD_MIN		= int.Parse(var["gold_min"].ToString());
			info.GOLD_MAX		= int.Parse(var["gold_max"].ToString());
			info.GOLD_RATE		= float.Parse(var["gold_rate"].ToString(), CultureInfo.InvariantCulture) * 100f;
			
			info.GEM_RATE		= float.Parse(var["ge_rate"].ToString(), CultureInfo.InvariantCulture) * 100f;
			
			
			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}
	
	public ZGExcelData_Block Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// Returns the first entry with a matching code; a miss logs an error and returns null.
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}
		
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Block => ", CODE));
		return null;
	}
}
