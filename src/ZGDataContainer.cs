/*
 * Gives static access to game data and assets loaded from Resources. The first instance to wake
 * becomes the singleton, destroys later duplicates and fills its prefab loader. Most accessors
 * resolve the ExcelData prefab on first use, fetch the matching loader component from it, cache
 * both in static fields, and forward the query. Sprite and animator controller lookups follow the
 * same pattern with their own prefabs. The caches are static and filled only while null, so the
 * first components found are reused for the rest of the run.
 */
using UnityEngine;

public class ZGDataContainer : MonoBehaviour
{
	static ZGDataContainer _instance = null;
	/// <summary>
	/// Filled by Load from Awake; GetPrefab and the sprite and controller lookups read it only
	/// through _instance.
	/// </summary>
	public ZGPrefabLoader	_prefabLoader	= new ZGPrefabLoader();


	//Regular Color
	public static Color _halfAlphaWhite = new Color(1.0f, 1.0f, 1.0f, 0.6f);

	/// <summary>
	/// A second container, such as one in a later scene, destroys its own GameObject and returns
	/// before Load, so only the surviving instance initializes its prefab loader.
	/// </summary>
	void Awake()
	{
		if ( _instance != null )
		{
			Destroy(this.gameObject);
			return;
		}
		
		_instance = this;
		Load();
	}


	
	void Load()
	{
		_prefabLoader.Init();
	}

	/// <summary>
	/// Returns null with an error when no container has woken yet; otherwise the prefab loader logs
	/// and returns null for unknown names.
	/// </summary>
	public static Transform GetPrefab(string prefabName )
	{
		if ( _instance == null )
		{
			Debug.LogError("ZGDataContainer _instance is null");
			return null;
		}
		
		return  _instance._prefabLoader.GetPrefab(prefabName);
	}

	/// <summary>
	/// Shared by all the static accessors below. It is set on first use from the ExcelData prefab,
	/// and each loader component field stays null until its first query.
	/// </summary>
	static Transform _excelDataPrefab  = null;
	static ZGExcelLoader_Weapon  _weaponDBComponent = null;
	static ZGExcelLoader_Monster _monsterDBComponent = null;
	static ZGExcelLoader_Knight _knightDBComponent = null;
	static ZGExcelLoader_Sound _soundDBComponent = null;
	static ZGExcelLoader_Block _blockDBComponent = null;
	static ZGExcelLoader_Trap _trapDBComponent = null;
	static ZGExcelLoader_Achivement _achiveDBComponent = null;
	static ZGExcelLoader_Country _countryDBComponent = null;
	static KZExcelLoader_Experience _expDBComponent = null;
	static KZExcelLoader_Stage _stageDBComponent = null;
	static KZExcelLoader_StageReward _stageRewardDBComponent = null;
	static KZExcelLoader_AttendEvent1	_attendEvent1DBComponent = null;
	static KZExcelLoader_Quest _questDBComponent = null;
	static KZExcelLoader_Tutorial _tutorialDBComponent = null;
	static KZExcelLoader_Cartoon _cartoonDBComponent = null;
	static KZExcelLoader_DarkShop _darkShopDBComponent = null;

	/// <summary>
	/// Only the Weapon sheet receives TYPE; the other sheets look up by CODE alone. An unknown
	/// sheet name or a missing ExcelData prefab logs an error and returns null. For example,
	/// "Stage" falls to default because stage rows are served by GetStageData instead.
	/// </summary>
	public static ZGExcelDataBase GetExcelData(string SheetName ,string CODE ,string TYPE=null)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");
			
		}
		// Stays empty on every path that returns from a case, so it is only logged when the switch
		// defaults or the prefab is missing.
		string errorMsgString = string.Empty;
		
		if ( _excelDataPrefab != null )
		{
			// Each case caches its loader component the first time that sheet is asked for, so
			// later calls for the same sheet skip GetComponent.
			switch ( SheetName )
			{
			case "Weapon":
				if ( _weaponDBComponent == null )
				{
					_weaponDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Weapon>();
					
				}
				return _weaponDBComponent.Find(CODE,TYPE);
				
			case "Monster":
				if ( _monsterDBComponent == null )
				{
					_monsterDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Monster>();
					
				}
				
				return _monsterDBComponent.Find(CODE);
				
			case "Knight" :
				if ( _knightDBComponent == null )
				{
					_knightDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Knight>();				
				}
				
				return _knightDBComponent.Find(CODE);

			case "Sound" :
				if ( _soundDBComponent == null )
				{
					_soundDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Sound>();				
				}
				
				return _soundDBComponent.Find(CODE);


			case "Block" :
				if ( _blockDBComponent == null )
				{
					_blockDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Block>();				
				}
				
				return _blockDBComponent.Find(CODE);

			case "Trap" :
				if ( _trapDBComponent == null )
				{
					_trapDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Trap>();				
				}
				return _trapDBComponent.Find(CODE);

			case "Achivement" :
				if ( _achiveDBComponent == null )
				{
					_achiveDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Achivement>();				
				}
				return _achiveDBComponent.Find(CODE);

			case "Country" :
				if ( _countryDBComponent == null )
				{
					_countryDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Country>();				
				}
				return _countryDBComponent.Find(CODE);
			
			default:
				
				errorMsgString = ZGLog.Msg("[SheetName is Error] ", SheetName);
				break;

			}	
		}
		else
		{
			errorMsgString =  ZGLog.Msg("[can not find the target] ","_excelDataPrefab");
		}
		
		ZGLog.LogError( errorMsgString );
		
		return null;
	}

	static ZGControllerLoad	_controllerLoadComponent = null;
	/// <summary>
	/// On the first call, takes the ZGControllerLoad component from the "CTRL Loader" prefab. If
	/// that prefab is missing, it logs and returns null and leaves the cache empty, so the next
	/// call tries again.
	/// </summary>
	public static RuntimeAnimatorController GetRuntimeAnimatorController(string fileName)
	{
		if ( _instance == null )
		{		
			ZGLog.LogError("_instance is null");			
			return null;
		}


		if ( _controllerLoadComponent == null )
		{
			Transform loadPrefab = _instance._prefabLoader.GetPrefab("CTRL Loader");
			if ( loadPrefab == null )
			{		
				ZGLog.LogError("GetRuntimeAnimatorController prefab is null");			
				return null;
			}
			_controllerLoadComponent = loadPrefab.GetComponent<ZGControllerLoad>();
		}

		RuntimeAnimatorController t = _controllerLoadComponent.Find(fileName);							
		if ( t == null )
		{
			ZGLog.LogError("GetRuntimeAnimatorController Data is null");			
			return null;
		}
		
		return t;
	}


	/// <summary>
	/// Returns null when either the ExcelData prefab or its weapon component cannot be found; the
	/// only error logged is the one GetPrefab writes itself.
	/// </summary>
	public static ZGExcelData_Item[] ItemDB
	{
		get{
			if ( _excelDataPrefab == null )
			{
				_excelDataPrefab = GetPrefab("ExcelData");						
			}


			if ( _excelDataPrefab != null )
			{
				if ( _weaponDBComponent == null )
				{
					_weaponDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Weapon>();							
				}
			}

			// Hands back the weapon loader's list as an array.
			if (_weaponDBComponent != null)
				return _weaponDBComponent._DataList.ToArray();
			return null;
		}
	}
	

	/// <summary>
	/// Requires a woken container whose loader holds an ExcelData prefab with a
	/// ZGExcelLoader_Knight component.
	/// </summary>
	public static ZGExcelData_Knight[] GetKnightGroup()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _knightDBComponent == null )
		{
			_knightDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Knight>();				
		}
		
		return _knightDBComponent.GetArray();
	}

	/// <summary>
	/// Shares the monster loader cache with GetExcelData("Monster"), so whichever call comes first
	/// resolves it for both.
	/// </summary>
	public static ZGExcelData_Monster[] GetMonsterGroup( int map , int stage )
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _monsterDBComponent == null )
		{
			_monsterDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Monster>();				
		}
		
		return _monsterDBComponent.GetMonsterGroup(map);
	}


	public static ZGExcelData_Monster[] GetAttackerGroup( int map , int stage )
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _monsterDBComponent == null )
		{
			_monsterDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Monster>();				
		}
		
		return _monsterDBComponent.GetAttackerGroup(map);
	}

	public static ZGExcelData_Monster GetMonsterBoss( int map , int stage  )
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _monsterDBComponent == null )
		{
			_monsterDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Monster>();				
		}
		return _monsterDBComponent.GetBoss( map );
	}


	/// <summary>
	/// Returns only the CODE of the monster that the loader picks for the map.
	/// </summary>
	public static string GetRandomMonster( int map )
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _monsterDBComponent == null )
		{
			_monsterDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Monster>();				
		}
		return  _monsterDBComponent.GetRandomMonster(map).CODE;
	}

	/// <summary>
	/// Cached like the controller loader: set from the "SpriteLoad" prefab on the first success and
	/// reused afterward.
	/// </summary>
	static ZGSpriteLoad	_spriteLoad = null;
	/// <summary>
	/// Logs an error and returns null for any name the sprite loader cannot resolve.
	/// </summary>
	public static Sprite GetSprite(string spriteName)
	{
		if ( _instance == null )
		{		
			ZGLog.LogError("_instance is null");			
			return null;
		}


		if ( _spriteLoad == null )
		{
			Transform p = _instance._prefabLoader.GetPrefab("SpriteLoad");
			if ( p == null )
			{		
				ZGLog.LogError("ZGSpriteLoad prefab is null");			
				return null;
			}
			_spriteLoad = p.GetComponent<ZGSpriteLoad>();
		}
		
		Sprite t = _spriteLoad.GetSprite(spriteName);							
		if ( t == null )
		{
			ZGLog.LogError("Sprite Data is null");			
			return null;
		}
		
		return t;
	}

	/// <summary>
	/// Shares the trap cache with GetExcelData("Trap").
	/// </summary>
	public static ZGExcelData_Trap[] GetTrapGroups()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _trapDBComponent == null )
		{
			_trapDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Trap>();				
		}
		
		return _trapDBComponent.GetTrapGroups();	
	}

	/// <summary>
	/// Shares the achievement cache with GetExcelData("Achivement").
	/// </summary>
	public static ZGExcelData_Achivement[] GetAchivementsList()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _achiveDBComponent == null )
		{
			_achiveDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Achivement>();				
		}
		
		return _achiveDBComponent.GetAchivementsList();	
	}

	/// <summary>
	/// Shares the country cache with GetExcelData("Country").
	/// </summary>
	public static ZGExcelData_Country[] GetCountryList()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _countryDBComponent == null )
		{
			_countryDBComponent = _excelDataPrefab.GetComponent<ZGExcelLoader_Country>();				
		}
		
		return _countryDBComponent.GetCountryList();	
	}

	public static int GetExp(int lv)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _expDBComponent == null )
		{
			_expDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Experience>();				
		}
		
		return _expDBComponent.GetMaxExp(lv);
	}

	/// <summary>
	/// Each level selects one stage column: NORMAL reads _easy, HARD reads _normal and HELL reads
	/// _diffcult. Any other enum value takes the default branch shared with NORMAL. For example,
	/// HARD on a stage whose _normal is 1.5 returns 1.5. A missing stage returns 0.
	/// </summary>
	public static float GetLevelData(int map , int stage , enumStageLevel level)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageDBComponent == null )
		{
			_stageDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Stage>();				
		}
		
		tagKZStageData stageData = _stageDBComponent.GetStageData(map , stage);	
		if ( stageData != null )
		{
			switch(level)
			{
			default:
			case enumStageLevel.NORMAL:
				return stageData._easy;
				
			case enumStageLevel.HARD:
				return stageData._normal;
				
			case enumStageLevel.HELL:
				return stageData._diffcult;
			}
		}
		return 0.0f;
	}

	/// <summary>
	/// Uses the same level-to-column mapping as GetLevelData over the attack columns, and returns 0
	/// for a missing stage.
	/// </summary>
	public static float GetLevelAttData(int map , int stage , enumStageLevel level)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageDBComponent == null )
		{
			_stageDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Stage>();				
		}
		
		tagKZStageData stageData = _stageDBComponent.GetStageData(map , stage);	
		if ( stageData != null )
		{
			switch(level)
			{
			default:
			case enumStageLevel.NORMAL:
				return stageData._Attackeasy;
				
			case enumStageLevel.HARD:
				return stageData._Attacknormal;
				
			case enumStageLevel.HELL:
				return stageData._Attackdiffcult;
			}
		}
		return 0.0f;
	}

	/// <summary>
	/// Returns -1 for a missing stage; otherwise the stage row's own GetTime picks the value for
	/// the level.
	/// </summary>
	public static float GetTimeData(int map , int stage , enumStageLevel level)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageDBComponent == null )
		{
			_stageDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Stage>();				
		}
		
		tagKZStageData stageData = _stageDBComponent.GetStageData(map , stage);	
		if ( stageData != null )
		{
			return stageData.GetTime(level);
		}
		return -1.0f;
	}

	/// <summary>
	/// A missing stage reports STAGE_TYPE.Normal, the same as a real Normal stage.
	/// </summary>
	public static STAGE_TYPE GetStageType(int map , int stage)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageDBComponent == null )
		{
			_stageDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Stage>();				
		}
		
		tagKZStageData stageData = _stageDBComponent.GetStageData(map , stage);	
		if ( stageData != null )
		{
			return stageData._stageType;
		}
		return STAGE_TYPE.Normal;
	}

	/// <summary>
	/// KZCartoon reads its per-character cartoon key columns from this row and checks it for null
	/// before use.
	/// </summary>
	public static tagKZStageData GetStageData(int map , int stage)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageDBComponent == null )
		{
			_stageDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Stage>();				
		}
	
		return _stageDBComponent.GetStageData(map , stage);
	}

	/// <summary>
	/// Uses a separate reward loader, cached independently of the stage loader.
	/// </summary>
	public static tagKZRewardData[] GetRewardData(int map , int stage)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _stageRewardDBComponent == null )
		{
			_stageRewardDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_StageReward>();				
		}
		
		return _stageRewardDBComponent.GetData(map , stage);
	}


	public static KZAttendEven1Data[] AttendEvent1Data(int rotation)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}

		if ( _attendEvent1DBComponent == null )
		{
			_attendEvent1DBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_AttendEvent1>();				
		}
		
		return _attendEvent1DBComponent.GetData(rotation);
	}


	public static KZQuestData[] GetQuestData(int level , string gubun , int map)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _questDBComponent == null )
		{
			_questDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Quest>();				
		}
		
		return _questDBComponent.GetData(level , gubun , map);
	}

	/// <summary>
	/// Tutorial rows are fetched by string ID rather than by map and stage.
	/// </summary>
	public static KZTutorialData GetTutorialData(string ID)
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _tutorialDBComponent == null )
		{
			_tutorialDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Tutorial>();				
		}
		
		return _tutorialDBComponent.GetData(ID);
	}

	/// <summary>
	/// Returns the whole cartoon table as one array; the loader takes no filter.
	/// </summary>
	public static KZCartoonData[] GetCartoonData()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _cartoonDBComponent == null )
		{
			_cartoonDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_Cartoon>();				
		}
		
		return _cartoonDBComponent.GetData();
	}

	/// <summary>
	/// Dark shop rows come from the same ExcelData prefab through their own loader cache.
	/// </summary>
	public static KZSvDarkShopData[] GetDarkShopData()
	{
		if ( _excelDataPrefab == null )
		{
			_excelDataPrefab = GetPrefab("ExcelData");				
		}
		
		if ( _darkShopDBComponent == null )
		{
			_darkShopDBComponent = _excelDataPrefab.GetComponent<KZExcelLoader_DarkShop>();				
		}
		
		return _darkShopDBComponent.GetData();
	}
}
