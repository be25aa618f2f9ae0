/*
 * Rebuilds the inventory list: InitItem destroys the old rows and spawns a row for each non-null
 * item, named by its code and filled through MappingUI, and a coroutine resets the scroll view and
 * grid a frame later.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

// 인벤토리 목록: 아이템마다 "Inventory Item" 프리팹 한 줄을 만든다 (줄 이름 = 아이템 코드).
public class KZInventoryGrid : MonoBehaviour
{
    public UIScrollView scrollView;
    KZLobby_Upgrade _upgradeUI = new KZLobby_Upgrade();

    public void InitItem(KZSvCharacter character, KZSvItem[] itemList, string equippedCode)
    {
        foreach (Transform child in transform)
        {
            // Deactivating hides the row at once, because Destroy only takes effect at the end of
            // the frame.
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        Transform item = ZGDataContainer.GetPrefab("Inventory Item");
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i] != null)
            {
                Transform spawnObj = KZUTIL.Instantiate<Transform>(item, transform);
                spawnObj.name = itemList[i].Code;
                _upgradeUI.ItemUI_InfoSetting(MappingUI(spawnObj), itemList[i], itemList[i].DBData, true);
            }
        }

        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        // Waits one frame so the old rows are really gone and the new rows exist before the scroll
        // view and grid are laid out.
        yield return null;
        scrollView.ResetPosition();
        GetComponent<UIGrid>().Reposition();
    }

    //아이템들 UI매핑: 자식 이름 = ItemUISet 필드 이름 (꺼진 자식도), 등급 별은 "GradeStar1".. 순서
    public ItemUISet MappingUI(Transform obj)
    {
        ItemUISet set = new ItemUISet();
        // Passing true includes inactive children, so fields whose objects start hidden still get
        // bound; the result also contains obj itself.
        Transform[] all = obj.GetComponentsInChildren<Transform>(true);
        foreach (FieldInfo field in typeof(ItemUISet).GetFields())
        {
            // A field with no child of the same name keeps its default value.
            Transform child = Array.Find(all, x => x.name == field.Name);
            if (child != null) field.SetValue(set, child.GetComponent(field.FieldType));
        }
        set.GradeStar = Array.FindAll(all, x => x.name.StartsWith("GradeStar"));
        return set;
    }
}
