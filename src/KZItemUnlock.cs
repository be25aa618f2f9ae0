/*
 * Tracks items unlocked by stars earned since the stage began: Start records the star total,
 * CheckItemUnlock compares the current total against it and appends each newly crossed item to one
 * of four static lists, and Show_ItemUnlock shows all of them by localized name in a popup.
 * Because the lists are static, they outlive this component.
 */
using UnityEngine;
using System.Collections.Generic;

// 스테이지 클리어로 얻은 별 때문에 새로 열린 아이템. 목록은 씬이 바뀌어도 (로비 인벤토리에서 표시할 때까지) 남는다.
public class KZItemUnlock : MonoBehaviour
{
    public static KZItemUnlock _instance = null;

    static List<KZUnlockItem> _wp = new List<KZUnlockItem>();
    static List<KZUnlockItem> _hm = new List<KZUnlockItem>();
    static List<KZUnlockItem> _am = new List<KZUnlockItem>();
    static List<KZUnlockItem> _at = new List<KZUnlockItem>();

    /// <summary>
    /// These fields are initialized to the static list objects, so items added through them are the
    /// ones the static Show_ItemUnlock reads.
    /// </summary>
    public List<KZUnlockItem> _UnlockList_WP = _wp;
    public List<KZUnlockItem> _UnlockList_HM = _hm;
    public List<KZUnlockItem> _UnlockList_AM = _am;
    public List<KZUnlockItem> _UnlockList_AT = _at;

    public GameObject popup;
    public UILabel itemLabel;

    int _star = 0;      // 스테이지 시작 때의 별 수

    void Awake()
    {
        _instance = this;
        popup.SetActive(false);
    }

    void Start()
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        if (character != null) _star = character.totalGradeCount;
    }

    public bool CheckItemUnlock()
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        int star = character.totalGradeCount;
        bool unlock = Add(_UnlockList_WP, character.WeaponList, star);
        unlock |= Add(_UnlockList_HM, character.HelmetList, star);
        unlock |= Add(_UnlockList_AM, character.ArmortList, star);
        unlock |= Add(_UnlockList_AT, character.ArtifactList, star);
        // Moving the baseline to the new total means a later call only reports items unlocked
        // after this one.
        _star = star;
        return unlock;
    }

    bool Add(List<KZUnlockItem> list, KZSvItem[] itemList, int star)
    {
        bool add = false;
        foreach (KZSvItem item in itemList)
        {
            // An item counts when its requirement lies above the old total and at or below the new
            // one; going from 10 to 13 stars unlocks requirements 11, 12 and 13 but not 10.
            if (item != null && item.Require_Star > _star && item.Require_Star <= star)
            {
                list.Add(new KZUnlockItem() { code = item.Code });
                add = true;
            }
        }
        return add;
    }

    public static void Show_ItemUnlock()
    {
        List<string> names = new List<string>();
        foreach (List<KZUnlockItem> list in new List<KZUnlockItem>[] { _wp, _hm, _am, _at })
        {
            list.ForEach(x => names.Add(ZGLocalize.Text(x.code)));
        }
        _instance.itemLabel.text = string.Join("\n", names.ToArray());
        _instance.popup.SetActive(true);
        KZEscapeClass.Push(_instance.Clk_Close);
    }

    public void Clk_Close()
    {
        popup.SetActive(false);
        KZEscapeClass.Pop(Clk_Close);
    }
}
