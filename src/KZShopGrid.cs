/*
 * Builds the regular shop grid from the inspector-set images array. InitItem clears the grid,
 * spawns one Shop Item row per entry, maps the provide type and sell type to sprites and buttons,
 * copies the sell type onto the row's KZShopItem for its click handler, and writes the labels. The
 * sort coroutine repositions the grid a frame later, after the deferred destroys of the old rows.
 */
using UnityEngine;
using System.Collections;

public class KZShopGrid : MonoBehaviour {

    Transform item;
    public ShopItem[] images;

    // Use this for initialization
    void Start () {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        foreach (Transform child in this.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    public void InitItem()
    {
        // Removes the previous rows first; they disappear only at frame end, hence the one-frame
        // wait in sort.
        OnDisable();
        item =  ZGDataContainer.GetPrefab("Shop Item");
        for (int i = 0; i < images.Length; i++)
        {         
            Transform spawnObj = KZUTIL.Instantiate<Transform>(item, this.transform);
            // Every named child must exist and be active in the prefab, or GetComponent on the
            // null lookup fails.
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
            UILabel code = GetChildObj(spawnObj, "Code").GetComponent<UILabel>();
            UISprite buttonAds = GetChildObj(spawnObj, "ButtonAds").GetComponent<UISprite>();
            UILabel adsLabel = GetChildObj(spawnObj, "AdsLabel").GetComponent<UILabel>();
            // The ad button and label start hidden on every row and are shown only for REWARD_ADS.
            buttonAds.gameObject.SetActive(false);
            adsLabel.gameObject.SetActive(false);
            
            itemSprite.spriteName = images[i].spriteName;

            string strType = string.Empty;
            // The provide type picks the small sprite: POTION, COIN and GEM use their own names,
            // while DOUBLEBUFF and anything else leave it blank.
            switch (images[i].provideType)
            {
                case enumKZSellType.POTION:
                    strType = "POTION";
                    break;
                case enumKZSellType.COIN:
                    strType = "COIN";
                    break;
                case enumKZSellType.GEM:
                    strType = "GEM";
                    break;
                case enumKZSellType.DOUBLEBUFF:
                    strType = string.Empty;
                    break;
                default:
                    strType = string.Empty;
                    break;
            }
            provideType.spriteName = strType;

            strType = string.Empty;
            switch (images[i].sellType)
            {
                case enumKZSellType.COIN:
                    strType = "COIN";
                    buttonCoin.gameObject.SetActive(true);
                    buttonGem.gameObject.SetActive(false);
                    buttonCash.gameObject.SetActive(false);
                    buttonAds.gameObject.SetActive(false);
                    break;
                case enumKZSellType.GEM:
                    strType = "GEM";
                    buttonCoin.gameObject.SetActive(false);
                    buttonGem.gameObject.SetActive(true);
                    buttonCash.gameObject.SetActive(false);
                    break;
                case enumKZSellType.CASH:
                    // Cash offers use the CASH3 sprite rather than the enum's name.
                    strType = "CASH3";
                    buttonCoin.gameObject.SetActive(false);
                    buttonGem.gameObject.SetActive(false);
                    buttonCash.gameObject.SetActive(true);
                    break;
                // Reward-ad offers hide all price buttons, show the ad button and its label with
                // fixed text, and keep a blank sell-type sprite.
                case enumKZSellType.REWARD_ADS:
                    strType = string.Empty;
                    buttonCoin.gameObject.SetActive(false);
                    buttonGem.gameObject.SetActive(false);
                    buttonCash.gameObject.SetActive(false);
                    buttonAds.gameObject.SetActive(false);
                    buttonAds.gameObject.SetActive(true);
                    adsLabel.gameObject.SetActive(true);
                    adsLabel.text = "免费收取"; 
                    break;
                // Unmatched sell types leave the buttons as the prefab has them.
                default:
                    strType = string.Empty;
                    break;
            }
            // KZShopItem.Clk_BuyButton branches on this value, so it must match the row's
            // displayed type.
            spawnObj.GetComponent<KZShopItem>().sell_type_ = images[i].sellType;

            desc.text = ZGLocalize.Text(images[i].desc);
            sellType.spriteName = strType;
            sign.text = images[i].sign;
            quan.text = images[i].quan;
            price.text = images[i].price;
            // Cash rows replace the serialized price with the package price looked up by the item
            // code, so every cash code must be a key in that package table.
            if (images[i].sellType == enumKZSellType.CASH)
            {
                price.text = Belbevio.XsollaConnector.Instance.vc_packages_[images[i].code].price_.ToString();
            }
            code.text = images[i].code;
        }
        StartCoroutine(sort());
    }

    /// <summary>
    /// Waits one frame so the grid positions only the new rows.
    /// </summary>
    IEnumerator sort()
    {
        yield return null;
        GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Searches source and its active descendants depth-first and returns the first exact name
    /// match, or null.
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
/// Inspector-edited row definition; sellType decides which buy button and purchase path the row
/// gets.
/// </summary>
[System.Serializable]
public class ShopItem
{
    public string code;
    public string desc;
    public string spriteName;
    public enumKZSellType provideType;
    public string sign;
    public string quan;
    public enumKZSellType sellType;
    public string price;
}
