/// <summary>
/// Quest definition: type, target count and monster, one reward, and a level range.
/// </summary>
public class KZQuestData
{
	public string gubun = string.Empty;
	public QUEST_TYPE questType;
	public int cnt;
	public string monsterId = string.Empty;
	public enumKZSellType rewordType1 = enumKZSellType.NONE;
	public int reword1;
	public int minLevel;
	public int maxLevel;
}
