/*
 * Fills the clear popup's reward grid and grants the rewards. The parameterless Init must run
 * first, because it empties the list and caches the grid transform that Init(map, stage, star)
 * parents new slots to. The second Init rolls each reward by its rate, creates a slot for each
 * hit, picks an amount and adds it to the player's data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class KZClearItemData
{
    public UIGrid _grid = null;

    private Transform _gridTRS = null;

    List<tagKZRewardData> _rewardDataList = new List<tagKZRewardData>();

    public void Init()
    {
        _rewardDataList.Clear();

        _gridTRS = (_grid != null) ? _grid.transform : null;

        if (_gridTRS != null)
        {
            for (int i = 0; i < _gridTRS.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount stays steady while
                // this loop runs.
                GameObject.Destroy(_gridTRS.GetChild(i).gameObject);
            }
        }
    }

    public void Init(int map, int stage, int star)
    {
        tagKZRewardData[] rewards = ZGDataContainer.GetRewardData(map, stage);

        if(rewards != null)
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                // The rate is a fraction. A _rate of 0.3 makes the threshold 30, and 30 of the
                // integers 0 to 99 pass.
                if (Random.Range(0, 100) < (rewards[i]._rate * 100))
                {
                    _rewardDataList.Add(rewards[i]);
                }
            }
        }

        Transform prefabTRS = ZGDataContainer.GetPrefab("ClearItemSlot");

        for (int i = 0; i < _rewardDataList.Count; i++)
        {
            KZClearPopupItemSlot slot = KZUTIL.Instantiate<KZClearPopupItemSlot>(prefabTRS, _gridTRS);

            int value = 0;

            if(_rewardDataList[i]._type != enumKZSellType.EXP)
            {
                // The integer Random.Range excludes its upper bound, so non-EXP rewards range from
                // 1 to the star value inclusive; EXP gives the full value.
                value = Random.Range(1, _rewardDataList[i].GetValueToStar(star) + 1);
            }
            else
            {
                value = _rewardDataList[i].GetValueToStar(star);
            }

            // The reward is granted only when a slot was created for it.
            if (slot != null)
            {
                slot.Init(_rewardDataList[i]._type.ToString(), value);
                KZPlayerData.GetInstance().TakeIngredient(_rewardDataList[i]._type, value);
            }
        }

        _grid.Reposition();
    }
}
