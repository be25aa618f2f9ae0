/*
 * Controls the single player. It steps between blocks on left and right input, attacks a monster
 * in the way, collects coins and chests, takes hits from monsters, traps and falls, and ends the
 * stage at the goal or at zero HP. Awake publishes the static player and cachedTransform that
 * other classes read. Init must run after ZGBlockManager._currentBlock is set, because it places
 * the player there. Update advances the play time, the damage blink and both buffs each frame.
 */
using UnityEngine;

public class ZGPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one player wakes, the last one replaces the earlier.
    /// </summary>
    public static ZGPlayer player = null;

    public Animator _animator;
    public SpriteRenderer _head;
    public SpriteRenderer _body;
    public PlayerStateEffect _damageEffect;
    public float _damageEffectTime = 1.0f;
    public PlayerStateEffect_Stun _stunEffect;
    public ZGBUFFData _shieldBuff;
    public ZGBUFFData _reverseBuff;
    public float _buffTime = 10.0f;
    public ZGBuffFontEffect _powerUpEffect;
    public ZGBuffFontEffect _powerDownEffect;
    public UILabel _buffLabel;
    ZGBUFFUpdate_SHIELD _shieldUpdate = new ZGBUFFUpdate_SHIELD();
    ZGBUFFFUpdate_REVERSE _reverseUpdate = new ZGBUFFFUpdate_REVERSE();
    public ZGBuffFontEffect _buffFontEffect;
    public ZGBuffFontEffect[] _feverEffect = new ZGBuffFontEffect[6];

    public bool _isDamageAction = false;
    public float _playTime = 0.0f;
    public bool _isPlay = false;

    bool _isStop = false;
    bool _isShield = false;
    /// <summary>
    /// Seconds left of the damage blink. Damage sets it to _damageEffectTime and Update counts it
    /// down.
    /// </summary>
    float _effectTime = 0.0f;

    public Transform cachedTransform { get; private set; }

    void Awake()
    {
        player = this;
        cachedTransform = transform;
        _damageEffect.Init(_head, _body);
        _stunEffect.Init(_head, _body);
    }

    void Update()
    {
        if (_isPlay)
        {
            _playTime += Time.deltaTime;
        }
        // The countdown runs only while the blink plays, because it sits behind the &&. It stops
        // the effect when the time reaches zero and otherwise advances it by this frame. With 1.0
        // second at 60 fps, the blink lasts about 60 frames.
        if (_damageEffect.isPlay && (_effectTime -= Time.deltaTime) <= 0.0f)
        {
            _damageEffect.Stop();
        }
        else if (_damageEffect.isPlay)
        {
            _damageEffect.Play(Time.deltaTime);
        }
        BuffUpdate();
    }

    // 상자에서 나온 버프: 보호막(몬스터·함정·불의 피해를 막는다) 또는 좌우 반전, _buffTime 초 동안. 남은 시간은 기사를 따라다니는 라벨에
    public void OnBuff(PLAYER_BUFF buff)
    {
        // Picking up the same buff again reuses its data and restarts the timer at _buffTime, so
        // durations don't add up.
        ZGBUFFData data = buff == PLAYER_BUFF.SHIELD ? _shieldBuff : _reverseBuff;
        data.BUFF = buff;
        data.TIME = _buffTime;
        (buff == PLAYER_BUFF.SHIELD ? _powerUpEffect : _powerDownEffect).Play();
    }

    void BuffUpdate()
    {
        if (_shieldBuff.BUFF != PLAYER_BUFF.NONE) _shieldUpdate.Update(_shieldBuff);
        if (_reverseBuff.BUFF != PLAYER_BUFF.NONE) _reverseUpdate.Update(_reverseBuff);
        // Each active buff adds text such as "SHIELD 4 ". Ceiling rounds the seconds up, so 3.2
        // seconds left shows as 4. Trim removes the trailing space, and with no buff the label is
        // empty.
        _buffLabel.text = (BuffText(_shieldBuff) + BuffText(_reverseBuff)).Trim();
    }

    static string BuffText(ZGBUFFData data)
    {
        return data.BUFF == PLAYER_BUFF.NONE ? string.Empty : string.Format("{0} {1} ", data.BUFF, System.Math.Ceiling(data.TIME));
    }

    public void Init()
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        character.HP = character.MaxHP;

        _playTime = 0.0f;
        _isPlay = true;
        _isStop = _isShield = _isDamageAction = false;
        // _currentBlock must already be set; the player is placed on it.
        cachedTransform.position = ZGBlockManager._currentBlock.transform.position;

        PlayerQuestInGameCheckedClass.Init();
        KZPlayerInfoUI.Refresh();
        _buffLabel.GetComponent<KZLabelTracePlayer>().SetTarget(cachedTransform);
    }

    public void Clk_Left()
    {
        Move(true);
    }

    public void Clk_RIght()
    {
        Move(false);
    }

    // 그쪽 블록에 몬스터가 있으면 공격, 블록이 없으면 떨어졌다가 제자리로, 있으면 올라선다
    void Move(bool isLeft)
    {
        if (_isStop || _isPlay == false) return;
        // While the reverse buff lasts, a left press moves right and a right press moves left.
        if (_reverseBuff.BUFF != PLAYER_BUFF.NONE) isLeft = !isLeft;

        ZGBlock next = isLeft ? ZGBlockManager._currentBlock._leftScript : ZGBlockManager._currentBlock._rightScript;
        // A monster on the target block turns the press into an attack, and the player stays where
        // they are.
        if (next != null && next._monsterTRS != null)
        {
            if (KZTutorialPlay.IsTutorial) KZTutorialPlay.MonsterAttack();
            next._monsterTRS.GetComponent<ZGMonster>().Damage(KZPlayerData.GetInstance().PlayerCharacter.TotalAttack());
            return;
        }

        Vector3 pos = ZGBlockManager.NextMove(this, isLeft);
        ZGBlock block = ZGBlockManager._currentBlock;
        // _currentBlock is read after NextMove, and null there is treated as a fall. The player is
        // put back at the BeforeMove position, the no-fall quest flag is lost, and a tenth of max
        // HP is taken with integer division: MaxHP 95 costs 9.
        if (block == null)
        {
            PlayerQuestInGameCheckedClass.CLEAR_NO_FALL = false;
            cachedTransform.position = ZGBlockManager.BeforeMove(this, isLeft);
            Damage(KZPlayerData.GetInstance().PlayerCharacter.MaxHP / 10);
            return;
        }
        cachedTransform.position = pos;

        // Coin and chest objects are destroyed and their references cleared, so each can be
        // collected only once.
        if (block._coinTRS != null)
        {
            GetCoin(block._coin, block._thisTRS.position);
            Destroy(block._coinTRS.gameObject);
            block._coinTRS = null;
        }
        if (block._chestTRS != null)
        {
            Destroy(block._chestTRS.gameObject);
            block._chestTRS = null;
            // Random.Range with int arguments excludes the upper bound, so the result is 0 or 1,
            // giving an even chance of shield or reverse.
            OnBuff(Random.Range(0, 2) == 0 ? PLAYER_BUFF.SHIELD : PLAYER_BUFF.REVERSE);
        }

        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        if (block._blockType == BLOCK_TYPE.GOAL && KZTutorialPlay.IsTutorial)
        {
            // 튜토리얼의 GOAL: 결과 없이 끝나고, KZTutorialPlay 의 마지막 안내가 로비로 보낸다
            _isPlay = false;
            PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        }
        else if (block._blockType == BLOCK_TYPE.GOAL)
        {
            KZFeverUI.AddLetter();
            ZGUIManager._instance.StageEnd(true);
        }
        else if (block._left == null && block._right == null)
        {
            // A block with neither neighbour ends the current pattern. In fever mode, FeverLastMap
            // runs. Otherwise the next pattern is built, or a boss pattern if BOSS_MAP is set.
            // CurrentMap and CurrentStage are 1-based and are passed 0-based.
            if (KZFeverUI.IsFever) KZFeverUI.FeverLastMap();
            else if (ZGBlockManager.IsNextPattern(character.CurrentMap - 1, character.CurrentStage - 1)) ZGBlockManager.MakeNextPattern(block, character.CurrentMap - 1, character.CurrentStage - 1);
            else if (ZGBlockManager.BOSS_MAP) ZGBlockManager.MakeBossPattern(block, character.CurrentMap - 1);
        }
    }

    // 바로 앞 몬스터의 공격: 방패를 들고 있으면 막는다 (튜토리얼의 반격 단계에서는 막고 나서 반격한다)
    public void OnAttacked(ZGMonster monster)
    {
        if (_isShield)
        {
            PlayerQuestInGameCheckedClass.BLOCKING();
            if (KZTutorialPlay.IsCounterPossible)
            {
                KZTutorialPlay.CounterOK();
                monster.Damage(KZPlayerData.GetInstance().PlayerCharacter.TotalAttack());
            }
            if (KZTutorialPlay.IsTutorial) KZTutorialPlay.ShieldOK();
            return;
        }
        // The held shield is checked first, so a block is still counted for quests even when the
        // shield buff is also active. The buff alone cancels the hit without counting it.
        if (_shieldBuff.BUFF != PLAYER_BUFF.NONE) return;
        // Attack minus defence, with at least 1: an ATT of 12 against a defence of 20 still costs
        // 1.
        Damage(Mathf.Max(1, monster._monsterData.ATT - KZPlayerData.GetInstance().PlayerCharacter.TotalDefence()));
    }

    public void TrapDamage()
    {
        if (_shieldBuff.BUFF != PLAYER_BUFF.NONE) return;
        // The no-trap flag is cleared only when the shield buff does not cancel the hit.
        PlayerQuestInGameCheckedClass.CLEAR_NO_TRAP = false;
        Damage(KZPlayerData.GetInstance().PlayerCharacter.MaxHP / 10);
        if (KZTutorialPlay.IsTutorial) KZTutorialPlay.TrapDamage();
    }

    // 모든 피해는 여기로: HP 감소, 깜빡임, HP 0 이면 패배
    void Damage(int damage)
    {
        // StageEnd clears _isPlay, so once the stage is over, later hits do nothing and a second
        // lethal hit cannot end the stage again.
        if (_isPlay == false) return;

        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        character.HP -= damage;
        PlayerQuestInGameCheckedClass.CLEAR_NO_DAMAGE = false;

        _isDamageAction = true;
        _animator.SetInteger("Change", 1);
        _effectTime = _damageEffectTime;
        _damageEffect.Play(0.0f);
        KZPlayerInfoUI.Refresh();

        if (character.HP <= 0)
        {
            ZGUIManager._instance.StageEnd(false);
        }
    }

    public void GetCoin(int coin, Vector3 pos)
    {
        // Zero or negative amounts add nothing and show no label.
        if (coin <= 0) return;

        KZPlayerData.GetInstance().Coin += coin;
        PlayerQuestInGameCheckedClass.GET_COIN(coin);
        Transform camera = KZPlayerInfoUI.EffectCamera;
        KZUTIL.Instantiate<KZCoinLabel>(ZGDataContainer.GetPrefab("CoinLabel"), camera).Init(coin.ToString(), pos, camera.GetComponent<Camera>());
        KZPlayerInfoUI.CoinRefresh();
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

        // The first lookup uses at least level 1. The loop carries leftover experience forward:
        // needing 50 per level and holding 130 gives two levels with 30 left. A requirement of
        // zero or less stops the loop.
        int nextExp = ZGDataContainer.GetExp(Mathf.Max(1, stat.LEVEL));
        while (nextExp > 0 && stat.EXP >= nextExp)
        {
            stat.EXP -= nextExp;
            stat.LEVEL++;
            nextExp = ZGDataContainer.GetExp(stat.LEVEL);

            PlayerQuestInGameCheckedClass.LEVEL_UP();
            _buffFontEffect.Play();
        }
        KZPlayerInfoUI.Refresh();
    }
}
