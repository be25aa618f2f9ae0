/*
 * Turns achievement table rows into ZGExcelData_Achivement entries kept in _DataList and looks
 * them up by code. SetData rebuilds the list from scratch. A row whose Seq is above 1 does not
 * become a new entry: it adds its count, reward type, reward and text as one more tier of the
 * entry stored just before it, so tier rows must follow their first row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class ZGExcelLoader_Achivement : ZKCSVReader
{
	public List< ZGExcelData_Achivement > _DataList = new List< ZGExcelData_Achivement >();
	
	//csv 데이터를 읽어서 쉽게 사용하기 위해 클래스 형식으로 변환한다.
	public ZGExcelLoader_Achivement()
	{
	}
	
	public override void SetData( List< Dictionary<string,object> > data )
	{
		_DataList.Clear();
		foreach(Dictionary<string,object> var in data)
		{
			string number =  var["No"].ToString(); 
			// Rows with an empty No are skipped before any other column is read.
			if ( string.IsNullOrEmpty(number) )
				continue;
			
			ZGExcelData_Achivement info =  new ZGExcelData_Achivement();	
			info.NAME		= var["Name"].ToString();
			info.NUMBER		= int.Parse(number);
			info.CODE		= var["Code"].ToString();
			
			//업적 타입
			if(!string.IsNullOrEmpty(var["Type"].ToString()))
			{
				string _type = var["Type"].ToString();
				// Type names are matched case-sensitively, and an unknown name leaves TYPE at its
				// default value.
				if("Kill".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.KILL;
				else if("Take".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.TAKE;
				else if("Arrival".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.ARRIVAL;
				else if("Enchant".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.ENCHANT;
				else if("Evolution".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.EVOLUTION;
				else if("Levelup".Equals(_type))	
					info.TYPE = ACHIVEMENT_TYPE.LEVELUP;
			}
			
			//업적 타겟 아이디
			string Target_ID_ori = var["Target_ID"].ToString();
			char[] delimiterChars=  {	','};
			// A cell like "A01, A02" splits into "A01" and " A02", and the Trim below turns the
			// second into "A02"; an empty cell gives one empty string.
			string[] Target_ID_cut = Target_ID_ori.Split(delimiterChars);
			
			info.TARGET_ID	= new string[Target_ID_cut.Length];
			for(int i = 0; i < Target_ID_cut.Length; i++)
			{
				info.TARGET_ID[i] = Target_ID_cut[i].Trim();
			}
			
			// Defaults used when a cell is blank: count and reward are 0 and the reward type is
			// NONE.
			int 				count		= 0;
			int	 				reward		= 0;
			enumKZSellType 		type		= enumKZSellType.NONE;
			string				text		= string.Empty;
			
			//업적 횟수
			if(!string.IsNullOrEmpty(var["Count"].ToString()))
			{
				count = int.Parse(var["Count"].ToString());
			}
			
			//리워드 타입
			string reward_type = var["Reward_Type"].ToString();
			if(!string.IsNullOrEmpty(reward_type))
			{
				if(reward_type.Equals("COIN"))					type = enumKZSellType.COIN;
				else if(reward_type.Equals("GEM"))				type = enumKZSellType.GEM;
				else if(reward_type.Equals("WE01"))				type = enumKZSellType.WE01;
				else if(reward_type.Equals("WE02"))				type = enumKZSellType.WE02;
				else if(reward_type.Equals("HE01"))				type = enumKZSellType.HE01;
				else if(reward_type.Equals("HE02"))				type = enumKZSellType.HE02;
				else if(reward_type.Equals("AR01"))				type = enumKZSellType.AR01;
				else if(reward_type.Equals("AR02"))				type = enumKZSellType.AR02;
				else if(reward_type.Equals("ZERO"))				type = enumKZSellType.ZERO;
			}		
		
			//리워드 횟수
			if(!string.IsNullOrEmpty(var["Reward"].ToString()))
			{
				reward = int.Parse(var["Reward"].ToString());
			}
			
			//업적 텍스트
			text = var["Text"].ToString();
			
			//데이터
			if ( !string.IsNullOrEmpty(info.CODE) )
			{
				// A blank Seq (0) or a Seq of 1 starts a new entry; for example, rows with Seq 1,
				// 2 and 3 give one entry whose COUNT list holds three values.
				int seq = 0;
				//업적 순서
				if(!string.IsNullOrEmpty(var["Seq"].ToString()))
				{
					seq = int.Parse(var["Seq"].ToString());
				}
				
				//리스트
				if(seq > 1)
				{
					// The row's own info object is dropped here, and only its tier values reach
					// the previous entry, whatever that entry's code is.
					_DataList[_DataList.Count-1].COUNT.Add(count);
					_DataList[_DataList.Count-1].REWARD_TYPE.Add(type); 
					_DataList[_DataList.Count-1].REWARD.Add(reward); 
					_DataList[_DataList.Count-1].TEXT.Add(text);
				}
				else
				{
					info.COUNT.Add(count);
					info.REWARD_TYPE.Add(type); 
					info.REWARD.Add(reward); 
					info.TEXT.Add(text);
					
					_DataList.Add( info );
				}
			}
		}
	}
	
	public ZGExcelData_Achivement Find( string CODE )
	{
		for ( int i = 0; i < _DataList.Count; i++ )
		{
			// The search is linear with an ordinal comparison; with duplicate codes the first
			// entry wins, and a miss logs an error and returns null.
			if ( _DataList[ i ].CODE.Equals(CODE) ) return _DataList[ i ];
		}
		
		ZGLog.LogError(ZGLog.Msg("[can not find the target] " , "ZGExcelData_Achivement => ", CODE));
		return null;
	}
	
	public ZGExcelData_Achivement[] GetAchivementsList()
	{
		return _DataList.ToArray();
	}
}
