using UnityEngine;

// 피버: 스테이지를 깰 때마다 글자 하나 (캐릭터의 _feverData 여섯 칸, 저장된다).
// 여섯 글자가 모인 다음 스테이지는 피버 맵 → 피버 패턴 끝에서 마지막 맵(골) → 종료 팝업에서 FeverEnd
public class KZFeverUI : MonoBehaviour
{
    public static bool IsFever { get; private set; }
    public static bool IsFeverLastMap { get; private set; }

    public UILabel _letterLabel;
    static KZFeverUI _instance = null;

    static KZSvFeverData[] Letters
    {
        get { return KZPlayerData.GetInstance().PlayerCharacter._feverData; }
    }

    void Awake()
    {
        _instance = this;
    }

    // 여섯 글자가 모였으면 이번 스테이지를 피버로 시작한다
    void Start()
    {
        if (System.Array.TrueForAll(Letters, x => x._isGet))
        {
            IsFever = true;
            foreach (KZSvFeverData letter in Letters) letter._isGet = false;
        }
        Refresh();
    }

    void Refresh()
    {
        _letterLabel.text = string.Format("FEVER {0}/{1}", System.Array.FindAll(Letters, x => x._isGet).Length, Letters.Length);
    }

    // 스테이지를 깨면 다음 글자가 기사 위로 떠오른다 (피버 중의 클리어는 세지 않는다)
    public static void AddLetter()
    {
        if (IsFever || IsFeverLastMap) return;

        int index = System.Array.FindIndex(Letters, x => x._isGet == false);
        Letters[index]._isGet = true;
        _instance.Refresh();
        ZGPlayer.player._feverEffect[index].Play();
    }

    // 피버 패턴의 끝: 스테이지의 마지막 맵(골)으로
    public static void FeverLastMap()
    {
        IsFever = false;
        IsFeverLastMap = true;
        ZGGamePlay.INSTANCE.Play();
    }

    public static void FeverEnd()
    {
        IsFever = false;
        IsFeverLastMap = false;
    }
}
