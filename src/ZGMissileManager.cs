/*
 * Pools fire effects under this object and drops one from the top of the screen every _makeTime
 * seconds, once the player's z has reached at least 1. Init fills the pool on its first call, or
 * deactivates the existing children on later calls, then restarts the spawning coroutine. OnFire
 * reuses the first inactive pooled effect and skips the drop when every pooled effect is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGMissileManager : MonoBehaviour {

    public              Transform           _firePrefab;

    private             Transform           _thisTRS;                                    // 현재객체 트랜스폼  
    /// <summary>
    /// The pool holds at most this many effects; no more are created later.
    /// </summary>
    private             int                 _makeCount      = 10;
    private             List<GameObject>    _effectObjList  = new List<GameObject>();

    public              float               _makeTime       = 10.0f;
    private             Vector3             _pos            = Vector2.zero;

    #region EnableEvent 

    void    Awake()
    {
        Init();
    }


    #endregion

    /*--------------------------------------------------------------------------------------------------------------*/

    public                  void        Init()
    {
        _thisTRS = this.transform;

        if (_effectObjList.Count <= 0)
        {
            for (int i = 0; i < _makeCount; i++)
            {
                Transform effect = Instantiate(_firePrefab) as Transform;

                if (effect != null)
                {
                    effect.parent = _thisTRS;
                    effect.gameObject.SetActive(false);
                    _effectObjList.Add(effect.gameObject);
                }
            }
        }
        else
        {
            // On later calls, every child of this transform is deactivated, not only the pooled
            // effects.
            for (int i = 0; i < _thisTRS.childCount; i++)
            {
                _thisTRS.GetChild(i).gameObject.SetActive(false);
            }
        }

        // The name-based StopCoroutine ends any loop left from an earlier Init, so repeated Init
        // calls leave only one spawner running.
        StopCoroutine("FireMakeCoroutine");
        StartCoroutine("FireMakeCoroutine");
    }

    IEnumerator         FireMakeCoroutine()
    {
        while (ZGPlayer.player == null) yield return null;

        // The int cast truncates toward zero, so a z of 0.9 still counts as 0 and keeps the loop
        // waiting. Spawning begins once z reaches 1 or more, and the check runs once per second.
        while ((int)ZGPlayer.player.cachedTransform.position.z <= 0)
        {
            yield return new WaitForSeconds(1.0f);
        }

        while (true)
        {
            yield return new WaitForSeconds(_makeTime);
            OnFire();
        }
    }

    Transform           GetFire()
    {
        for (int i = 0; i < _effectObjList.Count; i++)
        {
            if (_effectObjList[i].activeSelf == false)
            {
                return _effectObjList[i].transform;
            }
        }

        return null;
    }

    public              void        OnFire()
    {
        Transform fire = GetFire();

        if (fire != null)
        {
            fire.gameObject.SetActive(true);

            // Viewport x is chosen between 0.3 and 0.8, and y = 1 is the top edge of the screen.
            // After conversion to world space, z is set to 0.
            _pos.x = Random.Range(0.3f,0.8f);
            _pos.y = 1;
            _pos = Camera.main.ViewportToWorldPoint(_pos);
            _pos.z = 0;
            fire.position = _pos;

            ParticleSystem[] particleSystems = fire.GetComponentsInChildren<ParticleSystem>();

            foreach(ParticleSystem ps in particleSystems)
            {
                ps.Play();
            }
        }
    }

}
