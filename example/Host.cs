// The host's command reader: click, key, wait and show, as a player's taps and eyes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Outside a frame the Logo scene loads at once; the frame after it runs Start on the new
    /// scene's scripts.
    /// </summary>
    public static void Start()
    {
        SceneManager.LoadScene("Logo");
        Engine.Frame();
    }

    public static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "click":
                if (words.Length < 3) { output.WriteLine("usage: click <object path> <method>"); return; }
                // Every word between the command and the last is rejoined into the path: "click UI
                // Root/Play Button Clk_Play" gives "UI Root/Play Button".
                Click(string.Join(" ", words, 1, words.Length - 2), words[words.Length - 1], output);
                break;
            case "key":
                // The press lands in the next frame, which runs right away, so GetKeyDown sees it
                // for exactly that one frame.
                if (words.Length < 2 || !Enum.TryParse(words[1], out KeyCode key)) { output.WriteLine("usage: key <KeyCode>"); return; }
                Input.PressKey(key);
                Engine.Frame();
                break;
            case "wait":
                // Invariant culture so "0.5" parses in any locale; at 30 frames a second, "wait 1"
                // runs 30 frames and "wait 0" none.
                if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) { output.WriteLine("usage: wait <seconds>"); return; }
                Engine.Run(seconds);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    // A button tap: NGUI sends the handler's name to the button's object (or, as a button message's target, to an object above it);
    // a handler taking a GameObject, a Transform or a widget gets the tapped object's.
    public static bool Click(string path, string method, TextWriter output)
    {
        GameObject target = Find(path);
        if (target == null) { output.WriteLine("no active object: " + path); return false; }
        // NGUI takes a tap only through an enabled collider
        Collider collider = target.GetComponent<Collider>();
        if (collider != null && !collider.enabled) { output.WriteLine("the button is disabled: " + path); return false; }
        // The nearest object wins: the target's own scripts first, then each parent's, and the
        // first script with the method takes the call.
        for (Transform receiver = target.transform; receiver != null; receiver = receiver.parent)
            foreach (MonoBehaviour behaviour in receiver.GetComponents<MonoBehaviour>())
            {
                MethodInfo info = Handler(behaviour, method);
                if (info == null) continue;
                // A GameObject parameter gets the target; any other gets the target's component of
                // that type.
                object[] arguments = info.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? (object)target : target.GetComponent(p.ParameterType)).ToArray();
                // A throwing handler is printed, yet the click still counts and a frame still
                // runs.
                try { info.Invoke(behaviour, arguments); }
                catch (TargetInvocationException e) { output.WriteLine("Error: " + e.InnerException); }
                Engine.Frame();
                return true;
            }
        output.WriteLine("no " + method + " on " + path);
        return false;
    }

    // A part of the path may end in #N: the N-th active child of that name (N from 1), as a grid's rows share one name.
    static GameObject Find(string path)
    {
        // GameObject.Find resolves the path before the last slash ahead of the first #, and each
        // later part is matched among active children. "Grid/Item#3/Label" is Grid, then its third
        // active Item, then that Item's first active Label. A # in the first part finds nothing.
        int mark = path.IndexOf('#');
        if (mark < 0) return GameObject.Find(path);
        int slash = path.LastIndexOf('/', mark);
        GameObject found = slash < 0 ? null : GameObject.Find(path.Substring(0, slash));
        foreach (string part in path.Substring(slash + 1).Split('/'))
        {
            if (found == null) return null;
            string[] name = part.Split('#');
            int n = name.Length > 1 && int.TryParse(name[1], out int number) ? number : 1;
            found = found.transform.Cast<Transform>().Where(child => child.gameObject.activeSelf && child.name == name[0]).Skip(n - 1).Select(child => child.gameObject).FirstOrDefault();
        }
        return found;
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("[" + Engine.SceneName + "]");
        foreach (UILabel label in Engine.FindAll<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text)))
            output.WriteLine(label.text);
        if (Engine.SceneName == "PlayScene" && ZGBlockManager._currentBlock != null)
            ShowStage(output);
    }

    // What the screen shows of the stage: the blocks ahead of the knight, each with its side and what stands on it (both, where the path forks),
    // then the background and the weather.
    static void ShowStage(TextWriter output)
    {
        var steps = new List<string>();
        ZGBlock block = ZGBlockManager._currentBlock;
        // At most 8 blocks are listed; a fork ends the walk after listing both sides.
        for (int i = 0; i < 8 && block != null; i++)
        {
            ZGBlock left = block._leftScript, right = block._rightScript;
            if (left != null && right != null) { steps.Add("L " + OnBlock(left) + " | R " + OnBlock(right)); break; }
            block = left ?? right;
            if (block != null) steps.Add((left != null ? "L " : "R ") + OnBlock(block));
        }
        output.WriteLine("path ahead: " + (steps.Count == 0 ? "none" : string.Join(", ", steps)));

        ZGGamePlay play = ZGGamePlay.INSTANCE;
        var weather = new List<string>();
        if (play._cloudManager._clouds.Any(cloud => cloud.activeInHierarchy)) weather.Add("clouds");
        if (play._snowWeather.activeInHierarchy) weather.Add("snow");
        if (play._waveGroup.activeInHierarchy) weather.Add("wave");
        if (play._lavaGroup.activeInHierarchy) weather.Add("lava");
        Sprite map = Engine.FindAll<ZGBackGroundMap>()[0]._mapSprite.sprite;
        output.WriteLine("background: " + (map != null ? map.name : "none") + ", weather: " + (weather.Count == 0 ? "none" : string.Join(", ", weather)));
    }

    static string OnBlock(ZGBlock block)
    {
        var things = new List<string>();
        // A boss block shows as "boss+monster", since KZBossMonster registers itself as the
        // block's monster.
        if (block.GetComponentsInChildren<KZBossMonster>().Length > 0) things.Add("boss");
        if (block._monsterTRS != null) things.Add(block._blockObjectType == BLOCK_OBJECT.ATTACKER ? "attacker" : "monster");
        if (block._trapTRS != null) things.Add("trap");
        if (block._chestTRS != null) things.Add("chest");
        if (block._angelTRS != null) things.Add("angel");
        if (block._coinTRS != null) things.Add("coin");
        if (block._blockType == BLOCK_TYPE.GOAL) things.Add("goal");
        return things.Count == 0 ? "empty" : string.Join("+", things);
    }

    // The player leaves the game: as a phone does, every script hears OnApplicationPause(true), and the game may save.
    public static void Leave()
    {
        foreach (MonoBehaviour behaviour in Engine.FindAll<MonoBehaviour>())
            Handler(behaviour, "OnApplicationPause")?.Invoke(behaviour, new object[] { true });
    }

    // a script's method of that name, private ones too, as Unity's messages find them
    static MethodInfo Handler(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
