/*
 * Reads country table rows into ZGExcelData_Country entries holding a number, an open flag, a code
 * and a name. The entries can be looked up by code or returned together as an array.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class ZGExcelLoader_Country : ZKCSVReader
{
	public List< ZGExcelData_Country > _dataList = new List< ZGExcelData_Country >();
	
	//csv 데이터를 읽어서 쉽게 사용하기 위해 클래스 형식으로 변환한다.
	public ZGExcelLoader_Country()
	{
	}
	
	public override void SetData( List< Dictionary<string,object> > data )
	{
		_dataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			ZGExcelData_Country info =  new ZGExcelData_Country();
			
			//연번
			if(!string.IsNullOrEmpty(var["No"].ToString()))
			{
				info.NUMBER = int.Parse(var["No"].ToString());
			}
			else
				continue;
			
			//오픈 여부
			if(!string.IsNullOrEmpty(var["Open"].ToString()))
			{
				// Only 1 opens a country: "1" gives true, "0" or "2" gives false, and a blank cell
				// leaves _open at its default.
				info._open = int.Parse(var["Open"].ToString()) == 1 ? true : false;
			}
			
			//국가코드
			info.CODE = var["Code"].ToString();
			
			
			//국가 이름
			info.NAME = var["Name"].ToString();
			
			
			// Unlike the other loaders, this one stores rows even when their Code is blank.
			_dataList.Add( info );
		}
	}
	
	public ZGExcelData_Country Find( string CODE )
	{
		for ( int i = 0; i < _dataList.Count; i++ )
		{
			if ( _dataList[ i ].CODE.Equals(CODE) ) return _dataList[ i ];
		}
		
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Country => ", CODE));
		return null;
	}
	
	public ZGExcelData_Country[] GetCountryList()
	{
		return _dataList.ToArray();
	}
}
