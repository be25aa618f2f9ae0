/*
 * Runs the spike trap in an endless loop once its status is set. After a random 0–2 second delay,
 * which staggers traps set up together, it attacks and shows one sprite for ETIME seconds, then
 * stops and shows another for STIME seconds.
 */
using UnityEngine;
using System.Collections;

public class ZGTrap_Pike : ZGTrap
{
    public SpriteRenderer _spriteRenderer;

	public override void SetZGStatus(ZGExcelData_Trap trap)
	{
		base.SetZGStatus(trap);
		StartCoroutine(TrapPrickleUpdate());
	}

    IEnumerator TrapPrickleUpdate()
    {
        yield return new WaitForSeconds(Random.Range(0f, 2f));
        while (true)
        {
            _isAttack = true;
            _spriteRenderer.sprite = ZGDataContainer.GetSprite("c1-1");
            yield return new WaitForSeconds(_trapData.ETIME);
            _isAttack = false;
            _spriteRenderer.sprite = ZGDataContainer.GetSprite("c1-3");
            yield return new WaitForSeconds(_trapData.STIME);
        }
    }
}
