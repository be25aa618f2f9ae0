using UnityEngine;
using System.Collections;

// 인벤토리 목록: 아이템마다 "Inventory Item" 프리팹 한 줄을 만든다.
public class KZInventoryGrid : MonoBehaviour
{
    public UIScrollView scrollView;
    KZLobby_Upgrade _upgradeUI = new KZLobby_Upgrade();

    public void InitItem(KZSvCharacter character, KZSvItem[] itemList, string equippedCode)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        Transform item = ZGDataContainer.GetPrefab("Inventory Item");
        for (int i = 0; i < itemList.Length; i++)
        {
            if (itemList[i] != null)
            {
                Transform spawnObj = KZUTIL.Instantiate<Transform>(item, transform);
                _upgradeUI.ItemUI_InfoSetting(MappingUI(spawnObj), itemList[i], itemList[i].DBData, true);
            }
        }

        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        yield return null;
        scrollView.ResetPosition();
        GetComponent<UIGrid>().Reposition();
    }

    //아이템들 UI매핑 (자식 이름 = ItemUISet 필드 이름, 등급 별은 "GradeStar1".. 순서)
    public ItemUISet MappingUI(Transform obj)
    {
        return new ItemUISet()
        {
            Code = Find<UILabel>(obj, "Code"),
            Sprite = Find<UISprite>(obj, "Sprite"),
            Name = Find<UILabel>(obj, "Name"),
            GradeStar = System.Array.FindAll(obj.GetComponentsInChildren<Transform>(true), x => x.name.StartsWith("GradeStar")),
            Stat = Find<UILabel>(obj, "Stat"),
            StatValue = Find<UILabel>(obj, "StatValue"),
            Skill1 = Find<UILabel>(obj, "Skill1"),
            Skill1Value = Find<UILabel>(obj, "Skill1Value"),
            Skill2 = Find<UILabel>(obj, "Skill2"),
            Skill2Value = Find<UILabel>(obj, "Skill2Value"),
            Lock_BG = Find<UISprite>(obj, "Lock_BG"),
            Lock_RequireStar = Find<UILabel>(obj, "Lock_RequireStar"),
            Button1 = Find<UISprite>(obj, "Button1"),
            Price = Find<UILabel>(obj, "Price"),
            SellType = Find<UISprite>(obj, "SellType"),
            ButtonStep = Find<UILabel>(obj, "ButtonStep"),
            ChangLabel = Find<UILabel>(obj, "ChangLabel"),
            TutorialBG = Find<UISprite>(obj, "TutorialBG"),
            BoxBg = Find<UISprite>(obj, "BoxBg"),
        };
    }

    // 꺼진 자식도 찾는다 (잠금 표시는 꺼져 있을 수 있다).
    T Find<T>(Transform source, string strName) where T : Component
    {
        foreach (Transform child in source.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == strName) return child.GetComponent<T>();
        }
        return null;
    }
}
