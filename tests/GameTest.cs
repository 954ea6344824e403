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
    protected static void ResetStatics()
    {
        Engine.Reset();
        foreach (var asm in new[] { typeof(MainGame).Assembly, typeof(Wechat).Assembly })
            foreach (var t in asm.GetTypes().Where(t => !t.Name.Contains('<') && t.Namespace != "UnityEngine" && !(t.Namespace ?? "").StartsWith("UnityEngine.")))
            {
                var types = new[] { t }.Concat(Bases(t)).Where(x => !x.ContainsGenericParameters);
                foreach (var x in types)
                {
                    foreach (var f in x.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    x.TypeInitializer?.Invoke(null, null);
                }
            }
        foreach (var f in typeof(Util.Singleton<AdControl>).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(null, null);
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

    // Ends the tutorial as its last tap does.
    protected static void EndGuide()
    {
        GuideCtro.guideData.isGuided = true;
        GuideCtro.Save();
    }
}
