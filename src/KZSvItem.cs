using UnityEngine;

[System.Serializable]
public class KZSvItem
{
    public string Code = string.Empty;
    public string Type = string.Empty;

    public int Value = 0;
}
