/*
 * Drives the Loading scene in one coroutine: it shows a random tip and the title or default art,
 * runs KZLoading's queued actions while filling the bar's first half, waits the minimum time, then
 * loads the target scene asynchronously over the second half. The object survives that load so it
 * can call KZLoading.LoadingComplete before destroying itself. LateUpdate writes the bar as a
 * whole percent into every label.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;
using System.Collections;
using System.Collections.Generic;

public class KZLoadingScene : MonoBehaviour
{
    public UILabel _tip;
    public UILabel[] _percent;

    public UIProgressBar _progress;

    public GameObject _titleLoading;
    public GameObject _defaultLoading;

    IEnumerator Start()
    {
        // Range(1, 21) on ints excludes 21, so the keys run from ID_TIP_01 to ID_TIP_20.
        _tip.text = ZGLocalize.Text(string.Format("ID_TIP_{0}", UnityEngine.Random.Range(1, 21).ToString("D2")));

        if(KZLoading.NextSceneName.Equals("MainMenu") == true)
        {
            _titleLoading.SetActive(true);
            _defaultLoading.SetActive(false);
        }
        else
        {
            _titleLoading.SetActive(false);
            _defaultLoading.SetActive(true);
        }

        if( KZPause._instance != null) KZPause._instance.CallBackProcess(LOBBY_TYPE.LOADING);

        _progress.value = 0;

        System.GC.Collect();

        yield return null;

        var count = KZLoading.ActionCount;

        KZLoading.PlayAction();

        while(KZLoading.IsActionComplete == false)
        {
            float cnt = count - KZLoading.ActionCount;
            // Finished actions fill up to half the bar: with 4 queued and 1 left, cnt is 3 and the
            // bar shows 0.375.
            _progress.value = (cnt / count) * 0.5f;

            yield return null;
        }

        _progress.value = 0.5f;

        yield return new WaitForSeconds(KZLoading._minTime);

        DontDestroyOnLoad(gameObject);
        var ao = SceneManager.LoadSceneAsync(KZLoading.NextSceneName);

        while(ao.isDone == false)
        {
            _progress.value = 0.5f + (ao.progress * 0.5f);

            yield return true;
        }

        _progress.value = 1f;

        KZLoading.LoadingComplete();
        Destroy(gameObject);
    }

    void LateUpdate()
    {
        float per = _progress.value * 100f;

        for(int i = 0; i < _percent.Length; ++i)
        {
            _percent[i].text = ZGLog.Msg(new string[] { ((int)per).ToString(), "%" });
        }
    }
}
