/*
 * Refresh copies the player's current coin count into the coin label.
 */
using UnityEngine;

[System.Serializable]
public class KZCoinProcess
{
    public UILabel _coinLabel;

    public void Refresh()
    {
        _coinLabel.text = KZPlayerData.GetInstance().Coin.ToString();
    }
}
