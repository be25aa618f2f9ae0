/*
 * Static hand-off for scene changes: LoadLevel stores the target scene, a minimum wait and an end
 * callback, then switches to the "Loading" scene, whose KZLoadingScene runs the queued actions and
 * reads the counts to show progress. Actions added with AddAction must each be removed through
 * CompleteAction before loading moves on. LoadingComplete runs the end callback, then resets every
 * field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;
using System.Collections.Generic;

public static class KZLoading
{
    public static string NextSceneName
    {
        get
        {
            return _sceneName;
        }
    }

    public static bool IsActionComplete
    {
        get
        {
            return _actionList.Count <= 0;
        }
    }

    public static int ActionCount
    {
        get
        {
            return _actionList.Count;
        }
    }

    public static void LoadLevel(string sceneName, Action endAction = null, float minTime = 1f)
    {
        _minTime = minTime;
        _sceneName = sceneName;

        _end = endAction;

        SceneManager.LoadScene("Loading");
    }

    public static void AddAction(Action play)
    {
        _actionList.Add(play);
    }

    public static void CompleteAction(Action play)
    {
        // Each match removes the first equal entry, but the index still advances, so two equal
        // entries side by side lose only one per call.
        for(int i = 0; i < _actionList.Count; ++i)
        {
            if(_actionList[i].Equals(play))
            {
                _actionList.Remove(play);
            }
        }
    }

    public static void LoadingComplete()
    {
        if(_end != null)
        {
            _end();
        }

        _end = null;
        _sceneName = string.Empty;

        _actionList.Clear();

        _minTime = 0f;
    }

    public static void PlayAction()
    {
        for(int i = 0; i < _actionList.Count; ++i)
        {
            _actionList[i]();
        }
    }

    private static string _sceneName = string.Empty;

    private static List<Action> _actionList = new List<Action>();
    private static Action _end = null;

    public static float _minTime = 0f;
}
