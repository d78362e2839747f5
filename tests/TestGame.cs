using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, each time as a new process would: the statics of the game and of the
/// stand-ins back to their first values, and a data folder of its own for the player's prefs and log.
/// </summary>
public sealed class TestGame : IDisposable
{
    private static readonly Dictionary<FieldInfo, object> firstValues = typeof(GameControl).Assembly.GetTypes()
        .Concat(typeof(EngineHost).Assembly.GetTypes())
        .Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly);
        })
        .ToDictionary(f => f, f => f.GetValue(null));

    private readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Game game;

    public Scene scene => game.scene;

    /// <summary>prefs runs before the scene loads, to set what an earlier start would have saved.</summary>
    public TestGame(Action prefs = null)
    {
        Launch(prefs);
    }

    /// <summary>Quits (saving the prefs) and starts the program again on the same data folder.</summary>
    public void Restart(Action prefs = null)
    {
        EngineHost.Quit();
        Launch(prefs);
    }

    /// <summary>Runs the commands as typed into the example and returns what it printed.</summary>
    public string Do(params string[] commands) => string.Concat(commands.Select(game.Run));

    /// <summary>Starts a run past the tutorial and waits until it is live.</summary>
    public string StartRun() => Do("tap Start", "tap GetIt", "wait 0.2");

    /// <summary>Raises the camera 3 a step, a few frames a step, as a climb would.</summary>
    public void Scroll(int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            scene.camera.transform.localPosition += Vector3.up * 3f;
            Do("wait 0.05");
        }
    }

    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public void Dispose()
    {
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    private void Launch(Action prefs)
    {
        foreach (var (field, value) in firstValues)
        {
            bool shared = value == null || value is string || value is Delegate || value.GetType().IsValueType;
            field.SetValue(null, shared ? value : Activator.CreateInstance(value.GetType()));
        }
        EngineHost.dataFolder = folder;
        prefs?.Invoke();
        game = Game.Launch();
    }
}
