using UnityEngine;

/// <summary>
/// 유저별 공격 사운드
/// 주인공들이 공격시 사용하는 사운드를 플레이한다
/// 유닛별 사운드 셋이 다른경우 에니메이션의 이벤트로 유닛별 공격사운드를 차용하여 다양성을 추가한다
/// 
/// </summary>

public class ZGPlayerAnimatiolnEvent : MonoBehaviour 
{

	public ZGPlayerAnimatiolnEvent() 
	{
	}


	// 에니메이션 이벤트 즉 에니메이션의 특정 구간에 이벤트 함수 콜다운을 통해서 사운들르 플레이한다.
	public void PlaySound(string fileName)
	{
		ZGSoundMgr.PlaySound(fileName);
	}

	/// <summary>
	/// Ends the damage state and resets the animator's Change parameter to 0. ZGPlayer.player must
	/// exist.
	/// </summary>
	public void DamageAniEnd()
	{
		ZGPlayer.player._isDamageAction   = false;
		ZGPlayer.player._animator.SetInteger("Change", 0);
	}
}
