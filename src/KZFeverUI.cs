using UnityEngine;

public class KZFeverUI : MonoBehaviour
{
    public static bool IsFever { get; private set; }
    public static bool IsFeverLastMap { get; private set; }

    public static void FeverEnd()
    {
        IsFever = false;
        IsFeverLastMap = false;
    }
}
