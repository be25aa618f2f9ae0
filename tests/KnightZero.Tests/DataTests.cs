/*
 * Checks the data the game loads at boot: table lookups, localized texts, resource and sprite
 * lookups, number parsing that does not depend on culture, the Copy method of every ZGExcelData_
 * row type, and how missions are drawn and rerolled each day. The lookup tests call Boot so the
 * data scene fills ZGDataContainer first. The Copy test uses only reflection and needs no scene.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void TablesAnswerLookupsAndTextsAreLocalised()
    {
        Boot();
        var sword = (ZGExcelData_Item)ZGDataContainer.GetExcelData("Weapon", "SW3", "SWORD");
        // SW3 is found under SWORD. The same code under SPEAR, or an unknown monster code, gives
        // null instead of a row.
        Assert.Equal(("GEM", 30, 15), (sword.BUY_TYPE, sword.BUY_CNT, sword.REQUIRE_STAR));
        Assert.Null(ZGDataContainer.GetExcelData("Weapon", "SW3", "SPEAR"));
        Assert.Null(ZGDataContainer.GetExcelData("Monster", "NOPE"));
        // Every map from 1 to MAP_MAX_COUNT has a boss as stage 10 and a positive HELL time limit
        // for stage 9.
        for (int map = 1; map <= KZPlayerData.MAP_MAX_COUNT; map++)
        {
            Assert.Equal(STAGE_TYPE.Boss, ZGDataContainer.GetStageType(map, 10));
            Assert.True(ZGDataContainer.GetTimeData(map, 9, enumStageLevel.HELL) > 0);
            Assert.Equal(OBJECT_TYPE.BOSS, ZGDataContainer.GetMonsterBoss(map, 10).TYPE);
        }
        Assert.Contains(ZGDataContainer.GetRewardData(2, 10), r => r._type == enumKZSellType.GEM);
        tagKZRewardData coin = ZGDataContainer.GetRewardData(2, 3).Single(r => r._type == enumKZSellType.COIN);
        // The coin reward of map 2, stage 3 scales with stars: at three stars it pays 150.
        Assert.Equal(150, coin.GetValueToStar(3));
        // The required experience rises from level 1 to 2 but is equal at levels 50 and 99.
        Assert.Equal(ZGDataContainer.GetExp(50), ZGDataContainer.GetExp(99));
        Assert.True(ZGDataContainer.GetExp(2) > ZGDataContainer.GetExp(1));
        for (int rotation = 1; rotation <= 3; rotation++)
            Assert.Equal(Enumerable.Range(1, KZPlayerData.ATTEND_EVENT1_COUNT), ZGDataContainer.AttendEvent1Data(rotation).Select(d => d.NUMBER));
        Assert.Equal("Hold the shield to block.", ZGDataContainer.GetTutorialData("Shield").TEXT);
        Assert.Equal("Welcome, knight! Let us get ready.", ZGDataContainer.GetTutorialData("LobbyStart").TEXT);
        Assert.Equal(5, ZGDataContainer.GetDarkShopData().Select(g => g.item).Distinct().Count());
        Assert.Equal("HM3", ZGDataContainer.GetSprite("HM3").name);
        Assert.NotNull(HRResourceManager.GetResource("Lobby", "Effect/UI/EnchantSuccess01"));
        Assert.Equal("OK", ZGLocalize.Text("ID_OK"));
        Assert.Equal("Short Sword", ZGLocalize.Text("SW1"));
        // A key with no entry comes back unchanged.
        Assert.Equal("ID_NOPE", ZGLocalize.Text("ID_NOPE"));

        // on a phone whose language writes 1,5 the tables still read 1.5 as one and a half
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is switched only around Instantiate, so the tables prefab reads its numbers
        // under de-DE, and it is restored before the asserts.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        GameObject tables = (GameObject)UnityEngine.Object.Instantiate(ZGDataContainer.GetPrefab("ExcelData").gameObject);
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(50f, tables.GetComponent<ZGExcelLoader_Block>().Find("BLOCK_1").BRONZE_RATE);
        Assert.Equal(1.5f, tables.GetComponent<KZExcelLoader_Stage>().GetStageData(1, 1)._normal);
    }

    // a row copied into a fresh one brings every field along
    [Fact]
    public void ACopiedRowCarriesEveryField()
    {
        // IncludeFields makes the serializer write public fields, so the two JSON strings match
        // only if every field was carried over.
        JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
        foreach (Type type in typeof(ZGExcelDataBase).Assembly.GetTypes().Where(t => t.Name.StartsWith("ZGExcelData_")))
        {
            object row = Activator.CreateInstance(type), copy = Activator.CreateInstance(type);
            int n = 0;
            // Every field except AudioClip ones gets a value that differs from the others: its own
            // name for strings and string arrays, and the rising counter n for numbers and enums,
            // so a value copied into the wrong field shows up.
            foreach (FieldInfo field in type.GetFields().Where(f => f.FieldType != typeof(AudioClip)))
            {
                // For arrays the value is a string, for generic types it has the first type
                // argument, and otherwise the field's own type. A list that already exists on the
                // row gets the value added to it.
                Type item = field.FieldType.IsArray ? typeof(string) : field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
                object value = item == typeof(string) ? field.Name : item.IsEnum ? Enum.ToObject(item, ++n) : Convert.ChangeType(++n, item);
                if (field.FieldType == typeof(string[])) field.SetValue(row, new[] { field.Name });
                else if (field.GetValue(row) is IList list) list.Add(value);
                else field.SetValue(row, value);
            }
            // copy starts as a fresh instance, so any field that Copy skips keeps its default and
            // the serialized forms differ.
            type.GetMethod("Copy", new[] { type }).Invoke(row, new[] { copy });
            Assert.Equal(JsonSerializer.Serialize(row, type, fields), JsonSerializer.Serialize(copy, type, fields));
        }
    }

    [Fact]
    public void MissionsAreDrawnPerLevelBandAndRerolledOnceADay()
    {
        Boot();
        // Level 1 with "D" gives rows with minLevel 1 and QUEST_COUNT different quest types, while
        // level 20 with "W" gives rows with minLevel 11.
        KZQuestData[] daily = ZGDataContainer.GetQuestData(1, "D", 1), weekly = ZGDataContainer.GetQuestData(20, "W", 1);
        Assert.Equal(KZExcelLoader_Quest.QUEST_COUNT, daily.Select(q => q.questType).Distinct().Count());
        Assert.All(daily, q => Assert.Equal(("D", 1), (q.gubun, q.minLevel)));
        Assert.All(weekly, q => Assert.Equal(("W", 11), (q.gubun, q.minLevel)));

        KZPlayerData pd = KZPlayerData.GetInstance();
        pd.SelectCharacter(enumKZCHARACTER.ZIG);
        KZSvQuest kept = pd._zig._dquestList[0];
        // AlwaysInit compares today with AttendEventDate: today's date keeps the same quest
        // object, and yesterday's makes it draw a new list.
        PlayerPrefs.SetString("AttendEventDate", System.DateTime.Today.ToString());
        pd.AlwaysInit();
        Assert.Same(kept, pd._zig._dquestList[0]);
        PlayerPrefs.SetString("AttendEventDate", System.DateTime.Today.AddDays(-1).ToString());
        pd.AlwaysInit();
        Assert.NotSame(kept, pd._zig._dquestList[0]);
    }
}
