using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh save folder, a reset engine and fresh static state.
public abstract class GameTest
{
    protected readonly string saveDir;

    protected GameTest()
    {
        saveDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
        Environment.SetEnvironmentVariable("WECHAT_ACCOUNT", null);
        Restart(false);
    }

    // Drops every object and static value, as a new process would; the save folder stays.
    // Singletons and scene objects go back to null, other static objects are made anew.
    protected static void ResetStatics()
    {
        Engine.Reset();
        var types = new[] { typeof(MainGame).Assembly, typeof(Wechat).Assembly }.SelectMany(a => a.GetTypes())
            .Where(t => !(t.Namespace ?? "").StartsWith("UnityEngine") && !t.ContainsGenericParameters && !t.Name.Contains('<'))
            .SelectMany(t => new[] { t }.Concat(Bases(t))).Append(typeof(Util.Singleton<AdControl>)).Distinct();
        foreach (var t in types)
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object v = f.IsLiteral ? null : f.GetValue(null);
                if (v == null || v is string || v is Delegate || v.GetType().IsValueType) continue;
                if (f.IsInitOnly) (v as System.Collections.IDictionary)?.Clear();
                else f.SetValue(null, v is UnityEngine.Object || t.IsGenericType ? null : Activator.CreateInstance(v.GetType(), true));
            }
    }

    static System.Collections.Generic.IEnumerable<Type> Bases(Type t)
    {
        for (var b = t.BaseType; b != null; b = b.BaseType) if (b.IsConstructedGenericType) yield return b;
    }

    // Starts the game as the host does; with start false only the static state is fresh.
    protected static void Restart(bool start = true)
    {
        ResetStatics();
        if (!start) return;
        new GameObject("MainGame").AddComponent<MainGame>();
        Engine.Tick(1);
    }

    protected static T Page<T>() where T : UIBase => UIManager.Instance.GetBase<T>();
    protected static PlayData Play => MainPlayManager.playData;
    protected static void Tap(string path) { Assert.True(Engine.Tap(path), "no button " + path); Engine.Tick(0.05f); }
    protected static void Click(UnityEngine.UI.Button b) { b.onClick.Invoke(); Engine.Tick(0.05f); }
    protected static string Screen => Engine.Screen();

    // What the game logged while a ran.
    protected static string Logged(Action a)
    {
        var log = new StringWriter();
        var o = Console.Out;
        Console.SetOut(log);
        try { a(); } finally { Console.SetOut(o); }
        return log.ToString();
    }

    // Ends the tutorial as its last tap does.
    protected static void EndGuide()
    {
        GuideCtro.guideData.isGuided = true;
        GuideCtro.Save();
    }
}
