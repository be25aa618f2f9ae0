/*
 * Sends this row's transform to the quest popup when its reward button is clicked.
 */
using UnityEngine;

public class KZQuestItem : MonoBehaviour {

    void Awake()
    {
        
    }

    void Start()
    {    
    }

    //보상받기 
    public void Clk_Receive_Reword()
    {
        KZQuest._instance.Receive_Reword(this.transform);
    }

}
