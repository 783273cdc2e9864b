using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game from the start in a fresh data folder, as a player does. The game
/// keeps its state in statics, so they are put back as a new program run finds them.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly Type[] closedGenerics = { typeof(SavableSingleton<SaveData>), typeof(Welletec.Singleton.SingletonMono<SoundManager>),
        typeof(Welletec.Singleton.SingletonMono<Welletec8ADS>), typeof(Welletec.Singleton.SingletonMono<Welletec8PayAndroidBridge>) };
    static readonly List<(FieldInfo field, object value)> initial = typeof(Hero).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters).Concat(closedGenerics)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected GameHost game;
    protected string screen;

    protected GameTest() { Launch(1); }

    /// <summary>Starts the program anew on the same data folder.</summary>
    protected void Launch(int seed)
    {
        foreach (var (field, value) in initial) field.SetValue(null, value);
        game = new GameHost(dir, seed);
        screen = game.Start();
    }

    /// <summary>Plays the input lines and returns what the screen showed after them.</summary>
    protected string Play(params string[] lines)
    {
        var sb = new StringBuilder();
        foreach (var line in lines) sb.Append(game.Input(line));
        return screen = sb.ToString();
    }

    /// <summary>From the title into the first floor.</summary>
    protected string Enter() { return Play("click StartButton", "wait 0.5"); }

    /// <summary>Changes the save as a kept save would hold it, then starts the program anew into the floor.</summary>
    protected string Restart(Action<SaveData> change, int seed = 1)
    {
        change(Save);
        Save.Save();
        Launch(seed);
        return Enter();
    }

    /// <summary>Walks back and forth around x, -1 until the battle limit runs out and the battle panel opens.</summary>
    protected string WalkToBattle(int x = 0)
    {
        var sb = new StringBuilder();
        for (int i = 0; i < 40 && !CommonCanvas.s_CommonCanvas.battlePanel.gameObject.activeSelf; i++)
            sb.Append(Play("tap " + (x + (i % 2 == 0 ? -2 : 2)) + " -1", "wait 1"));
        return sb.Append(Play("wait 1")).ToString();
    }

    protected static SaveData Save { get { return SavableSingleton<SaveData>.Instance; } }

    public void Dispose()
    {
        UnityEngine.Engine.Reset();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}
