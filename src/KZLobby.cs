/*
 * Drives the lobby scene as a single MonoBehaviour that every lobby button calls into. Awake
 * publishes the static instance and grabs the shared player data. Start initialises the
 * sub-panels, then opens character select or the lobby depending on whether a character exists.
 * Click handlers swap panels and run enchant, inventory, shop, achievement and ad-reward flows.
 * Every spend goes through CheckCapital, which deducts the price and shows a shortage popup
 * itself, and SetShopData and SetInvenData build on it. Most state changes end with TopBarUpdate
 * to refresh the level, star, coin and gem labels, and with a call to _playerData.Save.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class KZLobby : MonoBehaviour
{
	#region Field
	/// <summary>
	/// Assigned in Awake. OnComplete reads it to decide whether a lobby is alive to save and
	/// refresh, so a purchase callback arriving outside the lobby only adds gems.
	/// </summary>
	public static KZLobby instance = null;

	/// <summary>
	/// Inspector-assigned panels. Start calls Init on every panel below this one without a null
	/// check, so each of them must be set in the scene; only _topBar is null-checked, in
	/// TopBarUpdate.
	/// </summary>
	public KZLobby_TopBar _topBar = null;
	public KZLobby_Lobby _lobbyUI = null;
	public KZLobby_Character _characterUI = null;
	public KZLobby_Upgrade _upgradeUI = null;
	public KZLobby_Shop _shopUI = null;
	public KZLobby_DarkShop _darkShopUI = null;
	public KZLobby_Achievement _achiveUI = null;
	public KZPopUp _popUpUI = null;
	public KZInventory _inventory = null;
	public KZLobby_Map _mapUI = null;
	public KZLobby_Coupon _couponUI = null;

	/// <summary>
	/// The equipment slot the inventory is currently showing. The Clk_Change handlers set it, and
	/// Clk_CloseInven and Start reset it to NONE. Inven_BuyItem and Inven_EquipItem switch on it to
	/// pick the character's item list.
	/// </summary>
	public enumKZItemType _invenType = enumKZItemType.NONE;

	/// <summary>
	/// GetShopItem reads the item array from its KZShopGrid component. When it is null, BuyShopItem
	/// does nothing.
	/// </summary>
	public Transform shopGrid;
	/// <summary>
	/// Only null-checked by BuyDarkShopItem; the dark-shop entries themselves come from the static
	/// KZDarkShopGrid._darkShopList.
	/// </summary>
	public Transform darkShopGrid;

	#endregion

	#region Fields
	/// <summary>
	/// Clk_Select_Tween replaces this array with whatever TweenScale components the clicked object
	/// has, so the initial two-element array is never used for tweening.
	/// </summary>
	private TweenScale[] tweenScale = new TweenScale[2];
	/// <summary>
	/// Filled once by GetShopItem at the end of Start; it stays null if shopGrid was not assigned.
	/// </summary>
	private ShopItem[] shopItem;
	#endregion


	#region Fields
	/// <summary>
	/// Character, stat and equipped items are re-read from player data by TopBarUpdate. _character
	/// is null until TopBarUpdate has run, and most handlers below dereference it.
	/// </summary>
	private KZPlayerData _playerData;
	private KZSvCharacter _character;
	private KZSvStat _stat;
	private KZSvItem _weapon;
	private KZSvItem _helmet;
	private KZSvItem _armor;
	private KZSvItem _artifact1;
	private KZSvItem _artifact2;
	private KZSvItem _potion;
	/// <summary>
	/// The list last chosen by Inven_BuyItem or Inven_EquipItem. When _invenType matches no slot
	/// case, it keeps its previous value.
	/// </summary>
	private KZSvItem[] _invenList;

	/// <summary>
	/// Lazily loaded and cached by CreateRewordPrefab. The parent is the popup camera transform.
	/// </summary>
	private Transform rewordPrefab = null;
	private Transform rewordPrefabParent = null;
	#endregion

	/// <summary>
	/// The cash item selected in BuyShopItem before the payment window opens. PurchaseComplete
	/// grants it later.
	/// </summary>
	private ShopItem _shopSaveItem;

	// For Instant Trouble
	public bool isUnlockShow_WP = false;
	/// <summary>
	/// Each isUnlockShow flag, when true, makes Clk_CloseInven clear the matching KZItemUnlock
	/// list.
	/// </summary>
	public bool isUnlockShow_HM = false;
	public bool isUnlockShow_AM = false;
	public bool isUnlockShow_AT = false;


	#region Method
	/// <summary>
	/// Awake runs before any Start, so other objects can reach KZLobby.instance and this class has
	/// its player data before Start uses it.
	/// </summary>
	void Awake()
	{
		instance = this;

		// playerdata
		_playerData = KZPlayerData.GetInstance();
	}


	/// <summary>
	/// Every panel is initialised before any Open or Close call, since the screen switch below
	/// closes and opens them.
	/// </summary>
	void Start()
	{
		_invenType = enumKZItemType.NONE;

		_lobbyUI.Init();
		_characterUI.Init();
		_upgradeUI.Init();
		_shopUI.Init();
		_darkShopUI.Init();
		_couponUI.Init();
		_achiveUI.Init();
		_popUpUI.Init();
		_inventory.Init();
		_mapUI.Init();	

		// A player with no chosen character is sent to character select. Any other player lands in
		// the lobby, which also refreshes the top bar.
		if (_playerData.PlayerCharacterType == enumKZCHARACTER.NONE)
		{
			Clk_Charcter();
		}
		else
		{
			Clk_Lobby();
		}

		GetShopItem();

	}

	/// <summary>
	/// Re-reads the character from player data and stamps its last login. It then caches the stat
	/// and the six equipped items and writes the labels. SetLastLogin is called before any null
	/// check, so a character must already be selected. The level and star labels become empty when
	/// the stat or character is null.
	/// </summary>
	public void TopBarUpdate()
	{
		_character = _playerData.PlayerCharacter;

		_character.SetLastLogin();

		_stat = _character.GetStat();
		_weapon = _character.GetItem(enumKZItemType.WEAPON);
		_helmet = _character.GetItem(enumKZItemType.HELMET);
		_armor = _character.GetItem(enumKZItemType.ARMOR);
		_artifact1 = _character.GetItem(enumKZItemType.ARTIFACT1);
		_artifact2 = _character.GetItem(enumKZItemType.ARTIFACT2);
		_potion = _character.GetItem(enumKZItemType.POTION);


		if (_topBar != null)
		{
			if (_topBar.level != null)
			{
				_topBar.level.text = (_stat != null) ? _stat.LEVEL.ToString() : string.Empty;
			}
			if (_topBar.star != null)
			{
				_topBar.star.text = (_character != null) ? _character.totalGradeCount.ToString() : string.Empty;
			}
			if (_topBar.coin != null)
			{
				_topBar.coin.text = _playerData.Coin.ToString();
			}
			if (_topBar.jem != null)
			{
				_topBar.jem.text = _playerData.Gem.ToString();
			}
		}
	}
	#endregion


	/// <summary>
	/// Only the lobby panel is closed here, so this is meant to be reached from the lobby or from
	/// Start.
	/// </summary>
	public void Clk_Charcter()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_characterUI.Open();

		ZGSoundMgr.PlaySound("Button_click");
	}

	/// <summary>
	/// Opened from the lobby. During the tutorial it also shows the upgrade-menu tutorial step.
	/// </summary>
	public void Clk_Upgrade()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_upgradeUI.Open();

		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("UpgradeMenu", KZTutorialLobby._instance.UpgradeMenu);
		}
	}

	/// <summary>
	/// Closes every panel except the dark shop and coupon panels before opening the shop.
	/// </summary>
	public void Clk_Shop()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_characterUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();

		_shopUI.Open();
		
		ZGSoundMgr.PlaySound("Button_click");
	}

	/// <summary>
	/// Closes every other panel, including the shop and coupon, before opening the dark shop.
	/// </summary>
	public void Clk_DarkShop()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_characterUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();
		_shopUI.Close();
		_couponUI.Close();

		_darkShopUI.Open();

		ZGSoundMgr.PlaySound("Button_click");
	}

	/// <summary>
	/// Closes every other panel, including both shops, before opening the coupon panel.
	/// </summary>
	public void Clk_Coupon()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_characterUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();
		_shopUI.Close();
		_darkShopUI.Close();

		_couponUI.Open();

		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Achievement()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();
		_achiveUI.Open();

		ZGSoundMgr.PlaySound("Button_click");
	}
	/// <summary>
	/// Closes every other panel, shows the lobby and refreshes the top bar, then branches on the
	/// tutorial. The effect manager is null-checked here because Start can reach this method before
	/// that manager exists.
	/// </summary>
	public void Clk_Lobby()
	{
		if (KZUIEffect.instance != null)
		{
			KZUIEffect.instance.AllEffectDestroy();
		}

		_characterUI.Close();
		_shopUI.Close();
		_darkShopUI.Close();
		_couponUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();

		_lobbyUI.Open();

		TopBarUpdate();


		// The tutorial counter moves from step 0 to step 1 here and no further. Later returns to
		// the lobby keep showing the LobbyGo step. The click sound plays only outside the
		// tutorial.
		if (KZTutorialLobby.isTutorial)
		{
			if (KZTutorialLobby._instance.lobbyStep == 0)
			{
				// first meet Lobby
				// finished Tutorial Last Part
				KZPopup.Instance.OnOpenTutorial("LobbyStart", KZTutorialLobby._instance.LobbyStart);
				KZTutorialLobby._instance.lobbyStep++;
			}
			else if (KZTutorialLobby._instance.lobbyStep == 1)
			{
				// back to lobby, ready for select map
				KZPopup.Instance.OnOpenTutorial("LobbyGo", KZTutorialLobby._instance.LobbyGo);
			}
		}
		else
		{
			if(KZAttendEvent._instance != null)
			{
				KZAttendEvent._instance.CheckAttendEvent();
			}
            
            ZGSoundMgr.PlaySound("Button_click");

			// Two PlayerPrefs flags make a 300-gem grant happen once. A fresh install has both
			// flags "N", so it is paid and both flags become "Y". An install whose first flag is
			// already "Y" but whose second is "N" is paid once through the else branch. After
			// that, neither branch pays again.
			if (PlayerPrefs.GetString("KZGoodGamePlay", "N").Equals("N"))
			{
				KZPlayerData.GetInstance().TakeIngredient(enumKZSellType.GEM, 300);
				CreateRewordPrefab(enumKZSellType.GEM, 300);
				PlayerPrefs.SetString("KZGoodGamePlay", "Y");
				PlayerPrefs.SetString("KZGoodGamePlay2", "Y");
			}
			else
			{
				if (PlayerPrefs.GetString("KZGoodGamePlay2", "N").Equals("N"))
				{
					KZPlayerData.GetInstance().TakeIngredient(enumKZSellType.GEM, 300);
					CreateRewordPrefab(enumKZSellType.GEM, 300);
					PlayerPrefs.SetString("KZGoodGamePlay2", "Y");
				}
			}
		}
	}

	/// <summary>
	/// Opens the map. The effect manager is null-checked as in Clk_Lobby.
	/// </summary>
	public void Clk_Start()
	{
		if (KZUIEffect.instance != null)
		{
			KZUIEffect.instance.AllEffectDestroy();
		}

		_lobbyUI.Close();
		_mapUI.Open();

		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("StageSelect", KZTutorialLobby._instance.StageSelect);
		}


	}

	public void Clk_Mission()
	{
		KZQuest._instance.Clk_Day_Quest();
	}

	/// <summary>
	/// While the free-coin timer is still above zero, the ad interval manager must allow a coin
	/// video or the click is ignored. Once the timer has run out, the ad is shown without that
	/// check.
	/// </summary>
	public void Clk_FreeCoin()
	{
		if (KZFreeCoinTime.time > 0.0f)
		{
			if (AdsIntervalManager.Instance.isItPossibleToShowAds(eIntervalType.R_Video_Coin) == false)
				return;
		}

		AdsIntervalManager.Instance.PauseNow();
		// The reward is granted only when the callback reports the state "COMPLETED"; any other
		// state does nothing.
		OneWayManager.ShowAds ("2", (_placement, _state) => 
		{
			if (_state == "COMPLETED")
			{
				Debug.Log ("DKAds: Oneway Ok");
				FinishedToWatchRewardAds();
				AdsIntervalManager.Instance.RefreshAdsInterval(eIntervalType.R_Video_Coin);

				DukeManager.Instance.WatchRewardCoinVideo();
			}
		});
	}

	/// <summary>
	/// The first reward on a new calendar day resets the amount to 200. Each reward pays the
	/// current amount and then raises it by 50, so one day pays 200, 250, 300 and so on. The timer
	/// restarts at 180 seconds. The date is stored as DateTime.Today.ToString(), so the comparison
	/// uses the current culture's format.
	/// </summary>
	private void FinishedToWatchRewardAds()
	{
		var today = System.DateTime.Today.ToString();
		var freeCoinDate = PlayerPrefs.GetString("FreeCoinDate");
		
		if (today != freeCoinDate)
		{
			KZFreeCoinTime._instance.freeCoin = 200;
		}

		_playerData.TakeIngredient(enumKZSellType.COIN, KZFreeCoinTime._instance.freeCoin);
		_character.SetQuestAdd(QUEST_TYPE.GET_FREE_TIME, null);
		KZFreeCoinTime.time = 180.0f;
		KZFreeCoinTime._instance.paused = false;
		KZUIEffect.instance.FreeCoinTime(null, false);

		CreateRewordPrefab(enumKZSellType.COIN, KZFreeCoinTime._instance.freeCoin);
		KZFreeCoinTime._instance.freeCoin += 50;
		PlayerPrefs.SetString("FreeCoinDate", today);
	}

	/// <summary>
	/// The option popup is given Clk_Lobby as its close callback, which reopens the lobby panel
	/// closed here.
	/// </summary>
	public void Clk_OPtion()
	{
		KZUIEffect.instance.AllEffectDestroy();

		_lobbyUI.Close();

		KZPopup.OpenOption(Clk_Lobby);

		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_Download()
	{
		_couponUI.Clk_Download();
	}

	public void Clk_SocialAchievement()
	{
		_achiveUI.Clk_SocialAchievement();
	}

	/// <summary>
	/// Restarts every TweenScale on the object from its beginning. With no TweenScale, the loop
	/// does nothing.
	/// </summary>
	public void Clk_Select_Tween(GameObject obj)													// Select Tween
	{

		tweenScale = obj.GetComponents<TweenScale>();

		for (int i = 0; i < tweenScale.Length; i++)
		{
			tweenScale[i].ResetToBeginning();
			tweenScale[i].enabled = true;
		}
	}
	
	public void Clk_Select_Alpha(UIWidget widget)
	{
		// Toggles between two alphas: anything above 0.7 drops to 0.7, and anything else goes to
		// 1.0 (1.0 → 0.7 → 1.0).
		widget.alpha = (widget.alpha > 0.7f ? 0.7f : 1.0f);
	}


	public void Clk_Tween_Finish(GameObject obj1, GameObject obj2)									// Tween Use
	{
		// Flips each object's own active state, so calling this twice restores both.
		obj1.SetActive(!obj1.activeSelf);
		obj2.SetActive(!obj2.activeSelf);
	}

	/// <summary>
	/// Records the choice in PlayerPrefs and selects the character. In the tutorial, it gives 5
	/// potions and 50 coins and shows a tutorial step without saving here. Outside the tutorial, it
	/// finishes through SelectedCharacter.
	/// </summary>
	public void Clk_SelectOk_ZIG()
	{
		PlayerPrefs.SetString("CharacterSelected", "OK");

		_playerData.SelectCharacter(enumKZCHARACTER.ZIG);
		_characterUI.GetPlayerData();

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("Selected_Zig", KZTutorialLobby._instance.SelectedCharacter);
			_playerData.Potion += 5;
			_playerData.Coin += 50;
		}
		else
		{
			SelectedCharacter();
		}
	}

	/// <summary>
	/// Same flow as the ZIG selection, for ZAG.
	/// </summary>
	public void Clk_SelectOk_ZAG()
	{
		PlayerPrefs.SetString("CharacterSelected", "OK");
		_playerData.SelectCharacter(enumKZCHARACTER.ZAG);
		_characterUI.GetPlayerData();

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("Selected_Zag", KZTutorialLobby._instance.SelectedCharacter);
			_playerData.Potion += 5;
			_playerData.Coin += 50;
		}
		else
		{
			SelectedCharacter();
		}

		
	}

	/// <summary>
	/// Refreshes the top bar for the newly selected character, returns to the lobby and then saves
	/// the player data.
	/// </summary>
	private void SelectedCharacter()
	{
		TopBarUpdate();
		Clk_Lobby();
			
		_playerData.Save();
	}


	public void Show_LoadingBar()
	{
		KZPopup.Instance.Show_LoadingBar();
	}


	/// <summary>
	/// The slot type is set after the inventory opens, and later Buy and Equip clicks use it to
	/// find the weapon list. Only the weapon slot triggers the inventory tutorial step.
	/// </summary>
	public void Clk_ChangeWeapon()
	{
		_inventory.Open();
		_inventory.Open_Weapon_Inven();
		_invenType = enumKZItemType.WEAPON;

		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("Inventory", KZTutorialLobby._instance.Inventory);
		}
	}

	public void Clk_ChangeHelmet()
	{
		_inventory.Open();
		_inventory.Open_Helmet_Inven();
		_invenType = enumKZItemType.HELMET;

		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_ChangeArmor()
	{
		_inventory.Open();
		_inventory.Open_Armor_Inven();
		_invenType = enumKZItemType.ARMOR;

		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_ChangeAtifact1()
	{
		_inventory.Open();
		_inventory.Open_Artifact1_Inven();
		_invenType = enumKZItemType.ARTIFACT1;

		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_ChangeAtifact2()
	{
		_inventory.Open();
		_inventory.Open_Artifact2_Inven();
		_invenType = enumKZItemType.ARTIFACT2;

		ZGSoundMgr.PlaySound("Button_click");
	}

	/// <summary>
	/// Resets the slot to NONE and refreshes the upgrade panel so any newly equipped item shows. It
	/// then clears the unlock lists whose show flags are set.
	/// </summary>
	public void Clk_CloseInven()
	{
		_inventory.Close();
		_invenType = enumKZItemType.NONE;
		_upgradeUI.UpdateItemInfo();

		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("ItemUpgrade", KZTutorialLobby._instance.ItemUpgrade);
		}

		if (isUnlockShow_WP == true)
		{
			KZItemUnlock._instance._UnlockList_WP.Clear ();
		}

		if (isUnlockShow_HM == true)
		{
			KZItemUnlock._instance._UnlockList_HM.Clear ();
		}

		if (isUnlockShow_AM == true)
		{
			KZItemUnlock._instance._UnlockList_AM.Clear ();
		}

		if (isUnlockShow_AT == true)
		{
			KZItemUnlock._instance._UnlockList_AT.Clear ();
		}
	}

	// ------------ Enchant..! ---------------------

	public void Clk_EnchantWeapon()
	{
		// Tutorial check
		if (KZTutorialLobby._instance.isEnchant == true)
			return;

		// Returns at once while the tutorial enchant step is in progress. EnchantTutorial sets
		// isEnchant, so repeated weapon clicks are ignored there.
		bool max = false;
		bool evolution = false;
		bool enchantResult = false;

		Transform bg = _upgradeUI.sword.BoxBg.transform;

		_weapon = _character.GetItem(enumKZItemType.WEAPON);
		// A maxed item only shows the max popup. Otherwise, an item ready to evolve takes the
		// Evolution path with NoGem as its shortage callback, and any other item takes Enchant
		// with NoMoney. An achievement is counted only when the call returns true.
		max = _upgradeUI.EnchantMaxCheck(_upgradeUI.sword,_weapon);

		if (max == true)
		{
			EnchantMax();
		}
		else
		{
			evolution = _upgradeUI.EvolutionCheck (_upgradeUI.sword, _weapon);
			
			if (evolution == true)
			{
				enchantResult = _weapon.Evolution(NoGem, bg);

				if(enchantResult==true)
				{
				   _character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION,"EvolutionWeapon");
				}
			}
			else
			{
				enchantResult = _weapon.Enchant(NoMoney, bg);

				if(enchantResult==true)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT,"EnchantWeapon");
				}


				if (KZTutorialLobby.isTutorial)
				{
					StartCoroutine(EnchantTutorial ());
				}
			}
		}

		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();

		// During the tutorial, weapon enchanting neither saves nor reports the upgrade.
		if (KZTutorialLobby.isTutorial == false)
		{
			_playerData.Save();

			DukeManager.Instance.UpgradeItem();
		}
	}

	/// <summary>
	/// Sets isEnchant before waiting, so weapon clicks are blocked for the 2-second delay before
	/// the completion tutorial step.
	/// </summary>
	IEnumerator EnchantTutorial()
	{
		KZTutorialLobby._instance.isEnchant = true;
		yield return new WaitForSeconds(2.0f);
		KZPopup.Instance.OnOpenTutorial("ItemUpgradeComplete", KZTutorialLobby._instance.ItemUpgradeComplete);
	}

	/// <summary>
	/// Unlike the weapon handler, this reports the upgrade before trying, whatever the result or
	/// tutorial state, and it always saves.
	/// </summary>
	public void Clk_EnchantHelmet()
	{
		DukeManager.Instance.UpgradeItem();

		bool max = false;
		bool evolution = false;
		bool enchantResult = false;
		
		Transform bg = _upgradeUI.helmet.BoxBg.transform;
		
		_helmet = _character.GetItem(enumKZItemType.HELMET);
		max = _upgradeUI.EnchantMaxCheck(_upgradeUI.helmet, _helmet);
		
		if (max == true)
		{
			EnchantMax();
		}
		else
		{
			evolution = _upgradeUI.EvolutionCheck (_upgradeUI.helmet, _helmet);
			
			if (evolution == true)
			{
				enchantResult = _helmet.Evolution(NoGem, bg);

				if(enchantResult==true)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION,"EvolutionHelmet");
				}
			}
			else
			{
				enchantResult = _helmet.Enchant(NoMoney, bg);
								
				if(enchantResult==true)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT,"EnchantHelmet");
				}
			}
		}

		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();

		_playerData.Save();
	}
	
	/// <summary>
	/// Same flow as the helmet handler, applied to the armor slot.
	/// </summary>
	public void Clk_EnchantArmor()
	{
		DukeManager.Instance.UpgradeItem();

		bool max = false;
		bool evolution = false;
		bool enchantResult = false;
		
		Transform bg = _upgradeUI.armor.BoxBg.transform;
		
		_armor = _character.GetItem(enumKZItemType.ARMOR);
		max = _upgradeUI.EnchantMaxCheck(_upgradeUI.armor,_armor);
		
		if (max == true)
		{
			EnchantMax();
		}
		else
		{
			evolution = _upgradeUI.EvolutionCheck (_upgradeUI.armor, _armor);
			
			if (evolution == true)
			{
				enchantResult = _armor.Evolution(NoGem, bg);
				
				if(enchantResult==true)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION,"EvolutionArmor");
				}
			}
			else
			{
				enchantResult = _armor.Enchant(NoMoney, bg);
				
				if(enchantResult==true)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT,"EnchantArmor");
				}
			}
		}

		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();

		_playerData.Save();
	}

	// ============================= inventory ================================
	public void Inven_ButtonCheck(Transform trans)
	{
		// The hidden "ButtonStep" label picks the action: "1" buys, "2" equips, and "3" or any
		// other text does nothing. A missing child makes GetChildObj return null and this line
		// throw.
		switch (GetChildObj(trans, "ButtonStep").GetComponent<UILabel>().text)
		{
			case "1" : Inven_BuyItem(trans);		break;		// Buy Button
			case "2" : Inven_EquipItem(trans);		break;		// Equi Button
			case "3" :                              break;		// Already Have Button
		}
	}
	//
	private void Inven_BuyItem(Transform trans)					// Buy Item
	{
		// The item is matched by the hidden "Code" label. Both artifact slots share ArtifactList.
		string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		string str = string.Empty;

		switch (_invenType)
		{
			case enumKZItemType.WEAPON : _invenList = _character.WeaponList;	str = "TakeWeapon";		break;
			case enumKZItemType.HELMET : _invenList = _character.HelmetList;	str = "TakeHelmet";		break;
			case enumKZItemType.ARMOR : _invenList = _character.ArmortList;		str = "TakeArmor";		break;
			case enumKZItemType.ARTIFACT1 : _invenList = _character.ArtifactList;	str = "TakeArtifact";	break;
			case enumKZItemType.ARTIFACT2 : _invenList = _character.ArtifactList;	str = "TakeArtifact";	break;
		}

		if(_invenList!=null)
		{
			for (int i = 0; i < _invenList.Length; i++)
			{
				// Every entry with a matching Code is processed, since the loop does not stop at
				// the first match. The price type and amount come from the item's DBData.
				if(_invenList[i]!=null && code == _invenList[i].Code)
				{
					enumKZSellType sellType = this.SellType(_invenList[i].DBData.BUY_TYPE);
					int sellCnt = _invenList[i].DBData.BUY_CNT;
					
					bool buyResult = SetInvenData(sellType, sellCnt, _invenList, code);
					
					if (buyResult == true)
					{
						_inventory.inventoryUIUpdate(trans, _invenList[i], true);
						_character.SetAchievementAdd(ACHIVEMENT_TYPE.TAKE,str);
					}


					ZGSoundMgr.PlaySound("Button_click");
				}
			}
		}

		// Saves even when nothing was bought or matched.
		_playerData.Save();
	}

	private void Inven_EquipItem(Transform trans)						// Equi Item
	{
		// Equips each entry matching the code, saves, and then closes the inventory through
		// Clk_CloseInven. That plays a second click sound and, during the tutorial, shows the
		// ItemUpgrade step.
		string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;

		switch (_invenType)
		{
			case enumKZItemType.WEAPON : _invenList = _character.WeaponList;	break;
			case enumKZItemType.HELMET : _invenList = _character.HelmetList;	break;
			case enumKZItemType.ARMOR : _invenList = _character.ArmortList;		break;
			case enumKZItemType.ARTIFACT1 : _invenList = _character.ArtifactList;	break;
			case enumKZItemType.ARTIFACT2 : _invenList = _character.ArtifactList;	break;

		}

		if(_invenList!=null)
		{
			for (int i = 0; i < _invenList.Length; i++)
			{
				if(_invenList[i]!=null && code == _invenList[i].Code)
				{
					_character.SetCurrentItem(code, _invenType);
					_inventory.inventoryUIUpdate(trans, _invenList[i], false);
					ZGSoundMgr.PlaySound("Button_click");
				}
			}
		}

		_playerData.Save();
		Clk_CloseInven();
	}

	public enumKZSellType SellType(string type)							// SellType..!
	{
		// Exact, case-sensitive string match. Any unlisted string, including null, gives NONE,
		// which CheckCapital rejects without a popup.
		if (type == "COIN")	return enumKZSellType.COIN;
		else if (type == "GEM")	return enumKZSellType.GEM;
		else if (type == "STAR")	return enumKZSellType.STAR;
		else if (type == "WE01")	return enumKZSellType.WE01;
		else if (type == "WE02")	return enumKZSellType.WE02;
		else if (type == "WE03")	return enumKZSellType.WE03;
		else if (type == "HE01")	return enumKZSellType.HE01;
		else if (type == "HE02")	return enumKZSellType.HE02;
		else if (type == "HE03")	return enumKZSellType.HE03;
		else if (type == "AR01")	return enumKZSellType.AR01;
		else if (type == "AR02")	return enumKZSellType.AR02;
		else if (type == "AR03")	return enumKZSellType.AR03;
		else if (type == "AT01")	return enumKZSellType.AT01;
		else if (type == "AT02")	return enumKZSellType.AT02;
		else if (type == "AT03")	return enumKZSellType.AT03;
		else if (type == "ZERO")	return enumKZSellType.ZERO;
		else return enumKZSellType.NONE;
	}
	//
	// =================================== Shop ==============================================
	private void GetShopItem ()
	{
		// Called at the end of Start so BuyShopItem can match clicked codes against this array.
		if (shopGrid != null)
		{
			shopItem = shopGrid.GetComponent<KZShopGrid> ().images;
		}
	}

	#region XsollaConnector Callback Event

	private void OnXCProductPurchased(string _access_token, string _status, string _user_id, string _invoice)
	{
		// Only status "done" for a token the connector knows, and not already paid, grants
		// anything. Every other status is ignored.
		if (_status == "done")
		{
			if (Belbevio.XsollaConnector.Instance.transactions_.ContainsKey (_access_token) == false)
				return;

			var sku = Belbevio.XsollaConnector.Instance.transactions_ [_access_token].sku_;

			// The per-token complete_to_pay_ flag makes a repeated callback for the same token
			// grant nothing. It is set only after OnComplete has added the gems.
			if (Belbevio.XsollaConnector.Instance.transactions_[_access_token].complete_to_pay_ == true)
			{
				return;																		// Duplication payment - prevention
			}

			OnComplete(sku);
			Belbevio.XsollaConnector.Instance.transactions_[_access_token].complete_to_pay_ = true;

			string code = string.Empty;

			// An SKU outside these five leaves code empty for the report below.
			switch (sku)
			{
			case "com.meldeto.knightzero.gem1":
				code = "jewel_150";
				break;
			case "com.meldeto.knightzero.gem2":
				code = "jewel_464";
				break;
			case "com.meldeto.knightzero.gem3":
				code = "jewel_1605";
				break;
			case "com.meldeto.knightzero.gem4":
				code = "jewel_8475";
				break;
			case "com.meldeto.knightzero.gem5":
				code = "jewel_18150";
				break;
			}

			DukeManager.Instance.OnPurchase (code, 					
				_access_token,
				sku,
				Belbevio.XsollaConnector.Instance.vc_packages_[sku].sku_,		// package code
				Belbevio.XsollaConnector.Instance.vc_packages_[sku].price_,
				Belbevio.XsollaConnector.Instance.vc_packages_[sku].amount_);
		}
		else
		{
		}
	}
	#endregion

	/// <summary>
	/// Each of the five SKUs adds its fixed gem amount; for example, the first adds 150. Any other
	/// ID adds nothing. The save and top-bar refresh run only while a lobby instance exists.
	/// </summary>
	public void OnComplete(string ID)
	{
		if ("com.meldeto.knightzero.gem1".Equals(ID))
		{
			KZPlayerData.GetInstance().Gem += 150;
		}
		else if ("com.meldeto.knightzero.gem2".Equals(ID))
		{
			KZPlayerData.GetInstance().Gem += 464;
		}
		else if ("com.meldeto.knightzero.gem3".Equals(ID))
		{
			KZPlayerData.GetInstance().Gem += 1605;
		}
		else if ("com.meldeto.knightzero.gem4".Equals(ID))
		{
			KZPlayerData.GetInstance().Gem += 8475;
		}
		else if ("com.meldeto.knightzero.gem5".Equals(ID))
		{
			KZPlayerData.GetInstance().Gem += 18150;
		}

		if (instance != null)
		{
			KZPlayerData.GetInstance().Save();

			// 상단바 갱신.
			instance.TopBarUpdate();
		}
	}

	// Buy Coin, Jem..!!
	public void BuyShopItem(Transform trans)
	{
		// Finds the shop entry by the clicked item's "Code" label and stops at the first match.
		string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;

		if (shopGrid != null)
		{
			for (int i = 0; i < shopItem.Length; i++)
			{
				if (shopItem[i].code == code)
				{
					// Only the whole part of the price is charged; a price of "1500.00" splits
					// into "1500" and charges 1500. int.Parse throws on text that is not a number.
					string[] arrSplit = shopItem[i].price.Split('.');

					// Cash items are remembered for PurchaseComplete. On SDK level 21 and above,
					// the payment window opens with the code lower-cased.
					if (shopItem[i].sellType == enumKZSellType.CASH)
					{
						this._shopSaveItem = shopItem[i];
						if (Belbevio.XsollaConnector.getSDKInt() < 21)
						{ // ICS UNDER
						}
						else
						{ // ICS OVER
							// Removing the handler before adding it keeps exactly one
							// subscription, however many times a cash item is clicked.
							Belbevio.XsollaConnector.Instance.OnResult -= OnXCProductPurchased;
							Belbevio.XsollaConnector.Instance.OnResult += OnXCProductPurchased;

							Belbevio.XsollaConnector.Instance.OpenPaymentVirtualCurrencyPackage(shopItem[i].code.ToLower());
						}
					}
					else
					{
						SetShopData(shopItem[i].provideType, int.Parse(shopItem[i].quan), shopItem[i].sellType, int.Parse(arrSplit[0]));
					}
					break;
				}
			}
		}
	}

	public void BuyDarkShopItem (Transform trans)
	{
		// The item code doubles as the provided type through SellType (a code such as "WE01" gives
		// that piece). money_type and total_value give the price.
		KZSvDarkShopData[] darkShopItem = KZDarkShopGrid._darkShopList;
 		Transform obj = null;
		string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		
		if (darkShopGrid != null)
		{
			for (int i = 0; i < darkShopItem.Length; i++)
			{
				if (darkShopItem[i].item == code)
				{
					bool buyResult = SetShopData(SellType(darkShopItem[i].item), darkShopItem[i].cnt, SellType(darkShopItem[i].money_type), darkShopItem[i].total_value);
					
					// After a successful buy, the price and buy-button parts are hidden, the entry
					// is marked bought and the owned count is refreshed. GetChildObj finds only
					// active children, so parts already hidden are skipped.
					if (buyResult == true)
					{
						obj = GetChildObj (trans, "ButtonCoin");
						if (obj != null)							
						{
							obj.GetComponent<UISprite>().gameObject.SetActive (false);
						}
						obj = GetChildObj (trans, "ButtonGem");
						if (obj != null)							
						{
							obj.GetComponent<UISprite>().gameObject.SetActive (false);
						}
						obj = GetChildObj (trans, "Button_Shadow");
						if (obj != null)							
						{
							obj.GetComponent<UISprite>().gameObject.SetActive (false);
						}
						obj = GetChildObj (trans, "Price");
						if (obj != null)							
						{
							obj.GetComponent<UILabel>().gameObject.SetActive (false);
						}
						obj = GetChildObj (trans, "SellType");
						if (obj != null)							
						{
							obj.GetComponent<UISprite>().gameObject.SetActive (false);
						}

						darkShopItem[i].isBuy = true;
						
						obj = GetChildObj(trans, "Own Quan");
						if (obj != null)							
						{
							obj.GetComponent<UILabel>().text = GetPieceQuan(code).ToString();
						}

						_playerData.Save();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns the owned count of a piece code. Any code not listed, including "COIN" or "GEM",
	/// gives 0.
	/// </summary>
	public int GetPieceQuan(string type)
	{
		int quan = 0;

		switch (type)
		{
		case "WE01":	quan = _playerData.We01;	break;
		case "WE02":	quan = _playerData.We02;	break;
		case "WE03":	quan = _playerData.We03;	break;
		case "HE01":	quan = _playerData.He01;	break;
		case "HE02":	quan = _playerData.He02;	break;
		case "HE03":	quan = _playerData.He03;	break;
		case "AR01":	quan = _playerData.Ar01;	break;
		case "AR02":	quan = _playerData.Ar02;	break;
		case "AR03":	quan = _playerData.Ar03;	break;
		case "AT01":	quan = _playerData.At01;	break;
		case "AT02":	quan = _playerData.At02;	break;
		case "AT03":	quan = _playerData.At03;	break;
		case "ZERO":	quan = _playerData.Zero;	break;
		}

		return quan;
	}

	//
	public void PurchaseComplete()
	{
		// Grants the remembered cash item at price 0, which CheckCapital accepts for CASH.
		// _shopSaveItem must have been set by BuyShopItem first.
		SetShopData(_shopSaveItem.provideType, int.Parse(_shopSaveItem.quan), _shopSaveItem.sellType, 0);
	}
	public void PurchaseFail()
	{
	}

	/// <summary>
	/// The spend happens first inside CheckCapital, which also shows the shortage popup. The reward
	/// is given only when that succeeds.
	/// </summary>
	private bool SetShopData (enumKZSellType provideType, int provideCnt, enumKZSellType sellType, int sellCnt)
	{
		// true or false
		bool buyResult = false;

		buyResult = CheckCapital(sellType, sellCnt);

		if (buyResult == true)
		{
			if(provideType == enumKZSellType.COIN)
			{
				DukeManager.Instance.BuyCoin();
			}
			// Piece purchases are reported by the currency paid (sellType), not by the item
			// received.
			if(sellType==enumKZSellType.AR01 || sellType == enumKZSellType.AR02 || sellType == enumKZSellType.AR03 ||
			   sellType==enumKZSellType.AT01 || sellType == enumKZSellType.AT02 || sellType == enumKZSellType.AT03 ||
			   sellType==enumKZSellType.HE01 || sellType == enumKZSellType.HE02 || sellType == enumKZSellType.HE03 ||
			   sellType==enumKZSellType.WE01 || sellType == enumKZSellType.WE02 || sellType == enumKZSellType.WE03 || sellType == enumKZSellType.PIECE)
			{
				DukeManager.Instance.BuySilverPiece();
			}

			_playerData.TakeIngredient(provideType, provideCnt);

			// The reward popup also refreshes the top bar and saves; the calls below repeat this
			// after the shop panel updates.
			CreateRewordPrefab(provideType, provideCnt);

			_shopUI.ShopUIUpdate ();
			TopBarUpdate ();

			_playerData.Save();
		}

		return buyResult;
	}

	//
	private bool SetInvenData(enumKZSellType sellType, int sellCnt, KZSvItem[] itemList, string code)
	{
		// true or false
		bool buyResult = false;

		// Spends first. Then every matching item is marked bought and a BUY_OK popup opens per
		// match. This method does not save; Inven_BuyItem saves afterwards.
		buyResult = CheckCapital(sellType, sellCnt);

		if (buyResult == true)
		{
			for (int i = 0; i < itemList.Length; i++)
			{
				if(itemList[i]!=null && code == itemList[i].Code)
				{
					itemList[i].isBuy = true;
					PopUpMessageOpen(enumKZPOPUPTYPE.BUY_OK);
				}
			}

			TopBarUpdate ();
			_inventory.UpdatePiece();
		}

		return buyResult;
	}

	//
	public void OnFinishedRewardAdsPortion()
	{
		// Reward for a completed potion ad: 10 potions, a reward popup, shop and top-bar refresh,
		// then a save.
		_playerData.TakeIngredient(enumKZSellType.POTION, 10);

		CreateRewordPrefab(enumKZSellType.POTION, 10);

		_shopUI.ShopUIUpdate ();
		TopBarUpdate ();

		_playerData.Save();
	}

	/// <summary>
	/// Checks and deducts in one step. Example: with 120 coins and a price of 100, it returns true
	/// and leaves 20; with a price of 130, it opens NO_MONEY and returns false. CASH always passes
	/// with no deduction. STAR only compares against totalGradeCount and deducts nothing. A type
	/// not listed returns false with no popup.
	/// </summary>
	public bool CheckCapital(enumKZSellType sellType, int sellCnt)
	{
		bool buyResult = false;
		
		switch (sellType)
		{
		case enumKZSellType.CASH :
			buyResult = true;
			break;
		case enumKZSellType.COIN :
			if (_playerData.Coin >= sellCnt)
			{
				buyResult = true;
				_playerData.Coin -= sellCnt;
			}
			else
			{
				NoMoney();				
			}
			break;
		case enumKZSellType.GEM :
			if (_playerData.Gem >= sellCnt)
			{
				buyResult = true;
				_playerData.Gem -= sellCnt;
			}
			else
			{
				NoGem();
			}
			break;
		case enumKZSellType.STAR :
			if (_character.totalGradeCount >= sellCnt)
			{
				buyResult = true;
			}
			else
			{
				NoStar();
			}
			break;

		case enumKZSellType.WE01 :
			if (_playerData.We01 >= sellCnt)
			{
				buyResult = true;
				_playerData.We01 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_WE01);
			}
			break;
		case enumKZSellType.WE02 :
			if (_playerData.We02 >= sellCnt)
			{
				buyResult = true;
				_playerData.We02 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_WE02);
			}
			break;
		case enumKZSellType.WE03 :
			if (_playerData.We03 >= sellCnt)
			{
				buyResult = true;
				_playerData.We03 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_WE03);
			}
			break;
		case enumKZSellType.HE01 :
			if (_playerData.He01 >= sellCnt)
			{
				buyResult = true;
				_playerData.He01 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_HE01);
			}
			break;
		case enumKZSellType.HE02 :
			if (_playerData.He02 >= sellCnt)
			{
				buyResult = true;
				_playerData.He02 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_HE02);
			}
			break;
		case enumKZSellType.HE03 :
			if (_playerData.He03 >= sellCnt)
			{
				buyResult = true;
				_playerData.He03 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_HE03);
			}
			break;
		case enumKZSellType.AR01 :
			if (_playerData.Ar01 >= sellCnt)
			{
				buyResult = true;
				_playerData.Ar01 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AR01);
			}
			break;
		case enumKZSellType.AR02 :
			if (_playerData.Ar02 >= sellCnt)
			{
				buyResult = true;
				_playerData.Ar02 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AR02);
			}
			break;
		case enumKZSellType.AR03 :
			if (_playerData.Ar03 >= sellCnt)
			{
				buyResult = true;
				_playerData.Ar03 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AR03);
			}
			break;
		case enumKZSellType.AT01 :
			if (_playerData.At01 >= sellCnt)
			{
				buyResult = true;
				_playerData.At01 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AT01);
			}
			break;
		case enumKZSellType.AT02 :
			if (_playerData.At02 >= sellCnt)
			{
				buyResult = true;
				_playerData.At02 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AT02);
			}
			break;
		case enumKZSellType.AT03 :
			if (_playerData.At03 >= sellCnt)
			{
				buyResult = true;
				_playerData.At03 -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_AT03);
			}
			break;

		case enumKZSellType.ZERO :
			if (_playerData.Zero >= sellCnt)
			{
				buyResult = true;
				_playerData.Zero -= sellCnt;
			}
			else
			{
				NoMaterial(enumKZPOPUPTYPE.NO_ZERO);
			}
			break;			
		}
	
		return buyResult;
	}

	/// <summary>
	/// Same comparisons as CheckCapital, but it never deducts or opens a popup, so callers can test
	/// affordability first.
	/// </summary>
	public bool isPossibleCapital(enumKZSellType sellType, int sellCnt)				// For Optional Shop, System Purchase
	{
		bool isPossible = false;

		switch (sellType)
		{
		case enumKZSellType.CASH :
			isPossible = true;
			break;
		case enumKZSellType.COIN :
			if (_playerData.Coin >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.GEM :
			if (_playerData.Gem >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.STAR :
			if (_character.totalGradeCount >= sellCnt)
			{
				isPossible = true;
			}
			break;
			
		case enumKZSellType.WE01 :
			if (_playerData.We01 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.WE02 :
			if (_playerData.We02 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.WE03 :
			if (_playerData.We03 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.HE01 :
			if (_playerData.He01 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.HE02 :
			if (_playerData.He02 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.HE03 :
			if (_playerData.He03 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AR01 :
			if (_playerData.Ar01 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AR02 :
			if (_playerData.Ar02 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AR03 :
			if (_playerData.Ar03 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AT01 :
			if (_playerData.At01 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AT02 :
			if (_playerData.At02 >= sellCnt)
			{
				isPossible = true;
			}
			break;
		case enumKZSellType.AT03 :
			if (_playerData.At03 >= sellCnt)
			{
				isPossible = true;
			}
			break;
			
		case enumKZSellType.ZERO :
			if (_playerData.Zero >= sellCnt)
			{
				isPossible = true;
			}
			break;			
		}

		return isPossible;
	}


	// Inven :: Button Change by purchase..!
	private void ChangeButtonByBuy (Transform buyButton, Transform equiButton, Transform equippedButton)
	{
		// Shows only the equip button, for an item that has just been bought.
		buyButton.gameObject.SetActive (false);
		equiButton.gameObject.SetActive (true);
		equippedButton.gameObject.SetActive (false);
	}

	// Achieve
	public void Achieve_Receive (Transform trans)
	{
		string buffCode = GetChildObj (trans, "Code").GetComponent<UILabel> ().text;
		// The reward amount is read from the row's label text, and int.Parse throws if that text
		// is not a number.
		int buffReword = int.Parse(GetChildObj (trans, "Reword").GetComponent<UILabel> ().text);

		KZSvAchievement achieve = _character.GetAchieve(buffCode);
		if (achieve == null) return;

		int buffClear = achieve.ClearStep(buffCode);		
		int buffReceive = achieve.ReceiveStep;
		string buffRewardType = achieve.RewordType (buffCode);

		enumKZSellType type = enumKZSellType.NONE;
		
		if (achieve != null)
		{
			if (buffReword > 0)
			{
				// Pays only a positive reward whose cleared step is beyond the received step. For
				// example, clear step 3 with receive step 2 pays, and equal steps pay nothing.
				if (buffClear > buffReceive)
				{
					type = _playerData.ReturnSellType (buffRewardType);
					
					_playerData.TakeIngredient (type, buffReword);
					_character.SetAchieveReceive (buffCode);
					
					_achiveUI.rewordReceived (trans, achieve);
					
					CreateRewordPrefab (type, buffReword);
				}
			}
		}
		
	}
	//
	
	// Map..
	public void Clk_Stage1 ()
	{
		// Opens the stage popup for stage 1. Only stage 1 shows the GameStart tutorial step.
		_mapUI.OpenPopUp(1);

		if (KZTutorialLobby.isTutorial)
		{
			KZPopup.Instance.OnOpenTutorial("GameStart", KZTutorialLobby._instance.GameStart);
		}
	}

	public void Clk_Stage2 ()
	{
		_mapUI.OpenPopUp(2);
	}

	public void Clk_Stage3 ()
	{
		_mapUI.OpenPopUp(3);
	}

	public void Clk_Stage4 ()
	{
		_mapUI.OpenPopUp(4);
	}

	public void Clk_Stage5 ()
	{
		_mapUI.OpenPopUp(5);
	}

	public void Clk_Stage6 ()
	{
		_mapUI.OpenPopUp(6);
	}

	public void Clk_Stage7 ()
	{
		_mapUI.OpenPopUp(7);
	}

	public void Clk_Stage8 ()
	{
		_mapUI.OpenPopUp(8);
	}

	public void Clk_Stage9 ()
	{
		_mapUI.OpenPopUp(9);
	}

	public void Clk_Stage10 ()
	{
		_mapUI.OpenPopUp(10);
	}

	public void Clk_NextMap ()
	{
		int buffRound = 0;

		// Wraps past MAP_MAX_COUNT back to map 1. An even target map gets round 0 and an odd one
		// gets round 1; for example, current map 1 gives map 2, round 0.
		int buffMap = _character.CurrentMap + 1;		// next number..!
		
		if (buffMap > KZPlayerData.MAP_MAX_COUNT)
		{
			buffMap = 1;
		}
		
		if (buffMap != 0 && buffMap%2 == 0)
		{
			buffRound = 0;
		}
		else
		{
			buffRound = 1;
		}
		
		_mapUI.MapStageUpdate(buffMap, buffRound);
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_BeforeMap ()
	{
		int buffRound = 0;
		
		// Wraps below 1 to MAP_MAX_COUNT. An even target map gets round -1 and an odd one gets
		// round 0; for example, current map 3 gives map 2, round -1.
		int buffMap = _character.CurrentMap - 1;		// before number..!
		
		if (buffMap < 1)
		{
			buffMap = KZPlayerData.MAP_MAX_COUNT;
		}
		
		if (buffMap != 0 && buffMap%2 == 0)
		{
			buffRound = -1;
		}
		else
		{
			buffRound = 0;
		}
		
		_mapUI.MapStageUpdate(buffMap, buffRound);
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Normal ()
	{
		// Difficulty levels are passed as 1, 2 and 3 for Normal, Hard and Hell.
		_mapUI.SelectLevel(1);
	}
	public void Clk_Hard ()
	{
		_mapUI.SelectLevel(2);
	}
	public void Clk_Hell ()
	{
		_mapUI.SelectLevel(3);
	}

	public void Clk_Go ()
	{
		KZUIEffect.instance.AllEffectDestroy();

		// Lobby resources are released before the map panel starts play.
		HRResourceManager.Unloaded("Lobby");

		_mapUI.GoToPlay();

		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_CloseStagePopUp ()
	{
		_mapUI.ClosePopUp();

		// Tells the pause handler that the map is the active screen again after the stage popup
		// closes.
		KZPause._instance.CallBackProcess(LOBBY_TYPE.MAP);

		ZGSoundMgr.PlaySound("Button_click");
	}
	
	
	// =================================================
	public void Clk_Help_Control ()
	{
		KZHelp._instance.Open_Control();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Help_Piece ()
	{
		KZHelp._instance.Open_Piece();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Help_Item ()
	{
		KZHelp._instance.Open_Item();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Help_Stage ()
	{
		KZHelp._instance.Open_Stage();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	public void Clk_Help_Level ()
	{
		KZHelp._instance.Open_Level();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	/// <summary>
	/// The prefab and parent are looked up once and cached. Each call spawns a new reward object,
	/// refreshes the top bar, saves and plays the receive sound. If the prefab is not found,
	/// nothing is shown and nothing is saved.
	/// </summary>
	public void CreateRewordPrefab (enumKZSellType type, int reword)
	{		
		if (rewordPrefab == null)
		{
			rewordPrefab = ZGDataContainer.GetPrefab ("Reword");
		}
		if (rewordPrefabParent == null)
		{
			rewordPrefabParent = KZPopup.Instance.CameraTrs;
		}
		if (rewordPrefab != null)
		{
			KZReword buffReword = KZUTIL.Instantiate<KZReword>(rewordPrefab, rewordPrefabParent);
			
			buffReword.Show_Reword (type, reword);
			
			TopBarUpdate();
			
			_playerData.Save();
			
			ZGSoundMgr.PlaySound("Receive");
		}
	}
	
	// ------  PopUpMessage...!
	public void PopUpMessageClose()
	{
		_popUpUI.Close();
		
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	// no capital
	private void NoMoney()
	{
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_MONEY);
	}
	
	private void NoGem()
	{
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_GEM);
	}
	
	private void NoStar()
	{
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_STAR);
	}
	
	// enchant max
	private void EnchantMax()
	{
		PopUpMessageOpen(enumKZPOPUPTYPE.ENCHANT_MAX);
	}

	private void NoMaterial(enumKZPOPUPTYPE type)
	{
		PopUpMessageOpen(type);
	}
	
	public void PopUpMessageOpen(enumKZPOPUPTYPE type)
	{
		// The pause handler is told a lobby popup is open before the text is set.
		KZPause._instance.CallBackProcess(LOBBY_TYPE.LOBBY_POPUP);
		
		string message = string.Empty;
		string ok = string.Empty;
		
		switch (type)
		{
		case enumKZPOPUPTYPE.NO_MONEY:
			message = ZGLocalize.Text("ID_NOT_MONEY");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_GEM:
			message = ZGLocalize.Text("ID_NOT_GEM");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_STAR:
			message = ZGLocalize.Text("ID_NOT_STAR");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.ENCHANT_MAX:
			message = ZGLocalize.Text("ID_ENCHANT_MAX");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.BUY_OK:
			message = ZGLocalize.Text("ID_BUY_OK");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_WE01:
			message = ZGLocalize.Text("ID_NOT_WE01");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_WE02:
			message = ZGLocalize.Text("ID_NOT_WE02");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_WE03:
			message = ZGLocalize.Text("ID_NOT_WE03");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_HE01:
			message = ZGLocalize.Text("ID_NOT_HE01");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_HE02:
			message = ZGLocalize.Text("ID_NOT_HE02");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_HE03:
			message = ZGLocalize.Text("ID_NOT_HE03");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AR01:
			message = ZGLocalize.Text("ID_NOT_AR01");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AR02:
			message = ZGLocalize.Text("ID_NOT_AR02");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AR03:
			message = ZGLocalize.Text("ID_NOT_AR03");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AT01:
			message = ZGLocalize.Text("ID_NOT_AT01");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AT02:
			message = ZGLocalize.Text("ID_NOT_AT02");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NO_AT03:
			message = ZGLocalize.Text("ID_NOT_AT03");
			ok = ZGLocalize.Text("ID_OK");
			break;
			
		case enumKZPOPUPTYPE.NO_ZERO:
			message = ZGLocalize.Text("ID_NOT_ZERO");
			ok = ZGLocalize.Text("ID_OK");
			break;
		case enumKZPOPUPTYPE.NOT_SELECTED_LEVEL:
			message = ZGLocalize.Text("ID_NOT_SELECTED_LEVEL");
			ok = ZGLocalize.Text("ID_OK");
			break;
		// Any type without a case leaves both labels empty but still opens the popup.
		default:
			break;
		}
		
		KZUIEffect.instance.AllEffectDestroy();
		
		_popUpUI.messageLabel.text = message;
		_popUpUI.okLabel.text = ok;
		
		_popUpUI.Open();
	}
	
	// Child found
	public Transform GetChildObj(Transform source, string strName)
	{
		// Unity's GetComponentsInChildren includes the source itself and, with no argument, only
		// active objects. The first name match in that order is returned, or null when none
		// matches.
		Transform[] buffChildTrans = source.GetComponentsInChildren<Transform>();
		Transform trans = null;
		
		foreach (Transform child in buffChildTrans)
		{
			if (child.name == strName)
			{
				trans = child;
				break;
			}
		}
		
		return trans;
	}		
}
