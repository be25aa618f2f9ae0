/*
 * Builds the level as a tree of block patterns under this object and tracks the player's place on
 * it through static fields. Init clears old patterns and, by tutorial, fever or normal mode,
 * clones a start pattern and chains further patterns onto its end blocks. Each chained pattern
 * sits one diagonal step from the block it follows and is linked to it on a random side. NextMove
 * and BeforeMove walk _currentBlock along those links, and FindBlock locates a block by depth.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ZGBlockPatternContainer
{
	public ZGBlockPattern[] _blockPattern;
    public string TAG = string.Empty;
}
public class ZGBlockManager : MonoBehaviour 
{
    /// <summary>
    /// One container per map and stage slot, indexed map * STAGE_MAX_COUNT + stage with zero-based
    /// map and stage; its patterns are handed out in array order.
    /// </summary>
    public List<ZGBlockPatternContainer> _blockPatterns = new List<ZGBlockPatternContainer>();    
    public ZGBlockPattern _safePattern_MID;
    public ZGBlockPattern _safePattern_END;
    public ZGBlockPattern[] _bossPatterns;
    public ZGBlockPattern[] _startPattern;
    public ZGBlockPattern _tutorialPattern;
    public static ZGBlock _currentBlock;
    public static ZGBlock _beforeBlock;

    public static ZGBlock _playerLockBlock;
    ZGBlockPattern _pattern;
    static ZGBlockManager _instance;

    /// <summary>
    /// Next index into the current slot's pattern array; it is shared by every branch and reset
    /// only in Init's normal branch.
    /// </summary>
    int _currentPattern = 0;

    /// <summary>
    /// True on a map's last stage; then a slot's final pattern gets no safe END pattern after it.
    /// </summary>
    public static bool BOSS_MAP = false;
    public static STAGE_TYPE _stageType;

    // Fever
    public ZGBlockPattern[] _feverModePattern;
    public ZGBlockPattern _feverStartPattern;
    public ZGBlockPattern _feverEndPattern;

	void Awake ()
    {
        _instance = this;
        if (KZPlayerData.GetInstance().PlayerCharacter == null)
        {
            KZPlayerData.GetInstance().SelectCharacter(enumKZCHARACTER.ZIG);
        }
    }

	public void Init () {
        // Destroy is deferred to the end of the frame, so the children stay in place and indexing
        // up to childCount stays valid during the loop.
        for (int index = 0; index < transform.childCount; index++)
        {
            Transform trs = transform.GetChild(index);
            if (trs != null)
            {
                Destroy(trs.gameObject);
                trs = null;
            }
        }

        BOSS_MAP = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage == KZPlayerData.STAGE_MAX_COUNT ? true : false;
        // CurrentMap and CurrentStage are one-based; map and stage become zero-based slot indices.
        int map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap - 1;
        int stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage -1;
        _playerLockBlock = null;

        if (KZTutorialPlay.IsTutorial == false)
        {
            if (KZFeverUI.IsFever)
            {
                _pattern = MakeStartPattern(_feverStartPattern);
                _currentBlock = _pattern._blockList[0];
                // A random fever pattern is linked only after the start pattern's first end block,
                // and _pattern then holds that fever pattern rather than the start pattern.
                _pattern = MakePattern(_feverModePattern[UnityEngine.Random.Range(0, _feverModePattern.Length)], _pattern._lastBlockList[0]);
                _stageType = STAGE_TYPE.Fever;
            }
            else if (KZFeverUI.IsFeverLastMap)
            {
                _pattern = MakeStartPattern(_feverEndPattern);
                _currentBlock = _pattern._blockList[0];
                _stageType = ZGDataContainer.GetStageType(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);
            }
            else
            {
                // Max keeps a negative map value on the first start pattern.
                _pattern = MakeStartPattern(_startPattern[Mathf.Max(0, map)]);
                _currentBlock = _pattern._blockList[0];

                // Each end of the start pattern consumes the next slot pattern, so a start pattern
                // with two ends takes patterns 0 and 1.
                _currentPattern = 0;
                for (int index = 0; index < _pattern._lastBlockList.Length; index++)
                {
                   MakeNextPattern(_pattern._lastBlockList[index], map, stage);
                }
                _stageType = ZGDataContainer.GetStageType(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);
            }
        }
        else
        {
            _pattern = MakeStartPattern(_tutorialPattern);
            _currentBlock = _pattern._blockList[0];
            _stageType = STAGE_TYPE.Normal;
        }
    }

    /// <summary>
    /// Takes the slot's next pattern, advancing _currentPattern, and clones it after lastBlock;
    /// returns null once the slot is exhausted.
    /// </summary>
    public ZGBlockPattern MakePattern(ZGBlock lastBlock, int map, int stage)
    {
        ZGBlockPattern pattern = GetPattern(map, stage);
        if (pattern == null)
        {
            return null;
        }
        return MakePattern(pattern, lastBlock);
    }

    public static ZGBlockPattern MakeBossPattern(ZGBlock lastBlock, int map)
    {
        ZGBlockPattern pattern = _instance.GetBossPattern(map);
        if(pattern == null)
        {
            return null;
        }
        return _instance.MakePattern(pattern, lastBlock);
    }

    public static ZGBlockPattern MakeNextPattern(ZGBlock lastBlock, int map, int stage)
    {
        ZGBlockPattern pattern = null;
        pattern = _instance.MakePattern(lastBlock, map, stage);
        if (pattern == null)
        {
            return null;
        }
        int index = 0;
        // Checked after GetPattern has advanced _currentPattern, so it asks whether any pattern is
        // left. With three patterns, calls one and two see 3 > 1 and 3 > 2 and close with MID,
        // while call three sees 3 > 3 false and closes with END.
        ZGBlockPattern end = _instance.isNextPattern(map, stage) ? _instance._safePattern_MID : _instance._safePattern_END;
        // On a boss map the END case returns the _safePattern_END field itself instead of the new
        // pattern, and nothing is hung from the new pattern's ends.
        if (end == _instance._safePattern_END && BOSS_MAP == true)
            return end;
      
        for (; index < pattern._lastBlockList.Length; )
        {
            if (pattern._lastBlockList[index] == null)
            {
                Debug.LogError("Last Block is null");
            }
            else
            {
                // Each end block is reset to NORMAL before the safe pattern is attached to it.
                pattern._lastBlockList[index]._blockType = BLOCK_TYPE.NORMAL;
                _instance.MakePattern(end, pattern._lastBlockList[index]);
            }
            ++index;
        }

        return pattern;
    }
    /// <summary>
    /// With a lastBlock, the clone is placed one diagonal step from it on a random side, and that
    /// side of lastBlock is linked to the clone's first block; without one, it stays at the local
    /// origin.
    /// </summary>
    ZGBlockPattern MakePattern(ZGBlockPattern pattern, ZGBlock lastBlock)
    {
        Transform trs = Transform.Instantiate(pattern.transform) as Transform;
        trs.parent = transform;
        trs.localScale = Vector3.one;
        trs.localPosition = Vector3.zero;
        
        if(trs != null)
        {
            ZGBlockPattern newPattern = trs.GetComponent<ZGBlockPattern>();
            if (lastBlock != null)
            {
                bool isLeft = (UnityEngine.Random.Range(0, 2) == 0) ? true : false;
                trs.position = NextPos(lastBlock.transform.position, isLeft);

                if (newPattern != null)
                {
                    if (isLeft)
                    {
                        lastBlock.SetNextBlock(newPattern._blockList[0].transform, null);
                    }
                    else
                    {
                        lastBlock.SetNextBlock(null, newPattern._blockList[0].transform);
                    }
                }
            }
            else
            {
                trs.localPosition = Vector3.zero;
            }
            return newPattern;
        }
        return null;
    }

    ZGBlockPattern MakeStartPattern(ZGBlockPattern pattern)
    {
        Transform trs = Transform.Instantiate(pattern.transform) as Transform;
        trs.parent = transform;
        trs.localScale = Vector3.one;
        trs.localPosition = Vector3.zero;
        return trs.GetComponent<ZGBlockPattern>();
    }

    ZGBlockPattern GetPattern( int map,int stage)
    {
        int patternIndex = map * KZPlayerData.STAGE_MAX_COUNT + stage;
        if(_currentPattern >= _blockPatterns[patternIndex]._blockPattern.Length)
        {
            return null;
        }

        return _blockPatterns[patternIndex]._blockPattern[_currentPattern++];
    }

    bool isNextPattern(int map, int stage)
    {
        int patternIndex = map * KZPlayerData.STAGE_MAX_COUNT + stage;
        return _blockPatterns[patternIndex]._blockPattern.Length > _currentPattern ? true : false;
    }
     public static bool IsNextPattern(int map, int stage)
     {
         return _instance.isNextPattern(map, stage);
     }

     public static bool EqualEndPattern(ZGBlockPattern pattern)
     {
         return pattern.gameObject.name.Contains("END");
     }

	ZGBlockPattern GetBossPattern(int map)
	{
		return _bossPatterns[map];
	}
    /// <summary>
    /// NextPosision
    /// </summary>
    public static Vector3 NextPos(Vector3 Pos,bool isLeft)
    {
        Vector3 pos = Pos;

        pos.x += isLeft ? -0.14f : 0.14f;
        pos.y += 0.07f;
        ++pos.z;

        return pos;
    }

    /// <summary>
    /// Moves _currentBlock to its left or right link, keeps the old one in _beforeBlock and prefers
    /// the left link for _nextBlock. The returned position steps as in NextPos even when that side
    /// has no block; then _currentBlock becomes null and _nextBlock keeps its old value.
    /// </summary>
    public static Vector3 NextMove(ZGPlayer player, bool isLeft)
    {
        Vector3 pos = Vector3.zero;
        _beforeBlock = _currentBlock;
        if(isLeft)
        {
            _currentBlock = _currentBlock._leftScript;
        }
        else
        {
            _currentBlock = _currentBlock._rightScript;
        }
        if(_currentBlock != null)
        {
            if(_currentBlock._leftScript != null)
            {
                _nextBlock = _currentBlock._leftScript;
            }
            else
            {
                _nextBlock = _currentBlock._rightScript;
            }
        }
        pos = player.cachedTransform.position;
        pos.x += isLeft ? -0.14f : 0.14f;
        pos.y += 0.07f;
        ++pos.z;

        return pos;
    }

    /// <summary>
    /// Steps back to _beforeBlock and returns its position, without using player or isLeft; only
    /// one step is remembered because _beforeBlock is cleared.
    /// </summary>
    public static Vector3 BeforeMove(ZGPlayer player, bool isLeft)
    {
        Vector3 pos = Vector3.zero;
        _currentBlock = _beforeBlock;
        _beforeBlock = null;
        pos = _currentBlock.transform.position;
        return pos;
    }

    /// <summary>
    /// Converts monsters on blocks reachable through _left and _right links. Starting at count 0,
    /// each call converts its direct children and recurses with count + 1, and the call at count 10
    /// returns at once, so depths 1 to 10 change but the starting block does not.
    /// </summary>
    public static void ChangeMonsterToGold(ZGBlock block,int count)
    {
        if (count + 1 > 10)
            return;
        ZGBlock bl = null;
        if(block._left != null)
        {
            bl = block._left.GetComponent<ZGBlock>();
            ChangeMonsterToGold(bl);
            ChangeMonsterToGold(bl, count+1);
        }

        if(block._right != null)
        {
            bl = block._right.GetComponent<ZGBlock>();
            ChangeMonsterToGold(bl);
            ChangeMonsterToGold(bl, count+1);
        }
    }

    /// <summary>
    /// Only MONSTER blocks that still hold a monster change: the monster is destroyed, MakeCoin is
    /// sent to the block, and a Change effect is parented at the block's origin.
    /// </summary>
    static void ChangeMonsterToGold(ZGBlock block)
    {
        Transform change;

        if(block != null && block._monsterTRS != null && block._blockObjectType == BLOCK_OBJECT.MONSTER)
        {
            Destroy(block._monsterTRS.gameObject);
            block._monsterTRS = null;
            change = ZGDataContainer.GetPrefab("Change");
            block.SendMessage("MakeCoin");//코인으로 대체
            if (change != null)
            {
                Transform trs = Transform.Instantiate(change) as Transform;

                if (trs != null)
                {
                    trs.parent = block._thisTRS;
                    trs.localScale = Vector3.one;
                    trs.localPosition = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// The block after _currentBlock that NextMove sets, preferring the left link.
    /// </summary>
    public static ZGBlock _nextBlock = null;
    /// <summary>
    /// Clears the block following changeBlock, the left one when _left is set and otherwise the
    /// right one. It strips every object, makes the block a STRONG coin block with sprite d1, stops
    /// its coroutines and returns it to _initPos.
    /// </summary>
    public static void SetSafeBlock(ZGBlock changeBlock)
    {
        ZGBlock block = changeBlock._left != null ? changeBlock._leftScript : changeBlock._rightScript;

        if(block != null)
        {
            block._blockObjectType = BLOCK_OBJECT.COIN;
            if(block._thisTRS.childCount > 0)
            {
                if(block._monsterTRS != null)
                {
                    Destroy(block._monsterTRS.gameObject);
                    block._monsterTRS = null;
                }
                if(block._trapTRS != null)
                {
                    Destroy(block._trapTRS.gameObject);
                    block._trapTRS = null;
                }
                if(block._angelTRS != null)
                {
                    Destroy(block._angelTRS.gameObject);
                    block._angelTRS = null;
                }
                if(block._chestTRS != null)
                {
                    Destroy(block._chestTRS.gameObject);
                    block._chestTRS = null;
                }
                if(block._coinTRS != null)
                {
                    Destroy(block._coinTRS.gameObject);
                    block._coinTRS = null;
                }
            }
            block._blockType = BLOCK_TYPE.STRONG;
            block._spriteRenderer.sprite = ZGDataContainer.GetSprite("d1");
            block.StopAllCoroutines();
            block._thisTRS.position = block._initPos;
        }
    }

    /// <summary>
    /// Scans pattern instances in child order for the first whose z exceeds the given z, then
    /// returns the previous pattern's first block at or beyond that z. If none qualifies the scan
    /// continues. It returns null when the first pattern already lies beyond z or no pattern does,
    /// so the last pattern is never searched.
    /// </summary>
    public static ZGBlock FindBlock(float z)
    {
        if (_instance != null)
        {
            Transform parents = _instance.transform;
            for (int i = 0; i < parents.childCount; i++)
            {
                var item = parents.GetChild(i);
                if (z < item.position.z)
                {
                    if (i == 0) return null;

                    Transform child = parents.GetChild(i - 1);
                    for (int j = 0; j < child.childCount; j++)
                    {
                        var c = child.GetChild(j);
                        if (z <= c.position.z)
                        {
                            return c.GetComponent<ZGBlock>();
                        }
                    }
                }

            }
        }
        return null;
    }
}
