// The start: does the engine's part (loads scene 0, runs frames) and reads commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        var dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
        if (!string.IsNullOrEmpty(dir)) Host.PlayerPrefsFolder = dir;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var args = Split(line);
            if (args.Count == 0) continue;
            try { Run(args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(line + ": " + e.InnerException); }
            catch (Exception e) { Console.Error.WriteLine(line + ": " + e.Message); }
        }
    }

    // `tap` and `key` only queue the input (Host.Click, Host.Key): the frames of the next `wait` play it.
    static void Run(List<string> a)
    {
        switch (a[0])
        {
            case "wait": Host.Run(Num(a[1])); break;
            case "tap": Host.Click(new Vector3(Num(a[1]), Num(a[2]), 0)); break;
            case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
            case "call": Call(a[1], a.Skip(2).ToList()); break;
            case "show": Show(); break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // Words split at spaces; double quotes keep spaces in a name (`"Buy Button"/ShopViewRow.WatchVideoAds`).
    static List<string> Split(string line)
    {
        var list = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char ch in line + " ")
        {
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (ch == ' ' && !quoted) { if (any) list.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(ch); any = true; }
        }
        return list;
    }

    // call [ObjectName/]Type.Method args: the method on the named object's component, or on the first active one.
    static void Call(string target, List<string> args)
    {
        string objName = null;
        int slash = target.IndexOf('/'), dot = target.LastIndexOf('.');
        if (slash >= 0) { objName = target.Substring(0, slash); target = target.Substring(slash + 1); dot = target.LastIndexOf('.'); }
        var type = typeof(GameMode).Assembly.GetTypes().FirstOrDefault(t => t.Name == target.Substring(0, dot) && typeof(Component).IsAssignableFrom(t))
            ?? throw new ArgumentException("no component type " + target.Substring(0, dot));
        var name = target.Substring(dot + 1);
        var comp = Active(type).FirstOrDefault(c => objName == null || c.gameObject.name == objName)
            ?? throw new ArgumentException("no active " + type.Name + (objName == null ? "" : " on " + objName));
        var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Count)
            ?? throw new ArgumentException("no method " + name + " with " + args.Count + " arguments");
        var ps = method.GetParameters();
        method.Invoke(method.IsStatic ? null : comp, ps.Select((p, i) => Arg(p.ParameterType, args[i])).ToArray());
    }

    static object Arg(Type type, string s)
    {
        if (type == typeof(string)) return s;
        if (type == typeof(bool)) return bool.Parse(s);
        if (type.IsEnum) return Enum.Parse(type, s, true);
        if (type.IsPrimitive) return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        var go = Active(typeof(Transform)).FirstOrDefault(c => c.gameObject.name == s)?.gameObject ?? throw new ArgumentException("no active object " + s);
        return type == typeof(GameObject) ? go : go.GetComponent(type);
    }

    // Active components of that type in creation order, those kept across loads last and newest first, so that
    // a button reaches its own scene's object before one kept from an earlier scene.
    static IEnumerable<Component> Active(Type type)
    {
        return UnityEngine.Object.FindObjectsOfType(type).Cast<Component>()
            .Select((c, i) => (c, key: Kept(c.transform) ? -i : int.MinValue)).OrderBy(p => p.key).Select(p => p.c);
    }

    static readonly FieldInfo KeepOnLoad = typeof(GameObject).GetField("keepOnLoad", BindingFlags.Instance | BindingFlags.NonPublic);

    static bool Kept(Transform t)
    {
        return t.parent != null ? Kept(t.parent) : (bool)KeepOnLoad.GetValue(t.gameObject);
    }

    // show: the active scene, every active Text and TextMeshPro, each active CanvasGroup's alpha.
    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var c in Active(typeof(Component)))
        {
            if (c is Text t) Console.WriteLine(t.name + ": " + t.text);
            else if (c is TextMeshPro m) Console.WriteLine(m.name + ": " + m.text);
            else if (c is CanvasGroup g) Console.WriteLine(g.name + " alpha: " + g.alpha.ToString(CultureInfo.InvariantCulture));
        }
    }
}
