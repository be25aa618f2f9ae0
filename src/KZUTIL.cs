/*
 * Instantiate clones a prefab transform, parents it, zeroes its local position, sets unit local
 * scale and returns its T component, or null if cloning fails; NonAlpha is transparent white.
 */
using UnityEngine;

public static class KZUTIL  
{
    public static T Instantiate<T>(Transform prefab, Transform parent = null) where T : Component
    {
        Transform trs = Object.Instantiate(prefab) as Transform;
        if (trs != null)
        {
            trs.parent = parent;
            trs.localPosition = Vector3.zero;
            trs.localScale = Vector3.one;
            return trs.GetComponent<T>();
        }
        return null;
    }

    public static Color NonAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
}
