/*
 * A single popup reached through _instance and hidden in Awake. Showing it pushes Clk_Cancel onto
 * KZEscapeClass, and every close pops it again.
 */
using UnityEngine;
using System;

// 구매 확인 팝업: OK 면 Callback 을 실행하고, Cancel 이면 닫는다.
public class KZConfirm : MonoBehaviour
{
    public static Action Callback = null;
    public static KZConfirm _instance = null;

    public GameObject popup;
    public UILabel message;

    void Awake()
    {
        _instance = this;
        popup.SetActive(false);
    }

    public void Show_Confirm_PopUp(enumKZPOPUPTYPE type)
    {
        message.text = ZGLocalize.Text("ID_" + type);
        popup.SetActive(true);
        KZEscapeClass.Push(Clk_Cancel);
    }

    public void Clk_OK()
    {
        // The popup closes and pops before Callback runs, so a callback that shows this popup
        // again leaves it open.
        Clk_Cancel();
        Callback();
    }

    public void Clk_Cancel()
    {
        popup.SetActive(false);
        KZEscapeClass.Pop(Clk_Cancel);
    }
}
