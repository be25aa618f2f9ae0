// The "Lobby" scene: UI Root with KZLobby and its panels, the popups, the shop, dark-shop and inventory grids.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the lobby under one UI Root. KZLobby, pause, tutorial, attendance and effects share
    /// that object; then each panel's widgets are gathered under their panel root, the shop grids
    /// are filled, and the popups are added as children.
    /// </summary>
    static void Lobby()
    {
        GameObject ui = Make("UI Root");
        KZLobby lobby = ui.AddComponent<KZLobby>();
        ui.AddComponent<KZPause>();
        KZTutorialLobby tutorial = ui.AddComponent<KZTutorialLobby>();
        // Splits the list into eight steps, kept in this order; each step becomes a hidden Guide
        // child with text such as "Tap Upgrade".
        tutorial._guide = System.Array.ConvertAll("Upgrade|Change (weapon)|Close|Enchant (weapon)|Lobby|Start|Stage1|Normal, then Go".Split('|'), step => Hint(Make("Guide", ui.transform), "Tap " + step));
        ui.AddComponent<KZAttendEvent>();
        ui.AddComponent<KZUIEffect>();
        // Moves every sibling of a panel's root under that root. Each pass takes child 0 unless
        // that child is the root, in which case it takes child 1, and the loop stops when the root
        // is the group's only child.
        foreach (KZLobby_Base panel in new KZLobby_Base[] { lobby._lobbyUI, lobby._characterUI, lobby._upgradeUI, lobby._shopUI, lobby._darkShopUI, lobby._achiveUI, lobby._popUpUI, lobby._inventory, lobby._mapUI, lobby._couponUI })
        {
            Transform group = panel.root.transform.parent;
            while (group.childCount > 1) Under(panel.root, group.GetChild(group.GetChild(0) == panel.root.transform ? 1 : 0));
        }
        lobby._achiveUI.grid.gameObject.AddComponent<UIGrid>();
        // the buttons' captions, as the scene's labels say them
        foreach (string knight in new[] { "ZIG", "ZAG" }) Make(knight, lobby._characterUI.root.transform).AddComponent<UILabel>().text = knight;
        foreach (string button in "Start Mission Achievement Shop DarkShop Coupon Upgrade Charcter OPtion".Split(' ')) Make(button, lobby._lobbyUI.root.transform).AddComponent<UILabel>().text = button;
        KZLobby_Map map = lobby._mapUI;
        Under(map.popup, map.stageLabel, map.normalButton, map.hardButton, map.hellButton);
        // One label per stage, named Stage1 to StageN, under the map panel's root.
        map.stages = new UILabel[KZPlayerData.STAGE_MAX_COUNT];
        for (int i = 0; i < map.stages.Length; i++) map.stages[i] = Make("Stage" + (i + 1), map.root.transform).AddComponent<UILabel>();
        lobby._couponUI._couponZig = "KNIGHTZIG";
        lobby._couponUI._couponZag = "KNIGHTZAG";

        // shop goods as the scene holds them: potions for coins, coins for gems, gem packages for cash, a potion for a video
        Under(lobby._shopUI.root, lobby.shopGrid);
        KZShopGrid shop = lobby.shopGrid.gameObject.AddComponent<KZShopGrid>();
        lobby.shopGrid.gameObject.AddComponent<UIGrid>();
        // Each Good reads as quan of the provided kind for price of the sell kind; for example,
        // potion_5 gives 5 potions for 500 coins. The cash goods carry the price "0".
        shop.images = new[] {
            Good("potion_5", enumKZSellType.POTION, "5", enumKZSellType.COIN, "500"),
            Good("potion_20", enumKZSellType.POTION, "20", enumKZSellType.COIN, "1800"),
            Good("coin_1000", enumKZSellType.COIN, "1000", enumKZSellType.GEM, "10"),
            Good("coin_5500", enumKZSellType.COIN, "5500", enumKZSellType.GEM, "50"),
            Good("com.meldeto.knightzero.gem1", enumKZSellType.GEM, "150", enumKZSellType.CASH, "0"),
            Good("com.meldeto.knightzero.gem2", enumKZSellType.GEM, "464", enumKZSellType.CASH, "0"),
            Good("com.meldeto.knightzero.gem3", enumKZSellType.GEM, "1605", enumKZSellType.CASH, "0"),
            Good("com.meldeto.knightzero.gem4", enumKZSellType.GEM, "8475", enumKZSellType.CASH, "0"),
            Good("com.meldeto.knightzero.gem5", enumKZSellType.GEM, "18150", enumKZSellType.CASH, "0"),
            Good("potion_ads", enumKZSellType.POTION, "10", enumKZSellType.REWARD_ADS, "0") };
        Under(lobby._darkShopUI.root, lobby.darkShopGrid);
        KZDarkShopGrid dark = lobby.darkShopGrid.gameObject.AddComponent<KZDarkShopGrid>();
        lobby.darkShopGrid.gameObject.AddComponent<UIGrid>();
        // The refresh timer sits with the dark-shop panel's other widgets.
        Under(lobby._darkShopUI.root, dark.refreshTime);
        // Adds KZInventoryGrid to the inventory grid and nests that grid under the component's
        // scroll view.
        Scroll(lobby._inventory.inventoryGridTrans.gameObject.AddComponent<KZInventoryGrid>().scrollView, lobby._inventory.inventoryGridTrans);

        GameObject popup = Make("Popup", ui.transform);
        // KZQuest shares the Popup object with KZPopup.
        KZPopup pop = popup.AddComponent<KZPopup>();
        Under(pop.tutorial, pop.tutorialLabel);
        Under(pop.option, pop.bgmLabel, pop.effectLabel);
        pop.loadingBar.AddComponent<UILabel>().text = "Loading...";
        KZQuest quest = popup.AddComponent<KZQuest>();
        // The quest title, the day and week buttons and labels, and the quest grid all go under
        // QuestTrs's object.
        Under(quest.QuestTrs.gameObject, quest.Title, quest.dayMissionBt, quest.weekMissionBt, quest.dayMissionLb, quest.weekMissionLb, quest.QuestGridTrans);
        Scroll(quest.QuestGridTrans.gameObject.AddComponent<KZQuestGrid>().scrollView, quest.QuestGridTrans);

        KZConfirm confirm = Make("Confirm", ui.transform).AddComponent<KZConfirm>();
        Under(confirm.popup, confirm.message);
        KZItemUnlock unlock = Make("ItemUnlock", ui.transform).AddComponent<KZItemUnlock>();
        Under(unlock.popup, unlock.itemLabel);
        KZHelp help = Make("Help", ui.transform).AddComponent<KZHelp>();
        // Each help page becomes a child of the help popup and gets a label named after the page.
        foreach (GameObject page in new[] { help.control, help.piece, help.item, help.stage, help.level })
        {
            Under(help.popup, page.transform);
            page.AddComponent<UILabel>().text = "Help: " + page.name;
        }
        Make("FreeCoin", ui.transform).AddComponent<KZFreeCoinTime>();
    }

    /// <summary>
    /// desc is built from the enum name, so provide POTION gives "ID_POTION". The code doubles as
    /// the sprite name, and sign is always "x".
    /// </summary>
    static ShopItem Good(string code, enumKZSellType provide, string quan, enumKZSellType sell, string price)
    {
        return new ShopItem { code = code, desc = "ID_" + provide, spriteName = code, provideType = provide, sign = "x", quan = quan, sellType = sell, price = price };
    }

    // NGUI keeps a grid under its scroll view
    static void Scroll(UIScrollView view, Transform grid)
    {
        // Order matters here: the view takes the grid's old parent first, because setting
        // grid.parent first would lose that parent.
        view.transform.parent = grid.parent;
        grid.parent = view.transform;
        grid.gameObject.AddComponent<UIGrid>();
    }

    // a panel's widgets live under the object that opens and closes
    static void Under(GameObject parent, params Component[] parts)
    {
        // With no parts, nothing moves; otherwise each part is reparented, whatever Component type
        // it is.
        foreach (Component part in parts) part.transform.parent = parent.transform;
    }
}
