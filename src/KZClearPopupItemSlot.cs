/*
 * Fills one clear-popup slot with an item sprite name and its count as plain text.
 */
using UnityEngine;

public class KZClearPopupItemSlot : MonoBehaviour {
    public UISprite _sprite;
    public UILabel _count;

    public void Init (string spriteName, int count)
    {
        _sprite.spriteName = spriteName;
        _count.text = count.ToString();
    }
}
