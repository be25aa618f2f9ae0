/*
 * Runs a memory mini-game for the death knight boss skill. Init resets the buttons and face and
 * starts StartAction, which picks a random ordered subset of buttons sized by difficulty, flashes
 * all of them, plays the sequence and then enables input. Clk_Button must then receive the buttons
 * in that order: finishing the sequence shows the complete face and calls SetAction(false), while
 * any wrong press shows the fail face and calls SetAction(true). Comlete hides the UI, spawns the
 * skill effect only after a failure, and tells the boss the skill has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZDeathKnightModeUI : MonoBehaviour
{
    public KZDeathKnightModeButton[] _buttonList = null;
    public UISprite _faceSprite = null;
    public TweenPosition _tweenPos = null;

    /// <summary>
    /// Holds the ordered button indices the player must repeat.
    /// </summary>
    private List<int> _indexList = new List<int>();
    private int _clickCount = 0;

    private bool _isClick = false;
    private bool _isFail = false;
    KZBossMonster _deathKnight = null;

    public void Init(KZBossMonster monster)
    {
        for (int i = 0; i < _buttonList.Length; i++)
        {
            _buttonList[i].Init();
        }

        _faceSprite.spriteName = "DK_Face_Default";
        this.transform.localPosition = Vector3.zero;
        _faceSprite.cachedTransform.localScale = Vector3.one;
        _faceSprite.alpha = 1;
        _deathKnight = monster;

        this.transform.parent.gameObject.SetActive(true);
        StartCoroutine(StartAction());
    }

    IEnumerator StartAction()
    {
        ZGSoundMgr.PlaySound("07_Boss_Skill");
        _isClick = false;
        _clickCount = 0;

        int lv = KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;

        // The sequence length grows with difficulty; level 1 gives 4 presses.
        int clickCount = lv * 2 + 2;

        _indexList.Clear();
        for (int i = 0; i < _buttonList.Length; i++)
        {
            _indexList.Add(i);
        }
        // Removes random indices until clickCount remain. With 9 buttons and a count of 4, it
        // removes 5; if the count is at least the number of buttons, all of them stay.
        for (int i = clickCount; i < _buttonList.Length; i++)
        {
            int rndIndex = Random.Range(0, _indexList.Count);
            _indexList.RemoveAt(rndIndex);
        }

        // Shuffles the chosen indices with 500 random swaps.
        for(int i = 0; i < 500; i++)
        {
            int rndIndex01 = Random.Range(0, _indexList.Count);
            int rndIndex02 = Random.Range(0, _indexList.Count);

            int temp = _indexList[rndIndex01];
            _indexList[rndIndex01] = _indexList[rndIndex02];
            _indexList[rndIndex02] = temp;
        }
        yield return null;

        // Alternates gray and blue on all buttons 8 times, 0.2 s apart.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < _buttonList.Length; j++)
            {
                if ((i % 2) == 0)
                {
                    _buttonList[j].GRAY_Up();
                }
                else
                {
                    _buttonList[j].Blue_Up();
                }
            }

            yield return new WaitForSeconds(0.2f);
        }

        for (int j = 0; j < _buttonList.Length; j++)
        {
            _buttonList[j].GRAY_Up();
        }

        yield return new WaitForSeconds(0.2f);

        // Shows each button in the sequence for 0.5 s, setting the previous one back to gray.
        for (int i = 0; i < _indexList.Count; i++)
        {
            if (i != 0)
            {
                _buttonList[_indexList[i - 1]].GRAY_Up();
            }

            _buttonList[_indexList[i]].Blue_Down();

            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.2f);

        for (int j = 0; j < _buttonList.Length; j++)
        {
            _buttonList[j].GRAY_Up();
        }

        // Presses are ignored until the whole sequence has been shown.
        _isClick = true;
    }

    public void Clk_Button(GameObject Button)
    {
        if (_isClick)
        {
            // _clickCount points at the next expected button in _indexList.
            if (_buttonList[_indexList[_clickCount]]._button.cachedGameObject == Button)
            {
                _buttonList[_indexList[_clickCount++]].Blue_Down();
               
                if (_clickCount == _indexList.Count)
                {
                    _isFail = false;
                    _isClick = false;

                    _faceSprite.spriteName = "DK_Face_Complete";

                    _tweenPos.ResetToBeginning();
                    _tweenPos.PlayForward();
                    _tweenPos.enabled = true;

                    ZGPlayer.player.SetAction(false);
                }
            }
            else
            {
                _isClick = false;

                _faceSprite.spriteName = "DK_Face_Fail";
                _isFail = true;

                UITweener[] tweenArr = _faceSprite.GetComponents<UITweener>();

                for (int i = 0; i < tweenArr.Length; i++)
                {
                    tweenArr[i].ResetToBeginning();
                    tweenArr[i].PlayForward();
                    tweenArr[i].enabled = true;
                }

                ZGPlayer.player.SetAction(true);
                // A wrong press ends the attempt; _isClick stays false, so later presses are
                // ignored.
                return;
            }
        }
    }

    public void Comlete()
    {
        this.transform.parent.gameObject.SetActive(false);

        if(_isFail)
        {
            Transform Obj = ZGDataContainer.GetPrefab("07_Boss_skill_3");
            if (Obj != null)
            {
                Transform finishObj = KZUTIL.Instantiate<Transform>(Obj, KZPlayerInfoUI.EffectCamera);
                finishObj.localPosition = Vector3.forward * 10f;

                finishObj.GetComponent<KZBossDeathKnightSkillAni>().InitLink(_deathKnight);
            }
        }

        // Called on both success and failure, after the failure effect has been spawned.
        _deathKnight.DeathKnight_SkillEnd();
    }
}
