/*
 * Renders the equipment upgrade panel and formats single item cards for both this panel and the
 * inventory grid. UpdateItemInfo refreshes player data, fills the character preview and splits
 * each stat into a level-based base value and an item bonus. It then formats the five equipped
 * slots. ItemUI_InfoSetting switches on isInven. Inventory mode shows the buy price, star lock,
 * unlock effects and equip button state. Upgrade mode shows the stat value and either an enchant
 * or an evolution cost, chosen by EnchantMaxCheck and EvolutionCheck.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class KZLobby_Upgrade : KZLobby_Base
{
    public UISprite head;
    public Transform player;
    public SpriteRenderer playerHelmet;
    public SpriteRenderer playerArmor;
    public SpriteRenderer playerWeapon;
    public UILabel attLabel;
    public UILabel conLabel;
    public UILabel defLabel;
    public UILabel invenTitelLabel;
    public UILabel attPlayer;
    public UILabel conPlayer;
    public UILabel defPlayer;
    public UILabel attItem;
    public UILabel conItem;
    public UILabel defItem;
    public ItemUISet sword;
    public ItemUISet helmet;
    public ItemUISet armor;
    public ItemUISet artifact1;
    public ItemUISet artifact2;
    public UILabel tuto3Label;
    public UILabel tuto5Label;
    public UILabel tuto5Price;
    
    static Dictionary<string, int> itemCountTable = null;
    
    public override void Init()
    {
        Close();
    }

    public override void Start()
    {
        UpdateItemInfo();
    }

    public void UpdateItemInfo()
    {
        // Reports the panel to KZPause first. GetPlayerData must then run before _weapon, _stat,
        // _character or the artifact fields are read below.
        KZPause._instance.CallBackProcess(LOBBY_TYPE.UPGRADE);

        GetPlayerData();

        // Without player data nothing is updated and the panel keeps its previous contents.
        if (_playerData != null)
        {
            // Any character type other than ZIG gets the zag portrait.
            if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZIG) head.spriteName = "profile_zig";
            else head.spriteName = "profile_zag";

            player.gameObject.SetActive(true);
            // Preview equipment sprites are looked up by item code, the same key the cards use for
            // sprite names.
            playerHelmet.sprite = ZGDataContainer.GetSprite(_helmet.Code);
            playerArmor.sprite = ZGDataContainer.GetSprite(_armor.Code);
            playerWeapon.sprite = ZGDataContainer.GetSprite(_weapon.Code);
            attLabel.text = ZGLocalize.Text("ID_ATT");
            conLabel.text = ZGLocalize.Text("ID_CON");
            defLabel.text = ZGLocalize.Text("ID_DEF");
            invenTitelLabel.text = ZGLocalize.Text("ID_INVENTORY");

            attPlayer.text = KZCalculation.GetPlayerAtt(_stat.LEVEL).ToString();
            // Each bonus row shows total minus the base value for the current level. For example,
            // a base attack of 10 and a total of 25 shows 10 and "+ 15".
            attItem.text = "+ " + (_character.TotalAttack() - KZCalculation.GetPlayerAtt(_stat.LEVEL)).ToString();
            conPlayer.text = KZCalculation.GetPlayerHP(_stat.LEVEL).ToString();
            conItem.text = "+ " + (_character.MaxHP - KZCalculation.GetPlayerHP(_stat.LEVEL)).ToString();
            defPlayer.text = KZCalculation.GetPlayerDef(_stat.LEVEL).ToString();
            defItem.text = "+ " + (_character.TotalDefence() - KZCalculation.GetPlayerDef(_stat.LEVEL)).ToString();

            // isInven defaults to false here, so these cards get enchant and evolution controls
            // instead of buy and equip state.
            ItemUI_InfoSetting(sword, _weapon, _weaponDBDBData);
            ItemUI_InfoSetting(helmet, _helmet, _helmetDBDBData);
            ItemUI_InfoSetting(armor, _armor, _armorDBDBData);

            // An artifact slot with an empty code hides its whole card. Otherwise the card is
            // reactivated before it is filled, since an earlier refresh may have hidden it.
            if (string.IsNullOrEmpty(_artifact1.Code))
            {
                ArtifactDisable(artifact1);
            }
            else
            {
                ArtifactDisable(artifact1, true);
                ItemUI_InfoSetting(artifact1, _artifact1, _artifact1DBDBData);
            }
            if (string.IsNullOrEmpty(_artifact2.Code))
            {
                ArtifactDisable(artifact2);
            }
            else
            {
                ArtifactDisable(artifact2, true);
                ItemUI_InfoSetting(artifact2, _artifact2, _artifact2DBDBData);
            }
        }
    }
    //UI 정보 표시
    public void ItemUI_InfoSetting(ItemUISet itemUI, KZSvItem itemData, ZGExcelData_Item DBData, bool isInven = false, bool isPurchased = false)
    {
        // defaultGrade is the item's MAX_GRADE and decides how many stars are visible;
        // currentGrade decides how many of those are filled. The equipped codes are set per item
        // type below and later compared by InvenButtonCheck.
        int defaultGrade = 0;
        int currentGrade = 0;
        string equippedCode1 = string.Empty;
        string equippedCode2 = string.Empty;
        
        // With no table row the whole card is left as it was, including lock and tutorial state
        // from any item shown there before.
        if (DBData != null)
        {
            itemUI.Code.text = itemData.Code;
            itemUI.Sprite.spriteName = itemData.Code;     //Sprite name은 Code와 같음
            defaultGrade = DBData.MAX_GRADE;
            currentGrade = itemData.CurrentGrade;
            // Example: MAX_GRADE 5 and CurrentGrade 3 show stars 0 to 4. Stars 0 to 2 use
            // stage_star, stars 3 and 4 use stage_star2, and any star past index 4 is hidden. Null
            // entries in GradeStar are skipped.
            for (int i = 0; i < itemUI.GradeStar.Length; i++)
            {
                if (itemUI.GradeStar[i] != null)
                {
                        if (i < defaultGrade)
                        {
                            itemUI.GradeStar[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            itemUI.GradeStar[i].gameObject.SetActive(false);
                        }
                        if (i < currentGrade)
                        {
                            itemUI.GradeStar[i].GetComponent<UISprite>().spriteName = "stage_star";
                        }
                        else
                        {
                            itemUI.GradeStar[i].GetComponent<UISprite>().spriteName = "stage_star2";
                        }
                    
                }
            }
            
            Color tmpColor = Color.white;
            // The name colour follows the current grade from 1 to 7. Grade 1 and any value outside
            // that range fall back to white.
            switch (currentGrade)
            {
                case 1:
                    tmpColor = Color.white;
                    break;
                case 2:
                    tmpColor = new Color(0.09f, 0.77f, 0.99f, 1.0f);
                    break;
                case 3:
                    tmpColor = Color.yellow;
                    break;
                case 4:
                    tmpColor = new Color(0.94f, 0.17f, 0.92f, 1.0f);
                    break;
                case 5:
                    tmpColor = new Color(0.99f, 0.73f, 0.22f, 1.0f);
                    break;
                case 6:
                    tmpColor = Color.green;
                    break;
                case 7:
                    tmpColor = Color.red;
                    break;
                default:
                    tmpColor = Color.white;
                    break;
            }
            itemUI.Name.color = tmpColor;
            
            // Artifacts have no enchant prefix. Other types show it before the localized name,
            // e.g. an EnchantValue of 3 gives "+3 " followed by the name.
            if (DBData.TYPE == "ARTIFACT")
            {
                itemUI.Name.text = ZGLocalize.Text(itemUI.Code.text);
            }
            else
            {
                itemUI.Name.text = "+" + itemData.EnchantValue.ToString() + " " + ZGLocalize.Text(itemUI.Code.text);
            }
            string stat = string.Empty;

            // Picks the stat label and the code equipped in the matching slot; artifacts read both
            // artifact slots. An unmatched TYPE leaves the stat and both codes empty, so nothing
            // compares as equipped.
            switch (DBData.TYPE)
            {
                case "SWORD":
                    stat = ZGLocalize.Text("ID_ATT");
                    equippedCode1 = _character.GetItem(enumKZItemType.WEAPON).Code;
                    break;
                case "SPEAR":
                    stat = ZGLocalize.Text("ID_ATT");
                    equippedCode1 = _character.GetItem(enumKZItemType.WEAPON).Code;
                    break;
                case "HELMET":
                    stat = ZGLocalize.Text("ID_CON");
                    equippedCode1 = _character.GetItem(enumKZItemType.HELMET).Code;
                    break;
                case "ARMOR":
                    stat = ZGLocalize.Text("ID_DEF");
                    equippedCode1 = _character.GetItem(enumKZItemType.ARMOR).Code;
                    break;
                case "ARTIFACT":
                    stat = string.Empty;
                    equippedCode1 = _character.GetItem(enumKZItemType.ARTIFACT1).Code;
                    equippedCode2 = _character.GetItem(enumKZItemType.ARTIFACT2).Code;
                    break;
            }
            
            //Inven일때와 Upgrade일때의 데이터를 구분하여 사용
            if (isInven)
            {
                if (DBData.TYPE != "ARTIFACT")
                {
                    // Inventory mode puts the stat name and the bonus in one label, e.g. the
                    // localized ID_ATT text followed by " + 12".
                    itemUI.StatValue.text = stat + " + " + itemData.GetEquipValue().ToString();
                }
                else
                {
                    itemUI.StatValue.text = string.Empty;
                }

                //레벨제한
                if (_character.totalGradeCount < itemData.Require_Star)
                {
                    itemUI.Name.gameObject.SetActive(false);
                    itemUI.Lock_BG.gameObject.SetActive(true);
                    itemUI.Lock_RequireStar.gameObject.SetActive(true);
                    itemUI.Lock_RequireStar.text = itemData.DBData.REQUIRE_STAR.ToString();
                }
                else
                {
                    itemUI.Name.gameObject.SetActive(true);
                    // The lock widgets are null-checked on this path, so cards without them pass
                    // through here.
                    if (itemUI.Lock_BG != null) itemUI.Lock_BG.gameObject.SetActive(false);
                    if (itemUI.Lock_RequireStar != null) itemUI.Lock_RequireStar.gameObject.SetActive(false);
                }
                
                #region UNLOCK의 표시
                // Unless the item was just purchased, an item whose code appears in the matching
                // KZItemUnlock list gets an unlock effect on its sprite and sets the lobby's flag
                // for that category. Swords and spears share the weapon list.
                if (isPurchased == false)
                {
                    switch (DBData.TYPE)
                    {
                        case "SWORD":
                        case "SPEAR":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_WP.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_WP[i].code)
                                {
                                    // Without a KZUIEffect instance, neither the effect nor the
                                    // lobby flag is set.
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);
                                        KZLobby_Base.kzlobby.isUnlockShow_WP = true;
                                    }
                                }
                            }
                            break;
                        case "HELMET":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_HM.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_HM[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);
                                        KZLobby_Base.kzlobby.isUnlockShow_HM = true;
                                    }
                                }
                            }
                            break;
                        case "ARMOR":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_AM.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_AM[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);
                                        KZLobby_Base.kzlobby.isUnlockShow_AM = true;
                                    }
                                }
                            }
                            break;
                        case "ARTIFACT":
                            for (int i = 0; i < KZItemUnlock._instance._UnlockList_AT.Count; i++)
                            {
                                if (itemData.Code == KZItemUnlock._instance._UnlockList_AT[i].code)
                                {
                                    if (KZUIEffect.instance != null)
                                    {
                                        KZUIEffect.instance.ItemUnLock(itemUI.Sprite.transform);
                                        KZLobby_Base.kzlobby.isUnlockShow_AT = true;
                                    }
                                }
                            }
                                break;
                    }
                }
                #endregion
            }
            else
            {
                // Upgrade mode writes the stat name and value into separate labels. Artifacts
                // never set StatValue here, so it keeps whatever text it already had.
                itemUI.Stat.text = stat;
                if (DBData.TYPE != "ARTIFACT")
                {
                    itemUI.StatValue.text = itemData.GetEquipValue().ToString();
                }
            }
            #region 스킬 표시
            // Both skill rows come straight from the table row; SkillUIHandling hides a row whose
            // skill is empty.
            SkillUIHandling(itemUI.Skill1, itemUI.Skill1Value, DBData.SKILL1, DBData.SKILL1_VALUE);
            SkillUIHandling(itemUI.Skill2, itemUI.Skill2Value, DBData.SKILL2, DBData.SKILL2_VALUE);
            #endregion

            //강화, 진화 체크
            if (isInven)
            {
                // Inventory cards show the buy currency and price, then the equip button state for
                // the slot codes found above.
                InvenSellTypeCheck(itemUI, itemData, DBData);
                InvenButtonCheck(itemUI, itemData, equippedCode1, equippedCode2);
            }
            else
            {
                // A fully enchanted item shows MAX with both buttons hidden and skips
                // EvolutionCheck. Otherwise EvolutionCheck decides which button and which cost
                // appear.
                if (EnchantMaxCheck(itemUI, itemData) == false)
                {
                    EvolutionCheck(itemUI, itemData);
                }
                    
                // The change label is always localized. The enchant and evolution labels are set
                // only for non-artifacts.
                itemUI.ChangLabel.text = ZGLocalize.Text("ID_CHANGE");
                if (DBData.TYPE != "ARTIFACT")
                {
                    itemUI.EnchLabel.text = ZGLocalize.Text("ID_ENCHANT");
                    itemUI.EvolLabel.text = ZGLocalize.Text("ID_EVOLUTION");
                }
            }
            
            #region 튜토리얼 표시
            // During the lobby tutorial, inventory cards get a half-transparent overlay and the
            // upgrade panel's tutorial labels are localized. Outside the tutorial the overlay is
            // cleared wherever a card has one.
            if (KZTutorialLobby.isTutorial)
            {
                if (isInven)
                {
                    itemUI.TutorialBG.alpha = 0.5f;
                }
                else
                {
                    tuto3Label.text = ZGLocalize.Text("ID_CHANGE");
                    tuto5Label.text = ZGLocalize.Text("ID_ENCHANT");
                }
            }
            else
            {
                if (itemUI.TutorialBG != null) itemUI.TutorialBG.alpha = 0f;
            }
            #endregion
        }
    }

    void SkillUIHandling(UILabel skUI, UILabel skUIValue, string skill, float value)
    {
        // Cards without a skill label are skipped. An empty skill hides both labels; otherwise the
        // name is localized with an ID_ prefix and the value is shown scaled by 100, e.g. 0.5
        // becomes 50.
        if (skUI == null) return;
        
        if (string.IsNullOrEmpty(skill))
        {
            skUI.gameObject.SetActive(false);
            skUIValue.gameObject.SetActive(false);
        }
        else
        {
            skUI.gameObject.SetActive(true);
            skUIValue.gameObject.SetActive(true);
            skUI.text = ZGLocalize.Text("ID_" + skill);
            skUIValue.text = (value * 100f).ToString();
        }
    }
    
    void ArtifactDisable(ItemUISet item, bool isActive = false)
    {
        // A false isActive hides every part of the card; true re-enables them before the card is
        // refilled. The change label is relocalized in both cases.
        item.Sprite.gameObject.SetActive(isActive);
        item.Name.gameObject.SetActive(isActive);
        item.Stat.gameObject.SetActive(isActive);
        item.StatValue.gameObject.SetActive(isActive);
        item.Skill1.gameObject.SetActive(isActive);
        item.Skill1Value.gameObject.SetActive(isActive);
        item.Skill2.gameObject.SetActive(isActive);
        item.Skill2Value.gameObject.SetActive(isActive);
        for (int i = 0; i < item.GradeStar.Length; i++)
        {
            item.GradeStar[i].gameObject.SetActive(isActive);
        }
        item.ChangLabel.text = ZGLocalize.Text("ID_CHANGE");
    }
    
    #region 강화100 상태 표시 및 버튼 차단
    public bool EnchantMaxCheck(ItemUISet itemUI, KZSvItem item)
    {
        // An empty code counts as not maxed, so the caller goes on to EvolutionCheck.
        if (string.IsNullOrEmpty(item.Code)) return false;
        
        if (item.isEnchantMax())
        {
            itemUI.Button1.gameObject.SetActive(false);
            itemUI.Button2.gameObject.SetActive(false);
            itemUI.Price.text = ZGLocalize.Text("ID_MAX");
            return true;
        }
        return false;
    }
    #endregion

    #region Item자체의 Dictionary Code 체크 부분 - Price
    public bool EvolutionCheck(ItemUISet itemUI, KZSvItem item)
    {
        if (string.IsNullOrEmpty(item.Code)) return false;
        // Cards lacking either button are left unchanged and report false.
        if (itemUI.Button1 == null || itemUI.Button2 == null) return false;
        
        // Items awaiting evolution show Button2 with a stone cost that rises per grade above 1:
        // STONE 10, STONE_INC 5 and grade 3 give 10 + 5 * 2 = 20. Other items show Button1 with a
        // coin cost of COIN + COIN_INC * EnchantValueTotal, e.g. 100 + 20 * 4 = 180.
        if (item.isEvolution)
        {
            itemUI.Button1.gameObject.SetActive(false);
            itemUI.Button2.gameObject.SetActive(true);
            itemUI.Price.text = (item.DBData.STONE + (item.DBData.STONE_INC * (item.CurrentGrade - 1))).ToString();
            return true;
        }
        else
        {
            itemUI.Button1.gameObject.SetActive(true);
            itemUI.Button2.gameObject.SetActive(false);
            itemUI.Price.text = (item.DBData.COIN + (item.DBData.COIN_INC * item.EnchantValueTotal)).ToString();
            if (KZTutorialLobby.isTutorial)
            {
                // The tutorial price label mirrors only the coin cost, never the stone cost.
                tuto5Price.text = itemUI.Price.text;
            }
            return false;
        }
    }
    

    #endregion

    void InvenSellTypeCheck(ItemUISet itemUI, KZSvItem itemData, ZGExcelData_Item DBData)
    {
        // Each listed BUY_TYPE uses the sprite of the same name, and any other value falls back to
        // COIN. The price always comes from BUY_CNT.
        switch (DBData.BUY_TYPE)
        {
            case "COIN":
                itemUI.SellType.spriteName = "COIN";
                break;
            case "GEM":
                itemUI.SellType.spriteName = "GEM";
                break;
            case "STAR":
                itemUI.SellType.spriteName = "STAR";
                break;
            case "CASH":
                itemUI.SellType.spriteName = "CASH";
                break;
            case "WE01":
                itemUI.SellType.spriteName = "WE01";
                break;
            case "WE02":
                itemUI.SellType.spriteName = "WE02";
                break;
            case "WE03":
                itemUI.SellType.spriteName = "WE03";
                break;
            case "HE01":
                itemUI.SellType.spriteName = "HE01";
                break;
            case "HE02":
                itemUI.SellType.spriteName = "HE02";
                break;
            case "HE03":
                itemUI.SellType.spriteName = "HE03";
                break;
            case "AR01":
                itemUI.SellType.spriteName = "AR01";
                break;
            case "AR02":
                itemUI.SellType.spriteName = "AR02";
                break;
            case "AR03":
                itemUI.SellType.spriteName = "AR03";
                break;
            case "AT01":
                itemUI.SellType.spriteName = "AT01";
                break;
            case "AT02":
                itemUI.SellType.spriteName = "AT02";
                break;
            case "AT03":
                itemUI.SellType.spriteName = "AT03";
                break;
            case "ZERO":
                itemUI.SellType.spriteName = "ZERO";
                break;
            default:
                itemUI.SellType.spriteName = "COIN";
                break;
        }
        itemUI.Price.text = DBData.BUY_CNT.ToString();
    }

    void InvenButtonCheck(ItemUISet itemUI, KZSvItem itemData, string equippedCode1, string equippedCode2)
    {
        // ButtonStep records the button state as text: "1" when not bought, "2" when bought but
        // not equipped, and "3" when the code matches either equipped code passed in.
        if (itemData.isBuy)
        {
            if ((equippedCode1 == itemData.Code) || (equippedCode2 == itemData.Code))
            {
                itemUI.Button1.spriteName = "button_gray";
                itemUI.ChangLabel.text = ZGLocalize.Text("ID_EQUIPPED");
                itemUI.ButtonStep.text = "3";
            }
            else
            {
                itemUI.Button1.spriteName = "button_blue";
                itemUI.ChangLabel.text = ZGLocalize.Text("ID_EQUIP");
                itemUI.ButtonStep.text = "2";
            }
        }
        else
        {
            itemUI.Button1.spriteName = "button_yellow1";
            itemUI.ChangLabel.text = ZGLocalize.Text("ID_BUY");
            itemUI.ButtonStep.text = "1";
        }
    }
    
    /// <summary>
    /// Closing destroys all UI effects, including the unlock effects started by ItemUI_InfoSetting.
    /// </summary>
    public override void End()
    {   
        KZUIEffect.instance.AllEffectDestroy();
    }
}
