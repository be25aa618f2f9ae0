/*
 * Damages the player once per attack window while they stand on the block holding this trap.
 * _isAttack, which this class only reads, opens the window, and _isHit blocks repeat hits until
 * the window closes.
 */
using UnityEngine;

public class ZGTrap : MonoBehaviour
{
    protected bool _isAttack = false;
    protected ZGExcelData_Trap _trapData = null;

    bool _isHit = false;

    public virtual void SetZGStatus(ZGExcelData_Trap trap)
    {
        _trapData = trap;
    }

    // 공격 구간마다 한 번, 이 블록에 서 있는 플레이어를 다치게 한다
    void Update()
    {
        if (_isAttack == false)
        {
            _isHit = false;
        }
        else if (_isHit == false && ZGBlockManager._currentBlock != null && ZGBlockManager._currentBlock._trapTRS == transform)
        {
            _isHit = true;
            ZGPlayer.player.TrapDamage();
        }
    }
}
