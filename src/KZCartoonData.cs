/// <summary>
/// A row of the cartoon table; the loader fills its inherited CODE, TYPE and TEXT.
/// </summary>
public class KZCartoonData : ZGExcelData_Cartoon
{
}
