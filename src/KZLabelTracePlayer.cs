/*
 * Keeps a UI element over a moving world target: each LateUpdate maps the target through the
 * target camera's viewport into UI camera world space, flattens z and then adds _offset; without a
 * target it stays put.
 */
using UnityEngine;

public class KZLabelTracePlayer : MonoBehaviour {
    public Camera _uiCamera;
    public Camera _targetCamera;

    Transform _thisTRS;
    Transform _target;

    public Vector3 _offset = Vector3.zero;
	// Use this for initialization
    void Awake()
    {
        _thisTRS = transform;
    }

    public void SetTarget(Transform target)
    {
        _target = target;
    }

	void LateUpdate () {
        if(_target != null)
        {
            Vector3 pos = _uiCamera.ViewportToWorldPoint(_targetCamera.WorldToViewportPoint(_target.position));
            pos.z = 0.0f;
            pos.x += _offset.x;
            pos.y += _offset.y;
            pos.z += _offset.z;
            _thisTRS.position = pos;
        }
	}
}
