/*
 * Scrolls an object along _dirVec at _speed; once its viewport y drops to 0 or below, it jumps to
 * viewport (0, 2), the left edge one screen height above the top.
 */
using UnityEngine;

public class KZMoveFeverEffect : MonoBehaviour {
    Transform _thisTRS;
    public float _speed;
    public Vector2 _dirVec = Vector3.zero;
    // Use this for initialization
    void Start () {
        _thisTRS = transform;
    }

    void LateUpdate()
    {
        _thisTRS.Translate(_dirVec * Time.deltaTime * _speed);
        Vector3 pos = Camera.main.WorldToViewportPoint(_thisTRS.position);
        if (pos.y <= 0.0f)
        {
            pos = Camera.main.ViewportToWorldPoint(Vector3.up * 2.0f);
            pos.z = 0.0f;
            _thisTRS.position = pos;
        }
    }
}
