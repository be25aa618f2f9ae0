/*
 * Two player state effects. The first blinks the head and body sprites between white and
 * _changeColor, switching each time the deltas accumulated through Play exceed colorChangeTime.
 * The stun effect simply shows or hides its object.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStateEffect : InterfacePlayerStateEffect
{
    [HideInInspector] public bool isPlay;
    public Color _changeColor = Color.white;
    public float colorChangeTime = 0.2f;

    SpriteRenderer _head;
    SpriteRenderer _body;
    float _time= 0f;
    bool  _isWhite = true;

    public void Init(SpriteRenderer head, SpriteRenderer body)
    {
        _head = head;
        _body = body;
        _time = 0f;
        _isWhite = true;
        isPlay = false;
    }

    /// <summary>
    /// Call this once per frame. With frame deltas of 0.15, the timer reaches 0.3 on the second
    /// frame, which exceeds 0.2, so the color flips every second frame.
    /// </summary>
    public void Play(float deltaTime)
    {
        if (_head != null && _body != null)
        {
            _time += deltaTime;

            if (_time > colorChangeTime)
            {
                _time = 0f;
                _isWhite = !_isWhite;

                _head.color = _body.color = (_isWhite) ? Color.white : _changeColor;
            }
        }
        // isPlay becomes true even when the renderers were never set.
        isPlay = true;
    }

    public void Stop()
    {
        // Stop restores both sprites to white, whichever color the blink was showing.
        _head.color = _body.color = Color.white;
        isPlay = false;
    }
}

[System.Serializable]
public class PlayerStateEffect_Stun : InterfacePlayerStateEffect
{
    [HideInInspector] public bool isPlay;
    public GameObject _playerStun;

    public void Init(SpriteRenderer head, SpriteRenderer body)
    {
        isPlay = false;
        _playerStun.SetActive(false);
    }

    public void Play(float deltaTime)
    {
        isPlay = true;
        _playerStun.SetActive(true);
    }

    public void Stop()
    {
        isPlay = false;
        _playerStun.SetActive(false);
    }
}
