/*
 * Stores one piece of equipment's saved progress and takes its stats and costs from the table row
 * found by Code and Type. Enchanting spends coins and raises both the per-grade and the lifetime
 * counters; evolving spends gems, raises the grade and restarts the per-grade counter.
 */
using UnityEngine;

[System.Serializable]
public class KZSvItem
{
    public string Code = string.Empty;
    public string Type = string.Empty;

    public int Value = 0;

    public int Require_Star = 0;
    public bool isBuy = false;
    int _grade = 1;
    int _enchant = 0;
    int _enchantTotal = 0;
    const int ENCHANT_MAX = 100;    // 아이템 하나의 전체 강화 횟수, 등급마다 똑같이 나눈다

    public ZGExcelData_Item DBData
    {
        get { return string.IsNullOrEmpty(Code) ? null : ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item; }
    }

    public int CurrentGrade { get { return _grade; } }
    public int EnchantValue { get { return _enchant; } }
    public int EnchantValueTotal { get { return _enchantTotal; } }

    // 이번 등급의 강화를 다 쓰면 다음은 진화
    public bool isEvolution { get { return _grade < DBData.MAX_GRADE && _enchant >= ENCHANT_MAX / DBData.MAX_GRADE; } }

    public bool isEnchantMax()
    {
        return _enchantTotal >= ENCHANT_MAX;
    }

    public int GetEquipValue()
    {
        ZGExcelData_Item db = DBData;
        // Example: DAMAGE 10, ENCHANT_VALUE 2 with 5 enchants, EVOL_VALUE 7 at grade 2 gives 10 +
        // 10 + 7 = 27.
        return db == null ? 0 : db.DAMAGE + db.ENCHANT_VALUE * _enchantTotal + db.EVOL_VALUE * (_grade - 1);
    }

    public bool Enchant(System.Action onNoMoney, Transform effectPos)
    {
        KZPlayerData pd = KZPlayerData.GetInstance();
        // The price rises with lifetime enchants: COIN 100, COIN_INC 10 and 3 enchants give 130.
        // This method does not check isEnchantMax or isEvolution itself.
        int price = DBData.COIN + DBData.COIN_INC * _enchantTotal;
        if (pd.Coin < price) { onNoMoney(); return false; }
        pd.Coin -= price;
        ++_enchant;
        ++_enchantTotal;
        KZUIEffect.instance.Enchant(effectPos);
        return true;
    }

    public bool Evolution(System.Action onNoGem, Transform effectPos)
    {
        KZPlayerData pd = KZPlayerData.GetInstance();
        // The price rises with the grade: STONE 5, STONE_INC 3 at grade 2 cost 8.
        int price = DBData.STONE + DBData.STONE_INC * (_grade - 1);
        if (pd.Gem < price) { onNoGem(); return false; }
        pd.Gem -= price;
        ++_grade;
        _enchant = 0;
        KZUIEffect.instance.Evolution(effectPos);
        return true;
    }
}
