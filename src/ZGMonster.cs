/*
 * Runs one monster that sits on a block. Init copies its table row and scales HP and attack for
 * the player's map, stage and level. Update attacks on a timer while the player is in reach.
 * Damage applies hits and, at zero HP, frees the block and rewards the player. Init must run
 * first, because the other two read _monsterData and _block.
 */
using UnityEngine;

public class ZGMonster : MonoBehaviour
{
    public ZGExcelData_Monster _monsterData;

    ZGBlock _block;
    float _attackTime = 0.0f;

    // 표의 몬스터를 복사하고, 스테이지 난이도 배율로 HP/공격력을 올린다
    public void Init(ZGExcelData_Monster data)
    {
        KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
        enumStageLevel level = (enumStageLevel)character.CurrentStageLevel;
        _monsterData = new ZGExcelData_Monster();
        data.Copy(_monsterData);
        // The cast truncates the scaled value: a table HP of 101 with a multiplier of 1.25 gives
        // 126.25, which becomes 126.
        _monsterData.HP = (int)(data.HP * ZGDataContainer.GetLevelData(character.CurrentMap, character.CurrentStage, level));
        _monsterData.ATT = (int)(data.ATT * ZGDataContainer.GetLevelAttData(character.CurrentMap, character.CurrentStage, level));
        _block = transform.parent.GetComponent<ZGBlock>();
    }

    // 플레이어가 바로 앞 블록에 서 있으면 ASPD 초마다 공격한다. 원거리 몬스터(Attacker)는 DISTANCE 블록 안의 기사에게 투사체를 쏜다
    void Update()
    {
        ZGBlock current = ZGBlockManager._currentBlock;
        bool attacker = _monsterData.TYPE == OBJECT_TYPE.ATTACKER;
        if (ZGPlayer.player._isPlay == false || current == null || (attacker ? Mathf.Abs(current._thisTRS.position.z - _block._thisTRS.position.z) > _monsterData.DISTANCE : current._leftScript != _block && current._rightScript != _block))
        {
            // Leaving reach, or the end of play, resets the timer, so an attack needs ASPD seconds
            // of unbroken reach.
            _attackTime = 0.0f;
            return;
        }
        _attackTime += Time.deltaTime;
        if (_attackTime >= _monsterData.ASPD)
        {
            _attackTime = 0.0f;
            if (attacker) MonsterMissileManager.Fire(this);
            else ZGPlayer.player.OnAttacked(this);
        }
    }

    public void Damage(int att)
    {
        // Every hit removes at least 1 HP: an attack of 5 against DEF 8 still costs 1.
        _monsterData.HP -= Mathf.Max(1, att - _monsterData.DEF);
        if (_monsterData.HP > 0) return;

        _block._monsterTRS = null;
        Destroy(gameObject);
        ZGPlayer.player.GetCoin(_monsterData.COIN, _block._thisTRS.position);
        ZGPlayer.player.Expup(_monsterData.EXP);
        if (KZTutorialPlay.IsTutorial) KZTutorialPlay.MonsterKillOk();
    }
}
