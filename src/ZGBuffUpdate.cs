/*
 * Per-frame updaters for a timed buff held in ZGBUFFData. Each Update subtracts the frame time
 * from TIME and calls End once TIME reaches zero, and End sets BUFF back to NONE. The shield
 * updater turns the effect object on and plays its particles, while the reverse updater pulses the
 * green channel of a sprite. Each updater caches the component of the first data it is given and
 * keeps using it for later calls.
 */
using UnityEngine;
using System;

[Serializable]
public class            ZGBUFFData
{
    [HideInInspector]
    public      PLAYER_BUFF             BUFF = PLAYER_BUFF.NONE;
    [HideInInspector]
    public      float                   TIME = 0;
    public      GameObject              _effectObject;
}


public class            ZGBUFFUpdate_SHIELD
{
    public ParticleSystem _particleSystem;

    public      void    Update(ZGBUFFData data)
    {
        if(_particleSystem == null)
        {
            _particleSystem = data._effectObject.GetComponent<ParticleSystem>();    
        }

        data.TIME -= Time.deltaTime;

        if(data._effectObject.activeSelf == false)
        {
            data._effectObject.SetActive(true);
            _particleSystem.Play();
        }

        if(data.TIME <= 0)
        {
            End(data);
        }
    }

    public          void        End(ZGBUFFData data)
    {
        data._effectObject.SetActive(false);
        data.BUFF = PLAYER_BUFF.NONE;     
    }

}

public class ZGBUFFFUpdate_REVERSE
{
    private       SpriteRenderer _image = null;
    private       bool           _isFlag = false;
    private       Color          _color = new Color(1, 1, 1, 1);
    private       float          _spd = 3.0f;

    public void Update(ZGBUFFData data)
    {
        if (_image == null)
        {
            _image = data._effectObject.GetComponent<SpriteRenderer>();
        }

        // Lerp moves g by deltaTime*3 of the remaining distance, which is 5% per frame at 60 fps.
        // g falls toward 0 until it drops below 0.3, then rises toward 1 until it passes 0.8,
        // giving a repeating pulse.
        _color.g = _isFlag ? Mathf.Lerp(_color.g,1.0f,Time.deltaTime * _spd) : Mathf.Lerp(_color.g,0.0f,Time.deltaTime * _spd);

        if(_isFlag)
        {
            if (_color.g > 0.8f)
            {
                _isFlag = false;
            }
        }
        else
        {
            if (_color.g < 0.3f)
            {
                _isFlag = true;
            }
        }

        _image.color = _color;

        data.TIME -= Time.deltaTime;

        if (data.TIME <= 0)
        {
            End(data);
        }
    }

    public          void        End(ZGBUFFData data)
    {
        _image.color = Color.white;

        data.BUFF = PLAYER_BUFF.NONE;
    }


}
