/*
 * Spawns the cartoon prefab named by KZCartoon.CartoonKey at scene start, or loads the next scene
 * when that prefab can't be loaded; test mode spawns prefabName instead and stops there.
 */
using UnityEngine;

public class KZCartoonUI : MonoBehaviour {
    public bool isTest;
    public string prefabName = string.Empty;

    void Start()
    {
        if (isTest)
        {
            Test();
            return;
        }
        GameObject go = HRResourceManager.GetResource("Cartoon", string.Format("Cartoon/{0}", KZCartoon.CartoonKey));
        if (go == null)
        {
            // With no prefab, a key containing "in" in any letter case goes to PlayScene, and any
            // other key switches to the main music and returns to Lobby.
            if (KZCartoon.CartoonKey.ToLower().Contains("in"))
            {
                KZLoading.LoadLevel
                    ("PlayScene", null, 1.0f);
            }
            else
            {
                ZGSoundMgr.ChangeBGMSound("bgm_main");
                KZLoading.LoadLevel("Lobby", null, 1.0f);
            }
        }
        else
        {
            KZUTIL.Instantiate<Transform>(go.transform, null);
        }
        // Runs after either branch, so completion is reported even when a scene load was
        // requested.
        KZCartoon.CartoonComplete();
    }

    void Test()
    {
        GameObject go = HRResourceManager.GetResource("Cartoon", string.Format("Cartoon/{0}", prefabName));
        if (go != null)
        {
            KZUTIL.Instantiate<Transform>(go.transform, null);
        }
    }
}
