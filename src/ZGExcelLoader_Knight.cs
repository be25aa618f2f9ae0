/*
 * Converts knight table rows into ZGExcelData_Knight entries with name, UI name, attack, season,
 * attribute, title offset, box, skill and coin. Only rows that have a code are kept. A blank
 * optional column leaves its field untouched. Find and GetArray read the list that SetData
 * rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;
public class ZGExcelLoader_Knight : ZKCSVReader
{
	public List< ZGExcelData_Knight > _DataList = new List< ZGExcelData_Knight >();
	
	//csv 데이터를 읽어서 쉽게 사용하기 위해 클래스 형식으로 변환한다.
	public ZGExcelLoader_Knight()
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
			
			ZGExcelData_Knight info =  new ZGExcelData_Knight();	
			
			info.NAME		= var["Name"].ToString();
			info.NUMBER		= int.Parse(number);
			info.CODE		= var["Code"].ToString();
			info.UI_NAME	= var["UI_Name"].ToString();
			info.OPTION		= var["Option"].ToString();
			
			
			//공격력
			if(!string.IsNullOrEmpty(var["Attack"].ToString()))
			{
				info.ATT = int.Parse(var["Attack"].ToString());
			}
			
			
			//시즌
			if(!string.IsNullOrEmpty(var["Season"].ToString()))
			{
				info.SEASON = int.Parse(var["Season"].ToString());
			}
			
			//속성 Enum
			if(!string.IsNullOrEmpty(var["Attribute"].ToString()))
			{
				// Matching is case-sensitive. A filled cell with any other text leaves ATTRIBUTE
				// at its default, while a blank cell sets NONE explicitly.
				switch(var["Attribute"].ToString())
				{
				case "Normal":
					info.ATTRIBUTE = KNIGHT_ATTRIBUTE.NORMAL;
					break;
				case "Default":
					info.ATTRIBUTE = KNIGHT_ATTRIBUTE.DEFAULT;
					break;
				case "Hidden":
					info.ATTRIBUTE = KNIGHT_ATTRIBUTE.HIDDEN;
					break;
				case "Pay":
					info.ATTRIBUTE = KNIGHT_ATTRIBUTE.PAY;
					break;	
				}
			}
			else
				info.ATTRIBUTE = KNIGHT_ATTRIBUTE.NONE;
			
			//오프셋 Y
			if(!string.IsNullOrEmpty(var["TITLE_Y"].ToString()))
			{
				// The TITLE_Y column feeds LEVELUP_Y_OFFSET and is read with the invariant
				// culture, so "0.5" parses the same on every locale.
				info.LEVELUP_Y_OFFSET = float.Parse(var["TITLE_Y"].ToString(), CultureInfo.InvariantCulture);
			}
			
			//박스
			if(!string.IsNullOrEmpty(var["BOX"].ToString()))
			{
				info.BOX = var["BOX"].ToString();
			}
			
			//스킬
			string skill = var["SKILL"].ToString();
			if(!string.IsNullOrEmpty(skill))
			{
				// Unknown skill names are ignored, and SKILL keeps its default.
				switch(skill)
				{
				case "NONE":
					info.SKILL = KNIGHT_SKILL.NONE;
					break;
				case "BOSS_COIN_DOUBLE":
					info.SKILL = KNIGHT_SKILL.BOSS_COIN_DOUBLE;
					break;
				case "IMMUNITY_TRAP":
					info.SKILL = KNIGHT_SKILL.IMMUNITY_TRAP;
					break;
				case "CRITICAL":
					info.SKILL = KNIGHT_SKILL.CRITICAL;
					break;
				case "GETCOIN_50":
					info.SKILL = KNIGHT_SKILL.GETCOIN_50;
					break;	
				}
			}
			
			//코인
			string COIN = var["COIN"].ToString();
			if(!string.IsNullOrEmpty(COIN))
			{
				info.COIN = int.Parse(COIN);
			}
			
			// Rows with a blank Code are parsed but not stored.
			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}
	
	public ZGExcelData_Knight Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// The first entry with an equal code wins; a miss logs an error and returns null.
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}
		
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Knight => ", CODE));
		return null;
	}
	
	public ZGExcelData_Knight[] GetArray()
	{
		// Returns a new array that holds the same entry objects as the list.
		return _DataList.ToArray();
	}
}
