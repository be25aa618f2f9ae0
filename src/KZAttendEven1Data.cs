// AttendEvent1 표의 한 줄: NUMBER 는 날짜(1~28), TYPE1~3/QUAN1~3 은 보상
public class KZAttendEven1Data : ZGExcelData_AttendEvent1
{
	public int ROTATION;
}
