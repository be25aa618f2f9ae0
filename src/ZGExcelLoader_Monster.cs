/*
 * Loads the monster table into ZGExcelData_Monster entries and answers spawn queries for a map:
 * regular monsters, attackers, the boss, or one random non-boss. Blank numeric cells fall back to
 * fixed defaults instead of failing. The group queries share one private buffer, _returnDataList.
 * Each query clears and refills the buffer before copying it out with ToArray, so a returned array
 * is not changed by later calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;
using System.Linq;


public class ZGExcelLoader_Monster : ZKCSVReader
{
	public List< ZGExcelData_Monster > _DataList = new List< ZGExcelData_Monster >();
	
	//csv 데이터를 읽어서 쉽게 사용하기 위해 클래스 형식으로 변환한다.
	public ZGExcelLoader_Monster()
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
			
			ZGExcelData_Monster info =  new ZGExcelData_Monster();	
			
			string map = var["Map"].ToString();
			// A blank Map or Stage is treated as 1.
			info.MAP = string.IsNullOrEmpty(map) ? 1 : int.Parse(map);
			
			string stage = var["Stage"].ToString();
			info.STAGE = string.IsNullOrEmpty(stage) ? 1 : int.Parse(stage);

				
			info.CODE = var["Code"].ToString();
			
			string type = var["Type"].ToString();
			if(!string.IsNullOrEmpty(type))
			{	
				switch(type)
				{
					case "Monster":
						info.TYPE = OBJECT_TYPE.MONSTER;
						break;
					case "Attacker":
						info.TYPE = OBJECT_TYPE.ATTACKER;
						break;
					case "Boss":
						info.TYPE = OBJECT_TYPE.BOSS;
						break;
						
					default:break;
				}
			}
				
			info.NAME = var["Name"].ToString();
			string hp = var["Health"].ToString();
			// Health, Attack and Experience default to 1 and Defence defaults to 0. Values are
			// parsed as floats and truncated, so "120.7" becomes 120.
			info.HP = string.IsNullOrEmpty(hp) ? 1 : (int)float.Parse(hp, CultureInfo.InvariantCulture);
			
			string att = var["Attack"].ToString();
			info.ATT = string.IsNullOrEmpty(att) ? 1 : (int)float.Parse(att, CultureInfo.InvariantCulture);
			
			string def = var["Defence"].ToString();
			info.DEF = string.IsNullOrEmpty(def) ? 0 : (int)float.Parse(def, CultureInfo.InvariantCulture);
			
			string exp = var["Experience"].ToString();
			info.EXP = string.IsNullOrEmpty(exp) ? 1 : (int)float.Parse(exp, CultureInfo.InvariantCulture);
			
			info.DIVSION = var["Division"].ToString();
			
			//근 중 원
			string Distance = var["Distance"].ToString(); 
			info.DISTANCE_TYPE = Distance;
			
			// C and MC give a distance of 1, and L and ML give 5. Any other code, blank included,
			// leaves DISTANCE at its default, while DISTANCE_TYPE keeps the raw text.
			switch(Distance)
			{
			case "C": case "MC":
				info.DISTANCE = 1f;
				break;
				
			case "L": case "ML":
				info.DISTANCE = 5f;
				break;		
			}
			
			string aspd = var["ASPD"].ToString();
			info.ASPD = string.IsNullOrEmpty(aspd) ? 1f : float.Parse(aspd, CultureInfo.InvariantCulture);
			
			string coin = var["Coin"].ToString();
			info.COIN = string.IsNullOrEmpty(coin) ? 0 : int.Parse(coin);
			
			string cp = var["Coin_Rate"].ToString();
			// The percent sign is removed and the number is scaled to a fraction: "15%" becomes
			// 15, then 0.15.
			cp = cp.Replace("%",string.Empty);
			info.Coin_Rate = string.IsNullOrEmpty(cp) ? 0 : float.Parse(cp, CultureInfo.InvariantCulture);
			info.Coin_Rate = (float)(info.Coin_Rate*0.01) ;
			
			string stone_p = var["GEM_P"].ToString();
			// GEM_P keeps whole percent units: "30%" is trimmed of '%' at both ends and stored as
			// 30, not 0.3.
			info.STONE_P =  string.IsNullOrEmpty(stone_p) ? 0 : int.Parse((stone_p.Trim( new char[]{'%'})));
			
			string stone_min = var["GEM_Min"].ToString(); 
			info.STONE_MIN = string.IsNullOrEmpty(stone_min) ? 0 : int.Parse(stone_min);
	
			string stone_max = var["GEM_Max"].ToString(); 
			info.STONE_MAX = string.IsNullOrEmpty(stone_max) ? 0 : int.Parse(stone_max);
			
			string yOffset = var["Height"].ToString();
			info.HP_Offset_Y = string.IsNullOrEmpty(yOffset) ? 0 : float.Parse(yOffset, CultureInfo.InvariantCulture);
			
			info.PREFAB = var["Prefab"].ToString();
			
			
			//데이터
			if ( !string.IsNullOrEmpty(info.CODE) )
				_DataList.Add( info );
		}
	}
	
	public ZGExcelData_Monster Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}
		
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Monster => ", CODE));
		return null;
	}
	
	//몬스터 그룹 가져오기 (캐릭터에 따라 같은 몬스터는 제외한다)
	List<ZGExcelData_Monster> _returnDataList = new List<ZGExcelData_Monster>();
	public ZGExcelData_Monster[] GetMonsterGroup(int map)
	{
		_returnDataList.Clear();
		for( int i = 0; i < _DataList.Count; i++ )
		{
			// Only OBJECT_TYPE.MONSTER rows count here; attackers and bosses have their own
			// queries.
			if(_DataList[i].TYPE == OBJECT_TYPE.MONSTER && _DataList[i].MAP == map)
			{
				// Beyond map 20, monsters whose Division matches the player's character, compared
				// in upper case, are left out. If the character is neither ZIG nor ZAG, no monster
				// is added for those maps.
				if(map > 20)
				{
					if(KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG && !_DataList[i].DIVSION.ToUpper().Equals("ZIG"))
						_returnDataList.Add(_DataList[i]);
					else if(KZPlayerData.GetInstance().PlayerCharacterType== enumKZCHARACTER.ZAG && !_DataList[i].DIVSION.ToUpper().Equals("ZAG"))
						_returnDataList.Add(_DataList[i]);
				}
				else
					_returnDataList.Add(_DataList[i]);
			}
		}
		
		return _returnDataList.ToArray();	
	}
	
	//보스 가져오기
	public ZGExcelData_Monster GetBoss(int map)
	{
		for( int i = 0; i < _DataList.Count; i++ )
		{
			if(_DataList[i].TYPE == OBJECT_TYPE.BOSS && _DataList[i].MAP == map)
			{
				// Returns the first boss found for the map, or null when the map has none.
				return _DataList[i];
			}
		}
		
		return null;
	}
	
	//공격형 몬스터 목록 가져오기
	public ZGExcelData_Monster[] GetAttackerGroup(int map)
	{
		_returnDataList.Clear();
		for( int i = 0; i < _DataList.Count; i++ )
		{
			if(_DataList[i].TYPE == OBJECT_TYPE.ATTACKER && _DataList[i].MAP == map)
			{
				_returnDataList.Add(_DataList[i]);
			}
		}
		
		return _returnDataList.ToArray();	
	}
	
	//몬스터 무작위 추출
	public ZGExcelData_Monster GetRandomMonster(int map)
	{
		_returnDataList.Clear();
		for( int i = 0; i < _DataList.Count; i++ )
		{
			if(_DataList[i].MAP == map && _DataList[i].TYPE != OBJECT_TYPE.BOSS)
			{
				_returnDataList.Add(_DataList[i]);
			}
		}
		
		// Ordering by a fresh Guid for each item shuffles the candidates, and the first one is
		// taken. Both attackers and regular monsters are candidates.
		List<ZGExcelData_Monster> data = _returnDataList.OrderBy(x=>Guid.NewGuid()).Take(1).ToList() ;
		return  data[0];
	}
}
