using UnityEngine;

public class KZZombieScrren : MonoBehaviour
{
    public GameObject _screen;

    public void Init()
    {
        _screen.SetActive(false);
    }
}
