/*
 * Shows each logo texture in turn as a splash sequence, then loads the "Data Scene". Each logo
 * fades in over about a second, triggers the two DukeManager calls, holds for one second and fades
 * out before the next one begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class KZLogo : MonoBehaviour 
{

    public                              UITexture [] LogoTexture;

    /// <summary>
    /// Every logo is hidden before the first frame so none shows at full opacity while Start waits
    /// a frame.
    /// </summary>
    private void Awake()
    {
        for (int nCount = 0; nCount < LogoTexture.Length; ++nCount)
            LogoTexture[nCount].alpha = 0;
    }
    // Use this for initialization
    IEnumerator Start ()
    {
        yield return null;

        for (int nCount = 0; nCount < LogoTexture.Length; ++nCount)
        {
            while (LogoTexture[nCount].alpha < 1)
            {
                LogoTexture[nCount].alpha += Time.deltaTime;
                yield return null;
            }

            DukeManager.Instance.Retention("BI");
            DukeManager.Instance.OPSFisrt("BI");

            yield return new WaitForSeconds(1);

            while (LogoTexture[nCount].alpha > 0)
            {
                LogoTexture[nCount].alpha -= Time.deltaTime;
                yield return null;
            }
        }

        SceneManager.LoadScene("Data Scene");
    }

    public void NextScene()
    {
        SceneManager.LoadScene("Data Scene");
    }
}
