using UnityEngine;

// 보스 패턴의 블록 위에 선 맵의 보스 (표의 Boss 행). 데스나이트(Prefab "DeathKnight")는 HP 가 절반이 되면 스킬(미니게임)을 한 번 쓴다
public class KZBossMonster : ZGMonster
{
    int _maxHP;
    bool _isSkill = false;

    void Start()
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        Init(ZGDataContainer.GetMonsterBoss(character.CurrentMap, character.CurrentStage));
        _maxHP = _monsterData.HP;

        // The boss must sit directly under a ZGBlock; it registers as that block's monster.
        ZGBlock block = transform.parent.GetComponent<ZGBlock>();
        block._monsterTRS = transform;
        block._blockObjectType = BLOCK_OBJECT.MONSTER;
        ZGBackGroundMap.BossIn();
    }

    // 스킬 동안 보스는 공격하지 않고 기사는 묶인다
    void LateUpdate()
    {
        // Fires once, at half HP or less: with a maximum of 100, at 50.
        if (_isSkill || _monsterData.PREFAB != "DeathKnight" || _monsterData.HP * 2 > _maxHP) return;

        _isSkill = true;
        enabled = false;
        ZGPlayer.player.SetAction(true);
        KZPlayerInfoUI.OnDeathKnightModeUI(this);
    }

    public void DeathKnight_SkillEnd()
    {
        enabled = true;
    }
}
