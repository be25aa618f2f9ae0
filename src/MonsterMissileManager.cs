using UnityEngine;
using System.Collections.Generic;

public static class MonsterMissileManager
{
    static List<GameObject> _missileList = new List<GameObject>();

    public static void DeleteAll()
    {
        for (int i = 0; i < _missileList.Count; i++)
        {
            if (_missileList[i])
            {
                Object.Destroy(_missileList[i]);
            }
        }
        _missileList.Clear();
    }
}
