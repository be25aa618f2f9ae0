// The host's command reader: click, key, wait and show, as a player's taps and eyes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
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
                Click(string.Join(" ", words, 1, words.Length - 2), words[words.Length - 1], output);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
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
        GameObject target = GameObject.Find(path);
        if (target == null) { output.WriteLine("no active object: " + path); return false; }
        for (Transform receiver = target.transform; receiver != null; receiver = receiver.parent)
            foreach (MonoBehaviour behaviour in receiver.GetComponents<MonoBehaviour>())
            {
                MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info == null) continue;
                object[] arguments = info.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? (object)target : target.GetComponent(p.ParameterType)).ToArray();
                try { info.Invoke(behaviour, arguments); }
                catch (TargetInvocationException e) { output.WriteLine("Error: " + e.InnerException); }
                Engine.Frame();
                return true;
            }
        output.WriteLine("no " + method + " on " + path);
        return false;
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("[" + Engine.SceneName + "]");
        foreach (UILabel label in Engine.FindAll<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text)))
            output.WriteLine(label.text);
    }
}
