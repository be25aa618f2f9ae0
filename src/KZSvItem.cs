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
    const int ENCHANT_MAX = 100;    // 등급 전체 강화 횟수

    public ZGExcelData_Item DBData
    {
        get { return string.IsNullOrEmpty(Code) ? null : ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item; }
    }

    public int CurrentGrade { get { return _grade; } }
    public int EnchantValue { get { return _enchant; } }
    public int EnchantValueTotal { get { return _enchantTotal; } }

    int EnchantStep { get { return ENCHANT_MAX / Mathf.Max(1, DBData.MAX_GRADE); } }

    public bool isEvolution { get { return _enchant >= EnchantStep && _grade < DBData.MAX_GRADE; } }

    public bool isEnchantMax()
    {
        return _enchant >= EnchantStep && _grade >= DBData.MAX_GRADE;
    }

    public int GetEquipValue()
    {
        ZGExcelData_Item db = DBData;
        return db == null ? 0 : db.DAMAGE + db.ENCHANT_VALUE * _enchantTotal + db.EVOL_VALUE * (_grade - 1);
    }

    public bool Enchant(System.Action onNoMoney, Transform effectPos)
    {
        KZPlayerData pd = KZPlayerData.GetInstance();
        int price = DBData.COIN + DBData.COIN_INC * _enchantTotal;
        if (pd.Coin < price) { onNoMoney(); return false; }
        pd.Coin -= price;
        ++_enchant;
        ++_enchantTotal;
        if (KZUIEffect.instance != null) KZUIEffect.instance.Enchant(effectPos);
        return true;
    }

    public bool Evolution(System.Action onNoGem, Transform effectPos)
    {
        KZPlayerData pd = KZPlayerData.GetInstance();
        int price = DBData.STONE + DBData.STONE_INC * (_grade - 1);
        if (pd.Gem < price) { onNoGem(); return false; }
        pd.Gem -= price;
        ++_grade;
        _enchant = 0;
        if (KZUIEffect.instance != null) KZUIEffect.instance.Evolution(effectPos);
        return true;
    }
}
