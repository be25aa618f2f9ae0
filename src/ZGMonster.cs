using UnityEngine;

public class ZGMonster : MonoBehaviour
{
    public ZGExcelData_Monster _monsterData;
}
