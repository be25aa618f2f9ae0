/*
 * Runs the first-play tutorial as a chain of KZPopup tutorial pages. Each page gets the next step
 * as its callback, and that step shows touch hints and often starts a coroutine that polls
 * ZGBlockManager._currentBlock until the player reaches the spot the step waits for, which then
 * opens the next page. Game code reports events through the static methods (trap hit, potion
 * click, monster attack, shield, counter, kill), and these act on the single _instance set in
 * Start. Flags and counters in that instance decide when each event advances the chain. The time
 * attack and invisible mode hints are separate one-time popups remembered in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;

public class KZTutorialPlay : MonoBehaviour
{
    [SerializeField]
    public GameObject _rightMove;
    [SerializeField]
    public GameObject _leftMove;
    [SerializeField]
    public GameObject _potionMove;
    [SerializeField]
    public GameObject[] _shieldMove;
    [SerializeField]
    public GameObject[] _counterMove;

    [SerializeField]
    public KZClearDefeat _clearObject;

    public GameObject _leftTouch;
    public GameObject _rightTouch;

    public GameObject _shieldGameObject;
    public GameObject _potionGameObject;

    public GameObject[] _tutorialOffObject;
    /// <summary>
    /// Holds the monster's ASPD from before CheckedMonsterPos set it to 99999; Shield, Counter and
    /// MonsterRest write it back.
    /// </summary>
    private float _saveMonsterSpd = 0f;

    /// <summary>
    /// Decremented on every MonsterAttack call; starting from 3, the third call is the one that can
    /// open the MonsterAttack page.
    /// </summary>
    private int attackCnt = 3;
    private bool _potionUse = false;
    private bool _monsterAttack = false;

    private bool _shield = false;
    private bool _counterAttack = false;
    /// <summary>
    /// ShieldOK only decrements this while it is above zero; at 0 the first ShieldOK call advances
    /// straight away.
    /// </summary>
    private int shieldCnt = 0;

    /// <summary>
    /// CounterOK uses up these two calls first, so the third counter made while IsCounterPossible
    /// holds opens the Counter page.
    /// </summary>
    private int countAttCnt = 2;

    /// <summary>
    /// Set in CheckedMonsterPos; Shield, ShieldOK, Counter, CounterOK and MonsterRest read its
    /// monster data, so they depend on that step having run first.
    /// </summary>
    private ZGMonster _mon = null;

    /// <summary>
    /// True from ShieldOK's advance until MonsterRest sets _counterAttack; false when no tutorial
    /// instance exists.
    /// </summary>
    public static bool IsCounterPossible
    {
        get
        {
            if (_instance == null) return false;

            return _instance._shield && !_instance._counterAttack;
        }
    }

    static KZTutorialPlay _instance = null;
    public static bool IsTutorial = false;

    private void Awake()
    {
        // True for any stored value other than "Y", including when the key is unset and the
        // default "N" is read.
        IsTutorial = PlayerPrefs.GetString("TUTORIAL_PLAY", "N").Equals("Y") ? false : true;

        if (IsTutorial == false)
        {
            // Only this component is removed, so the scene plays without the tutorial; Start never
            // runs, so _instance is not pointed at this object.
            Destroy(this);
            return;
        }

        // Everything the tutorial controls starts hidden, and each step switches on only the hints
        // it needs.
        for (int i = 0; i < _tutorialOffObject.Length; ++i)
        {
            _tutorialOffObject[i].SetActive(false);
        }

        _shieldGameObject.SetActive(false);
        _potionGameObject.SetActive(false);

        _leftTouch.SetActive(false);
        _rightTouch.SetActive(false);
        ShieldMove(false);
        CounterMove(false);
    }

    private void Start()
    {
        // Assigned here rather than in Awake, so the static entry points reach this object only
        // once Start has run.
        _instance = this;
    }

    /// <summary>
    /// Entry point of the chain: from here each step opens a page and passes the method for the
    /// following step as its callback.
    /// </summary>
    public void TutorialStart()
    {
        KZPopup.Instance.OnOpenTutorial("RightMove", RightMove);
    }

    private void ShieldMove(bool isActive)
    {
        for (int i = 0; i < _shieldMove.Length; ++i)
        {
            _shieldMove[i].SetActive(isActive);
        }
    }

    private void CounterMove(bool isActive)
    {
        for (int i = 0; i < _counterMove.Length; ++i)
        {
            _counterMove[i].SetActive(isActive);
        }
    }

    void RightMove()
    {
        _rightTouch.SetActive(true);
        _rightMove.SetActive(true);

        StartCoroutine(CheckedRight());
    }

    /// <summary>
    /// Waits one frame, then until a current block exists and has no _right neighbour, before
    /// moving to the left-move step.
    /// </summary>
    IEnumerator CheckedRight()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._right != null) yield return null;

        RightMoveNext();
    }

    void RightMoveNext()
    {
        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        KZPopup.Instance.OnOpenTutorial("LeftMove", LeftMove);
    }

    void LeftMove()
    {
        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
        _leftMove.SetActive(true);
        _leftTouch.SetActive(true);

        StartCoroutine(CheckedLeft());
    }

    IEnumerator CheckedLeft()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._left != null) yield return null;

        WeakBlockStart();
    }

    void WeakBlockStart()
    {
        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        KZPopup.Instance.OnOpenTutorial("WeakBlock", WeakBlockReady);
    }

    void WeakBlockReady()
    {
        _rightMove.SetActive(true);
        _rightTouch.SetActive(true);

        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        StartCoroutine(CheckedTrap());
    }

    /// <summary>
    /// Each wait re-reads _currentBlock every frame, so the checks are made against whichever block
    /// the player is on at that moment.
    /// </summary>
    IEnumerator CheckedTrap()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._right == null) yield return null;
        while (ZGBlockManager._currentBlock._rightScript._blockObjectType != BLOCK_OBJECT.TRAP) yield return null;

        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        KZPopup.Instance.OnOpenTutorial("Trap", TrapReady);
    }

    void TrapReady()
    {
        _rightMove.SetActive(true);
        _rightTouch.SetActive(true);

        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        StartCoroutine(CheckedTrapDamage());
    }

    IEnumerator CheckedTrapDamage()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._trapTRS == null) yield return null;

        // SetAction(true) here is paired with the SetAction(false) that TrapAction makes once
        // TrapDamage is reported.
        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
        _leftMove.SetActive(false);
        _leftTouch.SetActive(false);

        ZGPlayer.player.SetAction(true);
    }

    /// <summary>
    /// Static entry point for the trap hit; it runs the coroutine on _instance, so the tutorial
    /// must have started.
    /// </summary>
    public static void TrapDamage()
    {
        _instance.StartCoroutine(_instance.TrapAction());
    }

    IEnumerator TrapAction()
    {
        yield return new WaitForSeconds(0.5f);

        ZGPlayer.player.SetAction(false);
        ZGPlayer.player.Clk_RIght();

        KZPopup.Instance.OnOpenTutorial("TrapDamage", UsePotion);
    }

    void UsePotion()
    {
        this._rightTouch.SetActive(false);
        this._rightMove.SetActive(false);

        _potionMove.SetActive(true);
        _potionGameObject.SetActive(true);
    }

    public static void ClkPotion()
    {
        // _potionUse only becomes true in MonsterMoveReady, so clicks made before that callback
        // runs open the UsePotion page again.
        if (_instance._potionUse == false)
        {
            KZPopup.Instance.OnOpenTutorial("UsePotion", _instance.MonsterMoveReady);

            _instance._potionMove.SetActive(false);
        }
    }

    private void MonsterMoveReady()
    {
        _instance._rightMove.SetActive(true);
        _instance._rightTouch.SetActive(true);

        _instance._potionUse = true;

        _instance.StartCoroutine(_instance.CheckedMonsterPos());
    }

    /// <summary>
    /// Waits for a monster on the block to the right, stores its ASPD and sets it to 99999 before
    /// the Monster page opens.
    /// </summary>
    IEnumerator CheckedMonsterPos()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._rightScript._monsterTRS == null) yield return null;

        _mon = ZGBlockManager._currentBlock._rightScript._monsterTRS.GetComponent<ZGMonster>();

        _saveMonsterSpd = _mon._monsterData.ASPD;
        _mon._monsterData.ASPD = 99999f;

        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);

        KZPopup.Instance.OnOpenTutorial("Monster", MonsterAttackReady);
    }

    private void MonsterAttackReady()
    {
        _rightMove.SetActive(true);
        _rightTouch.SetActive(true);
    }

    public static void MonsterAttack()
    {
        // Example: calls 1 and 2 leave attackCnt at 2 and 1, call 3 reaches 0 and opens
        // MonsterAttack; later calls keep decrementing, but _monsterAttack stops the page from
        // opening again.
        _instance.attackCnt--;

        if (_instance._monsterAttack == false && _instance.attackCnt <= 0)
        {
            KZPopup.Instance.OnOpenTutorial("MonsterAttack", _instance.Shield);

            _instance._monsterAttack = true;

            _instance._rightMove.SetActive(false);
            _instance._rightTouch.SetActive(false);
        }
    }

    private void Shield()
    {
        _mon._monsterData.ASPD = _saveMonsterSpd;

        ShieldMove(true);

        _shieldGameObject.SetActive(true);

        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
    }

    public static void ShieldOK()
    {
        // Ignored once _shield is set; otherwise the first call opens the Shield page, sets ASPD
        // to 99999 again and hides the shield hints.
        if (_instance._shield == false)
        {
            if (_instance.shieldCnt > 0)
            {
                _instance.shieldCnt--;
            }
            else
            {
                KZPopup.Instance.OnOpenTutorial("Shield", _instance.Counter);

                _instance._mon._monsterData.ASPD = 99999f;
                _instance._shield = true;

                _instance.ShieldMove(false);
            }
        }
    }

    private void Counter()
    {
        _mon._monsterData.ASPD = _saveMonsterSpd;

        ShieldMove(false);

        _shieldGameObject.SetActive(true);

        CounterMove(true);

        _rightMove.SetActive(false);
        _rightTouch.SetActive(false);
    }

    public static void CounterOK()
    {
        // Example with countAttCnt at 2: the first call leaves 1, the second 0, the third opens
        // the Counter page. _counterAttack is only set in MonsterRest, so IsCounterPossible stays
        // true until that callback runs.
        if (IsCounterPossible)
        {
            if (_instance.countAttCnt > 0)
            {
                _instance.countAttCnt--;
            }
            else
            {
                KZPopup.Instance.OnOpenTutorial("Counter", _instance.MonsterRest);

                _instance._mon._monsterData.ASPD = 99999f;

                _instance._rightMove.SetActive(false);
                _instance._rightTouch.SetActive(false);

                _instance.ShieldMove(false);
                _instance.CounterMove(false);
            }
        }
    }

    private void MonsterRest()
    {
        // Setting this ends IsCounterPossible and supplies the last flag MonsterKillOk checks.
        _counterAttack = true;

        _rightMove.SetActive(true);
        _rightTouch.SetActive(true);

        ShieldMove(false);
        CounterMove(false);

        _mon._monsterData.ASPD = _saveMonsterSpd;
    }

    public static void MonsterKillOk()
    {
        // Calls that arrive before the attack, shield and counter steps have all set their flags
        // change nothing.
        if (_instance._monsterAttack && _instance._counterAttack && _instance._shield)
        {
            KZPopup.Instance.OnOpenTutorial("MonsterKill", _instance.AngelReady);

            _instance._rightMove.SetActive(false);
            _instance._rightTouch.SetActive(false);
        }
    }

    private void AngelReady()
    {
        // The angel check starts at once, while the right-move hints are shown again.
        _instance.StartCoroutine(_instance.CheckedAngelPos());

        _instance.ShieldMove(false);

        _instance._rightMove.SetActive(true);
        _instance._rightTouch.SetActive(true);
    }

    IEnumerator CheckedAngelPos()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;
        while (ZGBlockManager._currentBlock._rightScript._angelTRS == null) yield return null;

        KZPopup.Instance.OnOpenTutorial("AngelFront", AngelNext);

        _instance._rightMove.SetActive(false);
        _instance._rightTouch.SetActive(false);
    }

    private void AngelNext()
    {
        _instance._rightMove.SetActive(true);
        _instance._rightTouch.SetActive(true);

        StartCoroutine(CheckedGoal());
    }

    IEnumerator CheckedGoal()
    {
        yield return null;

        while (ZGBlockManager._currentBlock == null) yield return null;

        while (ZGBlockManager._currentBlock._blockType != BLOCK_TYPE.GOAL) yield return null;

        KZPopup.Instance.OnOpenTutorial("PlayTutorialEnd", LobbyGo);

        _instance._rightMove.SetActive(false);
        _instance._rightTouch.SetActive(false);
    }

    private void LobbyGo()
    {
        _clearObject.Clk_Lobby();
    }

    public static void TimeAttackMode(MonoBehaviour mono)
    {
        // The preference is written as soon as the page opens, so this hint shows only once even
        // if the OUT block is never reached; mono runs the coroutine because this method is
        // static.
        if (PlayerPrefs.GetInt("TimeAttackModeTutorial", 0) == 0)
        {
            KZPopup.Instance.OnOpenTutorial("TimeAttack", null);
            PlayerPrefs.SetInt("TimeAttackModeTutorial", 1);

            mono.StartCoroutine(TimeAttackModeReady());
        }
    }

    /// <summary>
    /// Waits for a current block whose GameObject name is OUT in any letter case, then shows the
    /// follow-up page.
    /// </summary>
    private static IEnumerator TimeAttackModeReady()
    {
        while (ZGBlockManager._currentBlock == null) yield return null;

        while (!ZGBlockManager._currentBlock.gameObject.name.ToUpper().Equals("OUT")) yield return null;

        KZPopup.Instance.OnOpenTutorial("TimeAttackReady", null);
    }

    public static void InvisiMode(MonoBehaviour mono)
    {
        // Unlike TimeAttackMode, the flag is only written once the OUT block is reached, so
        // leaving earlier shows the InvisiMode page again next time.
        if (PlayerPrefs.GetInt("InvisiModeTutorial", 0) == 0)
        {
            KZPopup.Instance.OnOpenTutorial("InvisiMode", null);

            mono.StartCoroutine(InvisiModeReady());
        }
    }

    private static IEnumerator InvisiModeReady()
    { 
        while (ZGBlockManager._currentBlock == null) yield return null;

        while (!ZGBlockManager._currentBlock.gameObject.name.ToUpper().Equals("OUT")) yield return null;

        PlayerPrefs.SetInt("InvisiModeTutorial", 1);

        KZPopup.Instance.OnOpenTutorial("InvisiModeReady", null);
    }
}
