/*
 * Builds the dark shop grid from the player's saved offer list and runs a refresh countdown.
 * InitItem is the entry point: GetData first calls InitData, which replaces the saved list once
 * the deadline stored in PlayerPrefs has passed and restarts the RefreshTime coroutine, then
 * copies each offer into the DarkShopItem slots of images. InitItem then clears the grid's
 * children, spawns one prefab row per slot and fills its widgets. When the countdown reaches zero,
 * RefreshTime calls InitItem again, which closes the loop, and sort repositions the rows one frame
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZDarkShopGrid : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance because it is static; GetData points it at the player's current
    /// offer array each time it runs.
    /// </summary>
    public static KZSvDarkShopData[] _darkShopList = null;

    Transform item;
    KZPlayerData _playerData;
    public UILabel refreshTime;
    KZLobby _kzlobby;
    
    /// <summary>
    /// One display slot per offer; InitItem spawns a row for every slot, so slots beyond the offer
    /// list's length show the empty defaults of DarkShopItem.
    /// </summary>
    public DarkShopItem[] images = new DarkShopItem[KZExcelLoader_DarkShop.DARKSHOP_COUNT];

    
    void Awake()
    {                
        if (_kzlobby == null)
        {
            // Needs a GameObject named UI Root carrying KZLobby; InitItem uses it to test whether
            // the player can afford each coin-priced offer.
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }
        
        // Fills every slot so GetData can assign fields without null checks; the length is
        // whatever the serialized array holds.
        for(int i = 0; i< images.Length ; i++)
        {
            images[i] = new DarkShopItem();
        }

        _playerData = KZPlayerData.GetInstance();
     
    }

    void Start()
    {
    }

    void Update()
    {

    }
    
    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Destroy is deferred to the end of the frame, so the old rows still count as children
        // until then; this is why sort waits a frame before repositioning.
        foreach (Transform child in this.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
  
    //아이템 셋팅
    void InitData()
    {
        // The next refresh deadline, one hour from now, used only if the stored one has passed.
        System.DateTime initTime = System.DateTime.Now.AddHours(1);
        // The deadline is stored as a DateTime tick count in string form; the default of "0" makes
        // the first run count as expired.
        initDateTime = PlayerPrefs.GetString("DarkShopInitTime", "0");
        // Ticks left until the stored deadline, where zero or negative means it has passed; for
        // example, a deadline 30 minutes ahead gives 18,000,000,000 ticks, or 1800 seconds.
        long ticks = long.Parse(initDateTime) - System.DateTime.Now.Ticks;
        System.TimeSpan ts = new System.TimeSpan(ticks);
        if(ts.TotalSeconds <= 0)
        {
            // Saves the new deadline before replacing the offers, then persists the new list
            // through the player data's Save.
            PlayerPrefs.SetString("DarkShopInitTime", initTime.Ticks.ToString());
            _playerData._player._darkShopList = ZGDataContainer.GetDarkShopData();
            _playerData.Save();
        }

        // The remaining time is held as a DateTime counted from tick zero so its Hour, Minute and
        // Second read as the countdown: the 30-minute case becomes 00:30:00, and a fresh reset
        // gives just under 01:00:00. The display stays correct only while the remaining time is
        // under one day.
        resultTime = new System.DateTime(ts.TotalSeconds <= 0 ? initTime.Ticks - System.DateTime.Now.Ticks : ticks);
        // Stops any countdown still running, and any pending sort, so only one RefreshTime ticks
        // after InitItem is called again.
        StopAllCoroutines();
        StartCoroutine(RefreshTime());
    }

    System.DateTime resultTime = new System.DateTime();
    System.TimeSpan resultTs = new System.TimeSpan();
    string initDateTime = string.Empty;
    /// <summary>
    /// Shows the remaining time as HH:mm:ss, ticking down once per second; at zero it shows
    /// 00:00:00 for one more second and then calls InitItem, whose InitData finds the deadline
    /// passed, draws new offers and starts a fresh countdown.
    /// </summary>
    IEnumerator RefreshTime()
    {
        while (true)
        {
            refreshTime.text = resultTime.Hour.ToString("D2") + ":" + resultTime.Minute.ToString("D2") + ":" + resultTime.Second.ToString("D2");
            yield return new WaitForSeconds(1f);
            // Continues only while time is left; a countdown that already sits at zero leaves the
            // loop at once.
            if (resultTime.TimeOfDay.TotalSeconds >= 1 || resultTime.Second > 0)
            {
                resultTime = resultTime.AddSeconds(-1);
                // Stops as soon as the decrement lands on zero, so 00:00:01 becomes 00:00:00 and
                // the loop ends.
                if (resultTime.TimeOfDay.TotalSeconds <= 0)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        refreshTime.text = "00:00:00";
        yield return new WaitForSeconds(1f);
        InitItem();
    }

    /// <summary>
    /// Must run InitData first so a list that expired while the shop was closed is replaced before
    /// it is read.
    /// </summary>
    void GetData()
    {
        InitData();
        _darkShopList = null;
        // Assumes the saved list is no longer than images, since each offer i is written into slot
        // i.
        _darkShopList = _playerData._player._darkShopList;
        
        for (int i = 0; i < _darkShopList.Length; i++)
        {
            images[i].code = _darkShopList[i].item;
            // The description is the localized text for ID_ plus the item code; the same code also
            // names the item sprite and the provide-type sprite.
            images[i].desc = ZGLocalize.Text("ID_" + _darkShopList[i].item);
            images[i].spriteName = _darkShopList[i].item;
            images[i].provideType = _darkShopList[i].item;
            images[i].sign = "x";
            images[i].quan = _darkShopList[i].cnt.ToString();
            images[i].sellType = _darkShopList[i].money_type;
            images[i].price = _darkShopList[i].total_value.ToString();
            images[i].ownDesc = ZGLocalize.Text("ID_OWN_CNT") + " : ";
            // Owned count of the offered item, or zero for codes GetPieceQuan does not know.
            images[i].ownQuan = GetPieceQuan(_darkShopList[i].item).ToString();
            images[i].isBuy = _darkShopList[i].isBuy;
        }
    }

    /// <summary>
    /// Maps a piece code to the matching owned count on the player data; any other code, null
    /// included, returns 0.
    /// </summary>
    public int GetPieceQuan(string type)
    {
        int quan = 0;
        switch (type)
        {
            case "WE01":
                quan = _playerData.We01;
                break;
            case "WE02":
                quan = _playerData.We02;
                break;
            case "WE03":
                quan = _playerData.We03;
                break;
            case "HE01":
                quan = _playerData.He01;
                break;
            case "HE02":
                quan = _playerData.He02;
                break;
            case "HE03":
                quan = _playerData.He03;
                break;
            case "AR01":
                quan = _playerData.Ar01;
                break;
            case "AR02":
                quan = _playerData.Ar02;
                break;
            case "AR03":
                quan = _playerData.Ar03;
                break;
            case "AT01":
                quan = _playerData.At01;
                break;
            case "AT02":
                quan = _playerData.At02;
                break;
            case "AT03":
                quan = _playerData.At03;
                break;
            case "ZERO":
                quan = _playerData.Zero;
                break;                
        }
        return quan;
    }

    public void InitItem()
    {
        // Refreshes the slot data before the old rows are removed and new ones spawned.
        GetData();
        OnDisable();        
        item = ZGDataContainer.GetPrefab("DarkShop Item");
        for (int i = 0; i < images.Length; i++)
        {         
            // Each named child looked up below must exist and be active in the prefab, since
            // GetChildObj otherwise returns null and the GetComponent call on it then fails.
            Transform spawnObj = KZUTIL.Instantiate<Transform>(item, this.transform);
            UILabel desc = GetChildObj(spawnObj, "Desc").GetComponent<UILabel>();
            UISprite itemSprite = GetChildObj(spawnObj, "Sprite").GetComponent<UISprite>();
            UISprite provideType = GetChildObj(spawnObj, "ProvideType").GetComponent<UISprite>();
            UILabel sign = GetChildObj(spawnObj, "Sign").GetComponent<UILabel>();
            UILabel quan = GetChildObj(spawnObj, "Quan").GetComponent<UILabel>();
            UISprite sellType = GetChildObj(spawnObj, "SellType").GetComponent<UISprite>();
            UILabel price = GetChildObj(spawnObj, "Price").GetComponent<UILabel>();
            UISprite buttonCoin = GetChildObj(spawnObj, "ButtonCoin").GetComponent<UISprite>();
            UISprite buttonGem = GetChildObj(spawnObj, "ButtonGem").GetComponent<UISprite>();
            UISprite buttonCash = GetChildObj(spawnObj, "ButtonCash").GetComponent<UISprite>();
            UISprite button_Shadow = GetChildObj(spawnObj, "Button_Shadow").GetComponent<UISprite>();
            UILabel code = GetChildObj(spawnObj, "Code").GetComponent<UILabel>();
            UILabel ownDesc = GetChildObj(spawnObj, "Own Desc").GetComponent<UILabel>();
            UILabel ownQuan = GetChildObj(spawnObj, "Own Quan").GetComponent<UILabel>();

            itemSprite.spriteName = images[i].spriteName;
            provideType.spriteName = images[i].provideType;

            // Bought offers keep their picture, quantity and owned count but lose all purchase
            // controls and the price.
            if (images[i].isBuy)
            {
                buttonCoin.gameObject.SetActive(false);
                buttonGem.gameObject.SetActive(false);
                buttonCash.gameObject.SetActive(false);
                sellType.gameObject.SetActive(false);
                button_Shadow.gameObject.SetActive(false);
                price.gameObject.SetActive(false);
            }
            else
            {
                string sType = string.Empty;
                switch (images[i].sellType)
                {
                    // Coin and every piece code share the coin button; its sprite is yellow when
                    // KZLobby reports the player holds enough of that currency for the price, and
                    // gray otherwise.
                    case "COIN":
                    case "WE01":
                    case "WE02":
                    case "WE03":
                    case "HE01":
                    case "HE02":
                    case "HE03":
                    case "AR01":
                    case "AR02":
                    case "AR03":
                    case "AT01":
                    case "AT02":
                    case "AT03":
                        sType = images[i].sellType;
                        buttonCoin.gameObject.SetActive(true);
                        buttonGem.gameObject.SetActive(false);
                        buttonCash.gameObject.SetActive(false);
                        bool isBuyPossible = false;
                        // The price string was built from an int in GetData, so int.Parse reads it
                        // back unchanged.
                        isBuyPossible = _kzlobby.isPossibleCapital(_kzlobby.SellType(images[i].sellType), int.Parse(images[i].price));
                        if (isBuyPossible)
                        {
                            buttonCoin.spriteName = "button_yellow1";
                        }
                        else
                        {
                            buttonCoin.spriteName = "button_gray";
                        }
                        break;
                    case "GEM":
                        sType = "GEM";
                        buttonCoin.gameObject.SetActive(false);
                        buttonGem.gameObject.SetActive(true);
                        buttonCash.gameObject.SetActive(false);
                        break;
                    case "CASH":
                        sType = "CASH";
                        buttonCoin.gameObject.SetActive(false);
                        buttonGem.gameObject.SetActive(false);
                        buttonCash.gameObject.SetActive(true);
                        break;
                    // Unknown sell types leave all three buttons as the prefab has them and leave
                    // the sell-type sprite blank.
                    default:
                        sType = string.Empty;
                        break;
                }
                sellType.spriteName = sType;
                price.text = images[i].price;
            }
            desc.text = ZGLocalize.Text(images[i].desc);
            sign.text = images[i].sign;
            quan.text = images[i].quan;
            code.text = images[i].code;
            ownDesc.text = images[i].ownDesc;
            ownQuan.text = images[i].ownQuan;
        }
        // Repositions only after the deferred destroys of the old rows have taken effect.
        StartCoroutine(sort());
    }

    IEnumerator sort()
    {
        // Waits one frame so the grid lays out only the new rows.
        yield return null;
        GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Searches source and its active descendants depth-first, source included, and returns the
    /// first Transform whose name matches exactly, or null.
    /// </summary>
    Transform GetChildObj(Transform source, string strName)
    {
        Transform[] all = source.GetComponentsInChildren<Transform>();
        Transform resultObj = null;
        foreach (Transform child in all)
        {
            if (child.name == strName)
            {
                resultObj = child;
                break;
            }
        }
        return resultObj;
    }
}

/// <summary>
/// Plain display record for one offer; every value except isBuy is a ready-made label or sprite
/// string.
/// </summary>
[System.Serializable]            
public class DarkShopItem
{
    public bool isBuy;
    public string code = string.Empty;
    public string desc = string.Empty;
    public string spriteName = string.Empty;
    public string provideType = string.Empty;
    public string sign = string.Empty;
    public string quan = string.Empty;
    public string sellType = string.Empty;
    public string price = string.Empty;
    public string ownDesc = string.Empty;
    public string ownQuan = string.Empty;
}
