/*
 * Creates ranged-monster projectiles at the monster's position with the first missile sprite and a
 * MonsterMissile that homes on the player, and tracks them so DeleteAll can destroy those still
 * alive and empty the list.
 */
using System.Collections.Generic;
using UnityEngine;

// 원거리(Attacker) 몬스터의 투사체: 쏠 때 만들어 모아 두고, 플레이 시작에 모두 지운다
public static class MonsterMissileManager
{
    static List<GameObject> _missileList = new List<GameObject>();

    public static void Fire(ZGMonster monster)
    {
        GameObject obj = new GameObject("MonsterMissile");
        obj.transform.position = monster.transform.position;
        obj.AddComponent<SpriteRenderer>().sprite = ZGGamePlay.INSTANCE._slimeKingMissileSpriteList[0];
        obj.AddComponent<MonsterMissile>()._monster = monster;
        _missileList.Add(obj);
    }

    public static void DeleteAll()
    {
        foreach (GameObject obj in _missileList)
            if (obj) Object.Destroy(obj);
        _missileList.Clear();
    }
}
