/*
 * Each physics step eases this object toward the target in the target's z plane. The step grows
 * with distance, and a 25% lerp toward that point plus offset smooths it.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{

	public float interpVelocity;
	public float minDistance;
	public float followDistance;
	public GameObject target;
	public Vector3 offset;
	Vector3 targetPos;

	void Start() {
		targetPos = transform.position;
	}


	void FixedUpdate() {
		if (target)
		{
			Vector3 posNoZ = transform.position;
			posNoZ.z = target.transform.position.z;

			Vector3 lookDir = target.transform.position - posNoZ;
			interpVelocity = lookDir.magnitude * 5f;
			targetPos = transform.position + (lookDir.normalized * interpVelocity * Time.deltaTime);

			transform.position = Vector3.Lerp( transform.position , targetPos + offset , 0.25f);
		}
	}
}
