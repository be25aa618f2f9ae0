/*
 * Help popup that shows one page at a time: each Open_ button activates its page and hides the
 * other four, shows the popup and pushes Clk_Close on the escape stack, which Clk_Close pops
 * again.
 */
using UnityEngine;

// 도움말 팝업: 페이지 하나씩 연다.
public class KZHelp : MonoBehaviour
{
    public static KZHelp _instance = null;

    public GameObject popup;
    public GameObject control;
    public GameObject piece;
    public GameObject item;
    public GameObject stage;
    public GameObject level;

    void Awake()
    {
        _instance = this;
        // Hidden at load, so the popup appears only after an Open_ call.
        popup.SetActive(false);
    }

    public void Open_Control() { Open(control); }
    public void Open_Piece() { Open(piece); }
    public void Open_Item() { Open(item); }
    public void Open_Stage() { Open(stage); }
    public void Open_Level() { Open(level); }

    void Open(GameObject page)
    {
        foreach (GameObject obj in new GameObject[] { control, piece, item, stage, level })
        {
            obj.SetActive(obj == page);
        }
        popup.SetActive(true);
        KZEscapeClass.Push(Clk_Close);
    }

    public void Clk_Close()
    {
        popup.SetActive(false);
        KZEscapeClass.Pop(Clk_Close);
    }
}
