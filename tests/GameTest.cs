using System;
using System.Reflection;

/// <summary>
/// Base of the tests that go through the real start: a fresh engine, the scenes registered as Main
/// does, Globals as at start, player prefs in a temporary file and the printed lines captured. A
/// script's exception is logged and the run goes on, so one that the test did not take
/// (Engine.TakeExceptions) fails it at the end.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly Dictionary<FieldInfo, object> globalsAtStart = typeof(Globals)
        .GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

    protected readonly string Prefs = Path.GetTempFileName();
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        ResetGlobals();
        PlayerPrefs.FilePath = Prefs;
        Resources.Root = Path.Combine(RepoRoot, "Assets", "Resources");
        Resources.UnloadAll();
        Engine.Reset();
        Engine.Out = Output;
        UnityEngine.Random.seed = 1;
        Boot.Scenes.Register();
    }

    public static string RepoRoot
    {
        get
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "HexPuzzle.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>Globals back to their start values, as a new start of the game finds them.</summary>
    protected static void ResetGlobals()
    {
        foreach (var pair in globalsAtStart) pair.Key.SetValue(null, pair.Value);
    }

    /// <summary>Runs typed commands, as a player would type them.</summary>
    protected void Type(params string[] commands)
    {
        foreach (var command in commands) Engine.Command(command);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    public virtual void Dispose()
    {
        var unexpected = Engine.TakeExceptions();
        Engine.Reset();
        Engine.Out = Console.Out;
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
        File.Delete(Prefs);
        Assert.True(unexpected.Count == 0, "The run logged: " + string.Join("\n", unexpected));
    }
}
