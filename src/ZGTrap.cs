using UnityEngine;

public class ZGTrap : MonoBehaviour
{
    protected bool _isAttack = false;
    protected ZGExcelData_Trap _trapData = null;

    public virtual void SetZGStatus(ZGExcelData_Trap trap)
    {
        _trapData = trap;
    }
}
