/*
 * One block of a path pattern. Awake caches the transform and fills the _left/_right Transforms
 * from the linked scripts through SetNextBlock. Start rolls what stands on the block, instantiates
 * it as a child, and records it in the matching *TRS field, which other code reads to know what is
 * on the block. SetNextBlock keeps the Transform fields and the script fields matched whenever the
 * links change.
 */
using UnityEngine;

public class ZGBlock : MonoBehaviour
{
    // 패턴 안의 다음 블록은 _leftScript/_rightScript 로 연결한다 (_left/_right 는 그 Transform)
    public ZGBlock _leftScript;
    public ZGBlock _rightScript;
    [System.NonSerialized] public Transform _left;
    [System.NonSerialized] public Transform _right;

    public BLOCK_TYPE _blockType = BLOCK_TYPE.NORMAL;
    public BLOCK_OBJECT _blockObjectType = BLOCK_OBJECT.COIN;
    public ZGBlockTypeData[] _blockTypeData;
    public SpriteRenderer _spriteRenderer;

    // 블록 위에 놓인 오브젝트 (실행 중에 정해진다)
    [System.NonSerialized] public Transform _thisTRS;
    [System.NonSerialized] public Transform _monsterTRS;
    [System.NonSerialized] public Transform _trapTRS;
    [System.NonSerialized] public Transform _angelTRS;
    [System.NonSerialized] public Transform _chestTRS;
    [System.NonSerialized] public Transform _coinTRS;
    public int _coin;
    /// <summary>
    /// Recorded in Start, as the block's position before anything moves it.
    /// </summary>
    public Vector3 _initPos;

    void Awake()
    {
        _thisTRS = transform;
        // Done in Awake, so the links and _thisTRS are ready before any Start runs.
        SetNextBlock(_leftScript != null ? _leftScript.transform : null, _rightScript != null ? _rightScript.transform : null);
    }

    // 블록 위에 올릴 것을 확률(%)로 고른다
    void Start()
    {
        _initPos = _thisTRS.position;
        // Percents are subtracted in order until the result goes negative. With coin 50, monster
        // 30 and trap 20, a roll of 65 leaves 15 after the coin entry, then -15 after the monster
        // entry, so a monster is placed. If the percents add up to less than 100, a roll past them
        // places nothing.
        int rand = Random.Range(0, 100);
        for (int i = 0; i < _blockTypeData.Length; i++)
        {
            if ((rand -= _blockTypeData[i]._percent) >= 0) continue;
            _blockObjectType = _blockTypeData[i]._blockType;
            KZSvCharacter character = KZPlayerData.GetInstance().PlayerCharacter;
            if (_blockObjectType == BLOCK_OBJECT.MONSTER || _blockObjectType == BLOCK_OBJECT.ATTACKER)
            {
                // 원거리 몬스터(Attacker)는 표에 그 맵의 행이 있을 때만 선다
                ZGExcelData_Monster[] group = _blockObjectType == BLOCK_OBJECT.MONSTER ? ZGDataContainer.GetMonsterGroup(character.CurrentMap, character.CurrentStage) : ZGDataContainer.GetAttackerGroup(character.CurrentMap, character.CurrentStage);
                // With no rows for this map and stage, the type stays MONSTER or ATTACKER but no
                // monster object is made.
                if (group.Length == 0) return;
                ZGExcelData_Monster data = group[Random.Range(0, group.Length)];
                _monsterTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab(data.PREFAB), _thisTRS);
                _monsterTRS.GetComponent<ZGMonster>().Init(data);
            }
            else if (_blockObjectType == BLOCK_OBJECT.TRAP)
            {
                // Only traps whose STAGE is at most the current map can be picked.
                ZGExcelData_Trap[] traps = System.Array.FindAll(ZGDataContainer.GetTrapGroups(), x => x.STAGE <= character.CurrentMap);
                if (traps.Length == 0) return;
                ZGExcelData_Trap data = traps[Random.Range(0, traps.Length)];
                _trapTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab(data.CODE), _thisTRS);
                _trapTRS.GetComponent<ZGTrap>().SetZGStatus(data);
            }
            else if (_blockObjectType == BLOCK_OBJECT.CHEST)
            {
                _chestTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab("Chest"), _thisTRS);
            }
            else if (_blockObjectType == BLOCK_OBJECT.ANGEL)
            {
                _angelTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab("Angel"), _thisTRS);
            }
            else
            {
                MakeCoin();
            }
            // Only the first matching entry is used.
            return;
        }
    }

    public void SetNextBlock(Transform left, Transform right)
    {
        _left = left;
        _right = right;
        // A linked object without a ZGBlock leaves that script link null.
        _leftScript = left != null ? left.GetComponent<ZGBlock>() : null;
        _rightScript = right != null ? right.GetComponent<ZGBlock>() : null;
    }

    // 맵의 블록 표(Block)에서 금 > 은 > 동 순서로 확률(%)을 굴려 코인 양을 정한다 (ZGBlockManager.ChangeMonsterToGold 가 SendMessage 로도 부른다)
    void MakeCoin()
    {
        // Set before the roll, so the type is COIN even when no coin comes out.
        _blockObjectType = BLOCK_OBJECT.COIN;
        // The row key is taken from the map number, for example "BLOCK_3" on map 3.
        ZGExcelData_Block data = ZGDataContainer.GetExcelData("Block", "BLOCK_" + KZPlayerData.GetInstance().PlayerCharacter.CurrentMap) as ZGExcelData_Block;
        // With gold 10, silver 30 and bronze 60, a roll of 25 leaves 15, then -15, so silver is
        // chosen. The +1 makes the maximum reachable, because the integer Random.Range excludes
        // its upper bound. A roll past all the rates returns without a coin object and leaves
        // _coin unchanged.
        float rand = Random.Range(0f, 100f);
        if ((rand -= data.GOLD_RATE) < 0) _coin = Random.Range(data.GOLD_MIN, data.GOLD_MAX + 1);
        else if ((rand -= data.SILVER_RATE) < 0) _coin = Random.Range(data.SILVER_MIN, data.SILVER_MAX + 1);
        else if ((rand -= data.BRONZE_RATE) < 0) _coin = Random.Range(data.BRONZE_MIN, data.BRONZE_MAX + 1);
        else return;
        _coinTRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab("Coin"), _thisTRS);
    }
}
