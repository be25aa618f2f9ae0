/*
 * On Awake, calls the static Java method GetTest through AndroidJavaClass and stores the returned
 * string in the static _CODE.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZGAndroidCountryCode : MonoBehaviour
{
    public static string _CODE;
	public ZGAndroidCountryCode()
	{	}

    void Awake()
    {
		AndroidJavaClass _sampleJavaClass = new AndroidJavaClass("com.solrinia.JarTest.Main");
        if (_sampleJavaClass != null)
        {
            _CODE = _sampleJavaClass.CallStatic<string>("GetTest");
            _sampleJavaClass.Dispose();
        }
    }
}
