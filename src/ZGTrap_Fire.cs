/*
 * Runs the fire trap in an endless loop started when its status is set: the particle is shown and
 * _isAttack is true for ETIME seconds, then both are off for STIME seconds.
 */
using UnityEngine;
using System.Collections;

public class ZGTrap_Fire : ZGTrap
{
    public ParticleSystem _particle;

	public override void SetZGStatus(ZGExcelData_Trap trap)
	{
		base.SetZGStatus(trap);
		StartCoroutine(TrapPrickleUpdate());
	}

    IEnumerator TrapPrickleUpdate()
    {
        while (true)
        {
            _isAttack = true;
            _particle.gameObject.SetActive(true);
            _particle.Play();
            
            yield return new WaitForSeconds(_trapData.ETIME);
            _particle.gameObject.SetActive(false);
            _isAttack = false;
            yield return new WaitForSeconds(_trapData.STIME);
        }
    }
}
