/*
 * Groups the NGUI widgets of one item slot (code, sprite, name, grade stars, stat, two skills,
 * lock, buttons, price and step labels) as one serializable field set that Unity can show in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class ItemUISet
{
    public UILabel Code;
    public UISprite Sprite;
    public UILabel Name;
    public Transform[] GradeStar;
    public UILabel Stat;
    public UILabel StatValue;
    public UILabel Skill1;
    public UILabel Skill1Value;
    public UILabel Skill2;
    public UILabel Skill2Value;
    public UISprite Lock_BG;
    public UILabel Lock_RequireStar;
    public UISprite Button1;
    public UISprite Button2;
    public UILabel Price;
    public UISprite SellType;
    public UILabel ButtonStep;
    public UILabel ChangLabel;
    public UILabel EnchLabel;
    public UILabel EvolLabel;
    public UISprite TutorialBG;
    public UISprite BoxBg;
}
