/// <summary>
/// Holds per-stage settings: two groups of per-difficulty floats, 3-star times indexed by the
/// enumStageLevel value, and two cartoon names. GetTime throws for a level outside the array.
/// </summary>
public class tagKZStageData
{
	public int _map;
	public int _stage;
	public STAGE_TYPE _stageType = STAGE_TYPE.Normal;

	public float _easy;
	public float _normal;
	public float _diffcult;

	public float _Attackeasy;
	public float _Attacknormal;
	public float _Attackdiffcult;

	public float[] _time = new float[KZPlayerData.STAGE_LEVEL_MAX_COUNT];	// 레벨별 3성 시간(초)

	public string _cartoon1 = string.Empty;
	public string _cartoon2 = string.Empty;

	public float GetTime(enumStageLevel level)
	{
		return _time[(int)level];
	}
}
