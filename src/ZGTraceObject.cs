/*
 * Moves this object to _target's position in every LateUpdate, after the frame's Update calls have
 * moved the target. _target must be assigned.
 */
using UnityEngine;

public class ZGTraceObject : MonoBehaviour
{
    public                  Transform               _target;
    Transform _thisTRS;

	// Use this for initialization
	void Start ()
    {
        _thisTRS = transform;
	}
	
    void        LateUpdate()
    {
        _thisTRS.position = _target.position;
    }

}
