/*
 * Each test opens the Lobby with BootToLobby, sets coins or gems directly on the player data, and
 * drives the screens by tapping named objects. Results are read back from both the save fields and
 * the UI labels, so the model and the display are checked to agree. Grid is the path prefix of
 * inventory rows, Item finds an owned item by code across the four equipment lists, and Popup
 * returns the message only while the popup is showing. One test restarts to show that purchases
 * are kept in the persistent folder.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Inventory, upgrade, shop, dark shop and the rules under them.
public class ItemTests : GameTest
{
    const string Grid = "UI Root/_inventory/root/scrollView/inventoryGridTrans/";
    static string Label(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

    /// <summary>
    /// First throws if no list holds the code, so this is used only for items already owned or just
    /// bought. Null slots, as in ArtifactList, are skipped.
    /// </summary>
    static KZSvItem Item(string code) => new[] { Knight.WeaponList, Knight.HelmetList, Knight.ArmortList, Knight.ArtifactList }.SelectMany(l => l).First(i => i != null && i.Code == code);

    /// <summary>
    /// Returns null when no message popup is showing, so an assertion can tell a missing message
    /// apart from a different one.
    /// </summary>
    static string Popup(KZLobby lobby) => lobby._popUpUI.root.activeSelf ? lobby._popUpUI.messageLabel.text : null;

    [Fact]
    public void InventoryListsTheKnightsItemsThenBuysAndEquipsOneForEachSlot()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Data.Coin = 8000;
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_ChangeWeapon");
        Transform grid = lobby._inventory.inventoryGridTrans;
        // For ZIG the weapon grid has active rows only for the swords SW1 to SW6.
        Assert.Equal(new[] { "SW1", "SW2", "SW3", "SW4", "SW5", "SW6" }, grid.Cast<Transform>().Where(r => r.gameObject.activeSelf).Select(r => r.name));
        // The starting sword SW1 has a ButtonStep of 3 and the unbought SW2 has 1. After buying,
        // the loop below expects 2.
        Assert.Equal(new[] { "3", "1" }, new[] { Label(Grid + "SW1/ButtonStep"), Label(Grid + "SW2/ButtonStep") });
        // SW3 needs 15 stars, and while locked its row has no Name label.
        Assert.Equal("15", Label(Grid + "SW3/Lock_RequireStar"));
        Assert.Null(GameObject.Find(Grid + "SW3/Name"));

        var slots = new[] { ("Clk_ChangeWeapon", "SW2", enumKZItemType.WEAPON, lobby._upgradeUI.sword), ("Clk_ChangeHelmet", "HM2", enumKZItemType.HELMET, lobby._upgradeUI.helmet),
            ("Clk_ChangeArmor", "AM2", enumKZItemType.ARMOR, lobby._upgradeUI.armor), ("Clk_ChangeAtifact1", "AF1", enumKZItemType.ARTIFACT1, lobby._upgradeUI.artifact1),
            ("Clk_ChangeAtifact2", "AF2", enumKZItemType.ARTIFACT2, lobby._upgradeUI.artifact2) };
        // For each slot, the first tap on a row buys it and charges exactly its DBData.BUY_CNT in
        // coins. The second tap equips it, closes the inventory and shows the code on the upgrade
        // panel.
        foreach (var (open, code, slot, ui) in slots)
        {
            Tap("UI Root", open);
            int coin = Data.Coin;
            Tap(Grid + code, "Inven_ButtonCheck");
            Assert.Equal(coin - Item(code).DBData.BUY_CNT, Data.Coin);
            Assert.Equal("Purchase complete.", Popup(lobby));
            Assert.Equal("2", Label(Grid + code + "/ButtonStep"));
            Tap(Grid + code, "Inven_ButtonCheck");
            Assert.False(lobby._inventory.root.activeSelf);
            Assert.Equal(code, Knight.GetItem(slot).Code);
            Assert.Equal(code, ui.Code.text);
        }
        Assert.Equal("+ 31", lobby._upgradeUI.attItem.text);   // Long Sword 30 and Red Ring's 5 % of (2 + 30)
        Assert.Equal("+ 60", lobby._upgradeUI.conItem.text);
        Assert.Equal("+ 16", lobby._upgradeUI.defItem.text);   // Chain Mail 15 and Blue Ring's 10 % of (2 + 15)

        Tap("UI Root", "Clk_Charcter");
        // After switching to ZAG, the weapon grid is rebuilt with spears, and no SW1 row exists.
        Tap("UI Root/_characterUI/root/ZAG", "Clk_SelectOk_ZAG");
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_ChangeWeapon");
        Assert.Equal("SP1", GameObject.Find(Grid + "SP1/Code").GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find(Grid + "SW1"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UpgradeEnchantsUntilTheCoinsRunShortThenEvolvesAndTheStatsRise()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Data.Coin = 4800 + 400;   // twenty enchants of the Short Sword cost 50 + 20 x (0..19)
        Data.Gem = 5;
        Tap("UI Root", "Clk_Upgrade");
        Assert.Equal("+ 10", lobby._upgradeUI.attItem.text);
        for (int i = 0; i < 20; i++) Tap("UI Root", "Clk_EnchantWeapon");
        KZSvItem sword = Knight.GetItem(enumKZItemType.WEAPON);
        // Twenty enchants leave the sword at +20, still grade 1, with 400 coins left. isEvolution
        // is now set, and the price shows 5.
        Assert.Equal((20, 20, 1, 400), (sword.EnchantValue, sword.EnchantValueTotal, sword.CurrentGrade, Data.Coin));
        Assert.Equal("+20 Short Sword", lobby._upgradeUI.sword.Name.text);
        // Attack went from +10 to +30, one point for each of the twenty enchants.
        Assert.Equal("+ 30", lobby._upgradeUI.attItem.text);
        Assert.True(sword.isEvolution);
        Assert.Equal("5", lobby._upgradeUI.sword.Price.text);

        // The next tap evolves instead of enchanting. The enchant value drops to 0, the grade
        // becomes 2, all five gems are spent, attack gains 5, and the next enchant costs 450.
        Tap("UI Root", "Clk_EnchantWeapon");
        Assert.Equal((0, 2, 0), (sword.EnchantValue, sword.CurrentGrade, Data.Gem));
        Assert.Equal("+ 35", lobby._upgradeUI.attItem.text);
        Assert.NotNull(GameObject.Find("EvolutionSuccess01(Clone)"));
        Assert.Equal("450", lobby._upgradeUI.sword.Price.text);

        // With 400 coins against a price of 450 the tap is refused with a message, and the enchant
        // value and coins stay the same.
        Tap("UI Root", "Clk_EnchantWeapon");
        Assert.Equal("Not enough coins.", Popup(lobby));
        Assert.Equal((0, 400), (sword.EnchantValue, Data.Coin));

        // The first helmet and armor enchants cost 200 coins together and raise their labels to 21
        // and 6.
        Tap("UI Root", "Clk_EnchantHelmet");
        Tap("UI Root", "Clk_EnchantArmor");
        Assert.Equal((200, "+ 21", "+ 6"), (Data.Coin, lobby._upgradeUI.conItem.text, lobby._upgradeUI.defItem.text));
        Assert.NotNull(GameObject.Find("EnchantSuccess01(Clone)"));

        Tap("UI Root", "Clk_ChangeWeapon");
        // Grade 2 shows as two stage_star sprites, with the remaining three as stage_star2.
        Assert.Equal(new[] { "stage_star", "stage_star", "stage_star2", "stage_star2", "stage_star2" },
            Enumerable.Range(1, 5).Select(i => GameObject.Find(Grid + "SW1/GradeStar" + i).GetComponent<UISprite>().spriteName));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShopSellsPotionsForCoinsAndForAVideo()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Data.Coin = 500;
        int potion = Data.Potion;
        Tap("UI Root", "Clk_Shop");
        Tap("ButtonCoin", "Clk_BuyButton");
        // Nothing is added until OK. Then 5 potions are given for all 500 coins, and the potion
        // and coin labels follow.
        Assert.Equal("Buy this item?", KZConfirm._instance.message.text);
        Assert.Equal(potion, Data.Potion);
        Tap("UI Root/Confirm/popup", "Clk_OK");
        Assert.Equal((potion + 5, 0), (Data.Potion, Data.Coin));
        Assert.Equal(((potion + 5).ToString(), "0"), (lobby._shopUI.potionCnt.text, lobby._topBar.coin.text));

        // The video button needs no confirm and adds 10 more potions.
        Tap("ButtonAds", "Clk_BuyButton");
        Assert.Equal((potion + 15, (potion + 15).ToString()), (Data.Potion, lobby._shopUI.potionCnt.text));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DarkShopShowsFiveGoodsAndTheTimeLeftSellsAPieceOnceAndRestocksAfterTheHour()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Tap("UI Root", "Clk_DarkShop");
        Transform grid = lobby.darkShopGrid;
        Assert.Equal(5, grid.Cast<Transform>().Count(r => r.gameObject.activeSelf));
        // The refresh timer has just started from a full hour, so it reads 00:59 plus seconds.
        Assert.Matches("^00:59:[0-5][0-9]$", lobby.darkShopGrid.GetComponent<KZDarkShopGrid>().refreshTime.text);

        KZSvDarkShopData[] goods = Data._player._darkShopList;
        // The first good is replaced with a known one so that its price and the count owned can be
        // checked. Reopening the shop rebuilds the rows from the list.
        goods[0] = new KZSvDarkShopData { item = "ZERO", cnt = 1, money_type = "GEM", total_value = 50 };
        Tap("UI Root", "Clk_DarkShop");
        int gem = Data.Gem;
        Tap("ButtonGem", "Clk_BuyButton");
        Tap("UI Root/Confirm/popup", "Clk_OK");
        Transform row = grid.Cast<Transform>().First(r => r.gameObject.activeSelf);
        Assert.Equal((1, gem - 50), (Data.Zero, Data.Gem));
        Assert.Equal("1", row.Find("Own Quan").GetComponent<UILabel>().text);
        // Once bought, the row's gem button is hidden, and isBuy keeps it hidden when the shop is
        // reopened.
        Assert.False(row.Find("ButtonGem").gameObject.activeSelf);
        Tap("UI Root", "Clk_DarkShop");
        Assert.True(goods[0].isBuy);
        Assert.False(grid.Cast<Transform>().First(r => r.gameObject.activeSelf).Find("ButtonGem").gameObject.activeSelf);

        PlayerPrefs.SetString("DarkShopInitTime", DateTime.Now.Ticks.ToString());   // the hour is up
        // Reopening after the hour replaces the whole list with a new array in which nothing is
        // bought.
        Tap("UI Root", "Clk_DarkShop");
        Assert.NotSame(goods, Data._player._darkShopList);
        Assert.All(Data._player._darkShopList, g => Assert.False(g.isBuy));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EvolvingWithoutGemsAndEnchantingPastOneHundredAreRefused()
    {
        KZLobby lobby = BootToLobby("ZIG");
        KZSvItem sword = Knight.GetItem(enumKZItemType.WEAPON);
        Data.Coin = 1000000;
        Data.Gem = 4;
        // Enchanting through the item itself brings the sword to +20 without the UI. With only 4
        // gems the evolve tap is refused, and grade, enchant value and gems stay as they were.
        for (int i = 0; i < 20; i++) sword.Enchant(null, lobby.transform);
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_EnchantWeapon");
        Assert.Equal(("Not enough gems.", 4, 1, 20), (Popup(lobby), Data.Gem, sword.CurrentGrade, sword.EnchantValue));

        Data.Gem = 1000;
        while (!sword.isEnchantMax()) Assert.True(sword.isEvolution ? sword.Evolution(null, lobby.transform) : sword.Enchant(null, lobby.transform));
        int left = Data.Coin;
        Tap("UI Root", "Clk_EnchantWeapon");
        // At max the tap is refused without spending coins, and the price label reads MAX.
        Assert.Equal(("Fully enchanted.", left), (Popup(lobby), Data.Coin));
        Assert.Equal("MAX", lobby._upgradeUI.sword.Price.text);
        // 10 base, plus 100 from enchants, plus the +5 per evolution seen above, four times.
        Assert.Equal(10 + 100 + 5 * 4, sword.GetEquipValue());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void StarsFromStagesUnlockItemsAndMarkThemNew()
    {
        KZLobby lobby = BootToLobby("ZIG");
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_ChangeWeapon");
        Assert.True(GameObject.Find(Grid + "SW3/Lock_BG").activeSelf);
        Tap("UI Root", "Clk_CloseInven");

        // Three stars on the first stage of each of the first five maps makes 15, which is SW3's
        // requirement. CheckItemUnlock reports the unlocks once and returns false on a second
        // call.
        for (int map = 0; map < 5; map++) Knight.GetMap(map).GetStage(0).Grade_NORMAL = 3;
        Assert.Equal(15, Knight.totalGradeCount);
        Assert.True(KZItemUnlock._instance.CheckItemUnlock());
        Assert.Equal(new[] { "SW3" }, KZItemUnlock._instance._UnlockList_WP.Select(u => u.code));
        Assert.Equal("AF3", KZItemUnlock._instance._UnlockList_AT.Single().code);
        Assert.False(KZItemUnlock._instance.CheckItemUnlock());

        Tap("UI Root", "Clk_ChangeWeapon");
        // The row is now unlocked, shows its name at +0 and carries the unlock effect. Closing the
        // inventory empties the pending weapon unlock list.
        Assert.Null(GameObject.Find(Grid + "SW3/Lock_BG"));
        Assert.Equal("+0 Broad Sword", Label(Grid + "SW3/Name"));
        Assert.NotNull(GameObject.Find(Grid + "SW3/Sprite/ItemUnlock01(Clone)"));
        Tap("UI Root", "Clk_CloseInven");
        Assert.Empty(KZItemUnlock._instance._UnlockList_WP);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ABoughtItemStaysBoughtAfterARestartAndIsNotChargedAgain()
    {
        BootToLobby("ZIG");
        Data.Coin = 3000;
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_ChangeHelmet");
        Tap(Grid + "HM2", "Inven_ButtonCheck");
        // HM2 costs 2000 coins.
        Assert.Equal(1000, Data.Coin);

        Restart();
        // No knight is passed, so the saved choice of ZIG applies. The helmet still reads as
        // bought, and tapping it equips it without a second charge.
        BootToLobby();
        Tap("UI Root", "Clk_Upgrade");
        Tap("UI Root", "Clk_ChangeHelmet");
        Assert.Equal("2", Label(Grid + "HM2/ButtonStep"));
        Tap(Grid + "HM2", "Inven_ButtonCheck");
        Assert.Equal((1000, "HM2"), (Data.Coin, Knight.GetItem(enumKZItemType.HELMET).Code));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ACashPackageIsCreditedOnlyWhenThePaymentIsDoneAndOnlyOnce()
    {
        BootToLobby("ZIG");
        int gem = Data.Gem;
        Tap("UI Root", "Clk_Shop");
        // Two taps on the cash button open no confirm popup and credit nothing. Gems arrive only
        // when the connector marks the product paid, and the 150 is credited once despite the
        // double tap.
        Tap("ButtonCash", "Clk_BuyButton");
        Tap("ButtonCash", "Clk_BuyButton");
        Assert.False(KZConfirm._instance.popup.activeSelf);
        Assert.Equal(gem, Data.Gem);
        Belbevio.XsollaConnector.Instance.MarkPaid("com.meldeto.knightzero.gem1");
        Assert.Equal(gem + 150, Data.Gem);
        Assert.Empty(Engine.Exceptions);
    }
}
