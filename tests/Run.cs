using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game as the start program makes it: the scripts' statics as at launch,
/// PlayerPrefs holding only the given values, HOME loaded. Fails the test if a script threw.
/// </summary>
public sealed class Run : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Run(SystemLanguage language = SystemLanguage.English, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        foreach (var type in typeof(Manager).Assembly.GetTypes().Where(t => t.Namespace == null && !t.FullName.Contains('<')))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, null);
            if (type.TypeInitializer != null)
                unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        }
        UnityEngine.Apple.ReplayKit.ReplayKit.StopRecording();
        PlayerPrefs.path = Path.GetTempFileName();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        UnityEngine.Random.InitState(7);
        Application.systemLanguage = language;
        Console.SetOut(output);
        Program.Start();
    }

    public string Output => output.ToString();
    public string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Act(params string[] lines)
    {
        foreach (var line in lines) Program.Act(line);
    }

    public GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
    public T Get<T>(string name) => Find(name).GetComponent<T>();
    public string Text(string name) => Get<TMPro.TMP_Text>(name).text;

    /// <summary>Starts a run and waits until the diver stands on the ladder top.</summary>
    public void Play(bool invincible = false)
    {
        Act("click Play", "wait 2");
        Manager.current.invincibleMode = invincible;
    }

    /// <summary>A bird of the scene's own prefab, right where the diver is.</summary>
    public void BirdAtDiver() =>
        UnityEngine.Object.Instantiate(Manager.current.enemies[0], Player.current.transform.position, Quaternion.identity);

    /// <summary>Jumps into two birds: the last heart goes.</summary>
    public void DiveToDeath()
    {
        Act("tap");
        BirdAtDiver(); Act("wait 0.1");
        BirdAtDiver(); Act("wait 0.1");
    }

    /// <summary>The same with no continue offered: the game is over after the death's pause.</summary>
    public void DiveToGameOver()
    {
        Manager.current.continueEvery = 5;
        DiveToDeath();
        Act("wait 1.4");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
        Assert.True(Engine.exceptions == 0, Output);
    }
}
