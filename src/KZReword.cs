/*
 * Short-lived reward toast that destroys itself two seconds after Start, or earlier when clicked;
 * Awake records only the first instance in the static field.
 */
using UnityEngine;
using System.Collections;

public class KZReword : MonoBehaviour {

    public UISprite reword;
    public UILabel quan;

    public static KZReword instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(DestroyObj());
    }

    public void Show_Reword(enumKZSellType type, int cnt)
    {
        reword.spriteName = type.ToString();
        // Shows the count in NGUI color markup, followed by the localized name for ID_ plus the
        // type name.
        quan.text = "[FFBB00]" + cnt + "[-] " + ZGLocalize.Text("ID_" + type);
    }

    IEnumerator DestroyObj()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);    
    }

    public void Clk_Reword()
    {
        Destroy(this.gameObject);
    }
}
