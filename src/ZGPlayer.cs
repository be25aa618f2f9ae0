using UnityEngine;

public class ZGPlayer : MonoBehaviour
{
    public static ZGPlayer player = null;

    public Animator _animator;
    public ZGBuffFontEffect _buffFontEffect;
    public ZGBuffFontEffect[] _feverEffect = new ZGBuffFontEffect[6];

    public bool _isDamageAction = false;
    public float _playTime = 0.0f;
    public bool _isPlay = false;

    bool _isStop = false;
    bool _isShield = false;

    public Transform cachedTransform { get; private set; }

    void Awake()
    {
        player = this;
        cachedTransform = transform;
    }

    void Update()
    {
        if (_isPlay)
        {
            _playTime += Time.deltaTime;
        }
    }

    public void Init()
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        character.HP = character.MaxHP;

        _playTime = 0.0f;
        _isPlay = true;
        _isStop = _isShield = _isDamageAction = false;
        cachedTransform.position = ZGBlockManager._currentBlock.transform.position;

        PlayerQuestInGameCheckedClass.Init();
        KZPlayerInfoUI.Refresh();
    }

    public void Clk_Left()
    {
        throw new System.NotImplementedException();
    }

    public void Clk_RIght()
    {
        throw new System.NotImplementedException();
    }

    public void OnShield(bool isOn)
    {
        _isShield = isOn;
    }

    // true: 조작 잠금, false: 해제
    public void SetAction(bool isStop)
    {
        _isStop = isStop;
    }

    public void Expup(int exp)
    {
        KZSvStat stat = KZPlayerData.GetInstance().PlayerCharacter.GetStat();
        stat.EXP += exp;

        int nextExp = ZGDataContainer.GetExp(Mathf.Max(1, stat.LEVEL));
        while (nextExp > 0 && stat.EXP >= nextExp)
        {
            stat.EXP -= nextExp;
            stat.LEVEL++;
            nextExp = ZGDataContainer.GetExp(stat.LEVEL);

            PlayerQuestInGameCheckedClass.LEVEL_UP();
            if (_buffFontEffect != null)
            {
                _buffFontEffect.Play();
            }
        }
        KZPlayerInfoUI.Refresh();
    }
}
