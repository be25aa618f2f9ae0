/*
 * Potion button during play: Init binds the potion item and shows its count, Clk drinks one when
 * the cooldown is over and any remain, and Update drains the cooldown overlay.
 */
using UnityEngine;

[System.Serializable]
public class KZPotionProcess
{
    public UILabel _countLabel;
    public UISprite _coolTimeSprite;
    public TweenScale _bounceTween;
    public float _coolTime = 3.0f;

    KZSvItem _potion = null;
    float _time = 0.0f;

    public void Init(KZSvItem potion)
    {
        _potion = potion;
        _time = 0.0f;
        _coolTimeSprite.fillAmount = 0.0f;
        _countLabel.text = _potion.Value.ToString();
    }

    public void Update(float deltaTime)
    {
        if (_time <= 0.0f) return;

        _time -= deltaTime;
        // The overlay falls from full to empty; with a 3-second cooldown, 1.5 seconds left gives a
        // fill of 0.5.
        _coolTimeSprite.fillAmount = System.Math.Max(0.0f, _time) / _coolTime;
    }

    // 포션 사용: HP 회복, 개수 감소, 쿨타임
    public void Clk(KZSvCharacter character)
    {
        if (_time > 0.0f || _potion.Value <= 0) return;

        _potion.Value--;
        // A potion restores HP to the full maximum rather than a fixed amount.
        character.HP = character.MaxHP;
        _time = _coolTime;
        _countLabel.text = _potion.Value.ToString();

        PlayerQuestInGameCheckedClass.USE_POTION();
        PlayerQuestInGameCheckedClass.CLEAR_NO_HP = false;
        if (KZTutorialPlay.IsTutorial)
        {
            KZTutorialPlay.ClkPotion();
        }

        _bounceTween.ResetToBeginning();
        _bounceTween.PlayForward();
        KZPlayerInfoUI.Refresh();
    }

    // 버튼 튕김 트윈이 끝나면 (KZPlayerInfoUI.PotionBounceOff)
    public void BounceOff()
    {
        _bounceTween.transform.localScale = Vector3.one;
    }
}
