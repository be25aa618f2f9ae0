/*
 * Builds the achievement panel. Start removes the grid's old rows, makes one row from the "Achieve
 * Item" prefab for each achievement table row, fills it from the character's saved record, and
 * then lays the grid out. Filling a row takes two steps: MappingUI finds the row's labels and
 * sprites by child name, and AchieveUISetting writes them. rewordReceived runs the same two steps
 * again for one row after its reward is taken. That row then shows the next step to receive.
 */
using UnityEngine;
using System;

// 업적 패널: 업적 표의 각 행을 "Achieve Item" 프리팹으로 grid 에 만든다.
[Serializable]
public class KZLobby_Achievement : KZLobby_Base
{
    public Transform grid;

    public override void Start()
    {
        foreach (Transform child in grid)
        {
            // Destroy only takes effect after this frame, so the old rows are hidden at once.
            // Without this they would stay visible beside the new rows until then.
            child.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(child.gameObject);
        }

        Transform prefab = ZGDataContainer.GetPrefab("Achieve Item");
        foreach (ZGExcelData_Achivement data in ZGDataContainer.GetAchivementsList())
        {
            Transform row = KZUTIL.Instantiate<Transform>(prefab, grid);
            // The row's object takes the achievement code as its name, so each row can be told
            // apart in the hierarchy.
            row.name = data.CODE;
            AchieveUISetting(MappingUI(row), _character.GetAchieve(data.CODE));
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void Clk_SocialAchievement()
    {
        // 플랫폼 업적 화면 (Google Play) 은 이 빌드에 없다.
        Debug.Log("Social.ShowAchievementsUI");
    }

    public void rewordReceived(Transform trans, KZSvAchievement achieve)
    {
        AchieveUISetting(MappingUI(trans), achieve);
    }

    // 현재 단계 (받을 보상의 단계) 를 보여 준다. 모든 단계를 받았으면 보상은 0.
    void AchieveUISetting(AchieveUISet ui, KZSvAchievement achieve)
    {
        ZGExcelData_Achivement data = achieve.data;
        int steps = data.COUNT.Count;
        // With three COUNT steps: ReceiveStep 1 shows step 1, and receive is true once ClearStep
        // reports 2 or more. ReceiveStep 3 clamps the shown step to 2, sets done, and shows a
        // reward of "0".
        int step = Mathf.Min(achieve.ReceiveStep, steps - 1);
        bool done = achieve.ReceiveStep >= steps;
        bool receive = achieve.ClearStep(data.CODE) > achieve.ReceiveStep;

        ui.Code.text = data.CODE;
        // The localized text's "{0}" is replaced by the current step's target count.
        ui.Desc.text = ZGLocalize.Text(data.TEXT[step]).Replace("{0}", data.COUNT[step].ToString());
        // Progress is capped at the target, so a count of 57 against a target of 50 shows "50/50".
        ui.Count.text = Mathf.Min(achieve.Count, data.COUNT[step]) + "/" + data.COUNT[step];
        ui.Reword.text = done ? "0" : data.REWARD[step].ToString();
        ui.RewordType.spriteName = data.REWARD_TYPE[step].ToString();
        ui.RewordButton.spriteName = receive ? "button_yellow1" : "button_gray";
        ui.RewordLabel.text = ZGLocalize.Text(done ? "ID_REWORD_COMPLETE" : receive ? "ID_REWORD_RECEIVE" : "ID_IN_PROGRESS");
        for (int i = 0; i < ui.Achieve.Length; i++)
        {
            // Each step already received lights one sprite, so with ReceiveStep 2 the first two
            // are full and the third is dimmed to 0.3.
            ui.Achieve[i].alpha = i < achieve.ReceiveStep ? 1f : 0.3f;
        }
    }

    AchieveUISet MappingUI(Transform obj)
    {
        return new AchieveUISet()
        {
            Code = Find<UILabel>(obj, "Code"),
            Desc = Find<UILabel>(obj, "Desc"),
            Count = Find<UILabel>(obj, "Count"),
            RewordLabel = Find<UILabel>(obj, "RewordLabel"),
            Reword = Find<UILabel>(obj, "Reword"),
            RewordButton = Find<UISprite>(obj, "RewordButton"),
            RewordType = Find<UISprite>(obj, "RewordType"),
            Achieve = new UISprite[] { Find<UISprite>(obj, "Achieve1"), Find<UISprite>(obj, "Achieve2"), Find<UISprite>(obj, "Achieve3") },
        };
    }

    static T Find<T>(Transform source, string strName) where T : Component
    {
        // Returns null when the row has no child of that name.
        Transform trans = kzlobby.GetChildObj(source, strName);
        return trans != null ? trans.GetComponent<T>() : null;
    }
}
