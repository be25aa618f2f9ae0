/*
 * Spawns lobby UI effect prefabs loaded through HRResourceManager at a given transform's position.
 * One-shot effects are destroyed by the EffectOff coroutine after a fixed delay. The stage-level,
 * free-coin and mission-clear markers each keep one live instance in a field and destroy the
 * previous one before placing another. The first instance to wake becomes the static instance;
 * later ones leave it unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZUIEffect : MonoBehaviour {

    public static KZUIEffect instance = null;
   

    #region Singleton
    void Awake()
    {
        if (instance == null) 
        {
            instance = this;
        }
    }
    #endregion


	void Start () {
	
	}

    #region Public

    GameObject stageLevelObj;
    GameObject freeCoinObj;
    GameObject missionClearObj;

    public void Enchant(Transform tPos)
    {
        Vector3 pos = tPos.position;
        
        GameObject effect = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/EnchantSuccess01"), pos, Quaternion.identity);

        StartCoroutine(EffectOff(effect, 2f));
    }

    public void Evolution(Transform tPos)
    {
        Vector3 pos = tPos.position;

        GameObject effect = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/EvolutionSuccess01"), pos, Quaternion.identity);
        StartCoroutine(EffectOff(effect, 1f));
    }

    public void StageUnLock(Transform tPos)
    {
        Vector3 pos = tPos.position;

        GameObject effect = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/StageUnlock01"), pos, Quaternion.identity);
        StartCoroutine(EffectOff(effect, 0.9f));
    }

    public void ItemUnLock(Transform tPos)
    {
        Vector3 pos = tPos.position;

        GameObject effect = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/ItemUnlock01"), pos, Quaternion.identity);

        // Not passed to EffectOff, so this effect stays, following tPos, until something else
        // removes it.
        effect.transform.parent = tPos;
    }

    public void StageLevelSelected(Transform tPos) //스테이지 레벨 스테이지 선택 되었을때
    {
        if (stageLevelObj != null)
        {
            // The old marker goes through EffectOff with zero delay, and the field is then
            // overwritten with the new instance.
            StartCoroutine(EffectOff(stageLevelObj, 0f));
        }

        Vector3 pos = tPos.position;
        stageLevelObj = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/StageLevelSelected01"), pos, Quaternion.identity);
    }

    public void FreeCoinTime(Transform tPos, bool isActive) //로비 씬의 재화별 무료 버튼
    {
        if (freeCoinObj != null)
        {
            StartCoroutine(EffectOff(freeCoinObj, 0f));
        }

        // With isActive false, or when the lobby is not active, the call only removes the previous
        // marker.
        if (isActive && KZLobby_Lobby.isActive)
        {
            Vector3 pos = tPos.position;
            freeCoinObj = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/CircularPointShift01"), pos, Quaternion.identity);
        }
    }

    public void MissionClear(Transform tPos, bool isActive)
    {
        if (missionClearObj != null)
        {
            StartCoroutine(EffectOff(missionClearObj, 0f));
        }

        if (isActive && KZLobby_Lobby.isActive)
        {
            Vector3 pos = tPos.position;
            missionClearObj = (GameObject)Instantiate(HRResourceManager.GetResource("Lobby", "Effect/UI/CircularPointShift01"), pos, Quaternion.identity);
        }

    }

    
    #endregion

    #region Private
    IEnumerator EffectOff(GameObject obj, float time = 0f) //z2 이펙트 On/Off
    {
        yield return new WaitForSeconds(time);

        if (obj != null)
        {
            Destroy(obj);
        }

        // This clears only the local parameter; the caller's field still refers to the destroyed
        // object, which Unity then compares as null.
        obj = null;
    }

    public void AllEffectDestroy()
    {
        GameObject[] list;

        // FindGameObjectsWithTag returns only active objects, so inactive tagged effects survive
        // this call.
        list = GameObject.FindGameObjectsWithTag ("UI_Effect");

		for(int i = 0; i < list.Length; ++i)
        {
			Destroy(list[i]);
			// Nulling the entry only clears this local array, not any field that still refers to
			// the object.
			list[i] = null;
		}
    }
    #endregion

}//class
