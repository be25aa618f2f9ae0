/*
 * Bootstraps the game once at startup. Start initializes and loads the player data, then fills any
 * missing item slots from the item database. It keeps this object alive across scene loads, then
 * either plays the opening cartoon or loads MainMenu with the main BGM. Each frame, Update pops
 * the newest close action from KZEscapeClass when Escape is pressed and runs it.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;


public class KZDataGroup : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {

        Init();

        DontDestroyOnLoad(gameObject);

        if (KZCartoon.IsOpeningCartoon)
        {
            KZCartoon.OpeningCartoon();
        }
        else
        {
            KZLoading.LoadLevel("MainMenu");
            ZGSoundMgr.ChangeBGMSound("bgm_main");
        }
    }

    void Init()
    {
        KZPlayerData pd = KZPlayerData.GetInstance();

        if(pd != null)
        {

            // The order matters here. Load brings in the saved state after Init, and
            // VerifyItemData then works on the characters that Load produced.
            pd.Init();
            pd.Load();
            VerifyItemData();
        }

        pd.AlwaysInit();
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Action a = KZEscapeClass.Pop();
            if (a != null)
                a();
        }
    }

    /// <summary>
    /// Gives each character every database item it is missing. SWORD items go only to ZIG's weapon
    /// list and SPEAR items only to ZAG's. HELMET, ARMOR and ARTIFACT items go to every character.
    /// Index values that match neither case keep the previously chosen character. Item types are
    /// upper-cased before matching, so "sword" counts as SWORD and is also stored upper-cased.
    /// </summary>
    void VerifyItemData()
    {
        KZSvCharacter character = null;
        for (int i = 0; i < (int)enumKZCHARACTER.MAX; i++)
        {
            switch (i)
            {
                case (int)enumKZCHARACTER.ZIG:
                    character = KZPlayerData.GetInstance().GetCharacter(enumKZCHARACTER.ZIG);
                    break;
                case (int)enumKZCHARACTER.ZAG:
                    character = KZPlayerData.GetInstance().GetCharacter(enumKZCHARACTER.ZAG);
                    break;
            }

            for (int j = 0; j < ZGDataContainer.ItemDB.Length; j++)
            {
                KZSvItem[] data = null;
                string itemType = ZGDataContainer.ItemDB[j].TYPE.ToUpper();
                switch(itemType)
                {
                     case "SWORD":
                        if (i == (int)enumKZCHARACTER.ZIG)
                            data = character._weaponList;
                        break;
                     case "SPEAR":
                        if (i == (int)enumKZCHARACTER.ZAG)
                            data = character._weaponList;
                        break;
                     case "HELMET":
                        data = character._helmetList;
                        break;
                     case "ARMOR":
                        data = character._armorList;
                        break;
                     case "ARTIFACT":
                        data = character._artifactList;
                        break;
                }

                if (data != null)
                {
                    if (FindUserItem(data, ZGDataContainer.ItemDB[j].CODE) == null)
                    {
                        AddItem(data, ZGDataContainer.ItemDB[j].CODE, itemType, ZGDataContainer.ItemDB[j].REQUIRE_STAR);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Linear search by Code that skips null slots. It returns null when no slot matches.
    /// </summary>
    KZSvItem FindUserItem(KZSvItem[] item, string code)
    {
        for(int i = 0; i < item.Length; i++)
        {
            if (item[i] == null) continue;
            if (item[i].Code.Equals(code))
            {
                return item[i];
            }
		}
        return null;
    }

    /// <summary>
    /// Writes the item into the first slot that is null or has an empty Code. For example, with [A,
    /// null, B] the item goes to index 1. A reused empty-code slot keeps its other fields. If every
    /// slot already holds a code, nothing is added.
    /// </summary>
    void AddItem(KZSvItem[] item, string code, string type, int require_star)
    {
		for(int i=0; i < item.Length; i++)
		{
			if(item[i]  == null)
			{
				item[i] = new KZSvItem();
				item[i].Code = code;
				item[i].Type = type;
                item[i].Require_Star = require_star;
				break;
			}

			if(string.IsNullOrEmpty(item[i].Code))
			{
                item[i].Code = code;
                item[i].Type = type;
                item[i].Require_Star = require_star;
                break;
			}
		}
    }
}
