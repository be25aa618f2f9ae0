using UnityEngine;

public class ZGWeapon : MonoBehaviour 
{
    #region 함수

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
    #endregion
}
