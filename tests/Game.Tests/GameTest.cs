using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine stand-in with its own saved-data folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    static System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> initialStatics;

    protected GameTest()
    {
        RestoreStatics();
        PlayerLoop.Reset(DataDir);
        UnityEngine.Random.InitState(7);
    }

    /// <summary>The game's static fields start each test as they were at the first, as on a new start of the game.</summary>
    static void RestoreStatics()
    {
        const System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
        if (initialStatics == null)
        {
            initialStatics = new System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object>();
            foreach (var t in typeof(GameData2).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (var f in t.GetFields(all))
                        if (!f.IsInitOnly && !f.IsLiteral) initialStatics[f] = f.GetValue(null);
        }
        foreach (var kv in initialStatics) kv.Key.SetValue(null, kv.Value);
    }

    /// <summary>A main camera at the origin, as every scene has.</summary>
    protected static Camera MainCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    /// <summary>The SoundManager with its four sources, as the first scene holds it.</summary>
    protected static SoundManager Sound()
    {
        var go = new GameObject("SoundManager");
        go.SetActive(false);
        var sm = go.AddComponent<SoundManager>();
        sm.efxSource = go.AddComponent<AudioSource>();
        sm.efxSourceLong = go.AddComponent<AudioSource>();
        sm.bgmSource = go.AddComponent<AudioSource>();
        sm.efxSourceChannel2 = go.AddComponent<AudioSource>();
        go.SetActive(true);
        return sm;
    }

    /// <summary>A child object at a local position, as a scene nests it.</summary>
    protected static GameObject Child(GameObject parent, string name, Vector3 local = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = local;
        return go;
    }

    /// <summary>A particle or effect prefab whose look is art.</summary>
    protected static GameObject Fx => PlayerLoop.Prefab("Fx");

    protected static GameObject Box(string name, Vector3 pos, string tag = "Untagged", float size = 1)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = pos;
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>Set by a test whose job logs a script error on purpose.</summary>
    protected bool ExpectErrors;

    public void Dispose()
    {
        if (!ExpectErrors && PlayerLoop.Errors.Count > 0) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(PlayerLoop.Errors[0]).Throw();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
