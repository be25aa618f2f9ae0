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
    public SpriteRenderer _spriteRenderer;

    // 블록 위에 놓인 오브젝트 (실행 중에 정해진다)
    [System.NonSerialized] public Transform _thisTRS;
    [System.NonSerialized] public Transform _monsterTRS;
    [System.NonSerialized] public Transform _trapTRS;
    [System.NonSerialized] public Transform _angelTRS;
    [System.NonSerialized] public Transform _chestTRS;
    [System.NonSerialized] public Transform _coinTRS;
    public Vector3 _initPos;

    void Awake()
    {
        _thisTRS = transform;
        SetNextBlock(_leftScript != null ? _leftScript.transform : null, _rightScript != null ? _rightScript.transform : null);
    }

    void Start()
    {
        _initPos = _thisTRS.position;
    }

    public void SetNextBlock(Transform left, Transform right)
    {
        _left = left;
        _right = right;
        _leftScript = left != null ? left.GetComponent<ZGBlock>() : null;
        _rightScript = right != null ? right.GetComponent<ZGBlock>() : null;
    }

    // ZGBlockManager.ChangeMonsterToGold 가 SendMessage 로 부른다
    void MakeCoin()
    {
        throw new System.NotImplementedException();
    }
}
