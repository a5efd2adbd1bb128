/// <summary>
/// The level editor through the real start, saving into a temporary Assets/Resources/Levels that is
/// both the working directory's and the engine's resource root.
/// </summary>
public class EditorTests : PlayTest
{
    private readonly string dir = Directory.CreateTempSubdirectory().FullName;
    private readonly string cwd = Directory.GetCurrentDirectory();
    private readonly string root = Resources.Root;

    public EditorTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources", "Levels"));
        // The game scene that Test opens plays the game's own music.
        Directory.CreateSymbolicLink(Path.Combine(dir, "Assets", "Resources", "Audio"), Path.Combine(RepoRoot, "Assets", "Resources", "Audio"));
        Directory.SetCurrentDirectory(dir);
        Resources.Root = Path.Combine(dir, "Assets", "Resources");
        Engine.LoadScene("level_editor");
        Type("wait 0.1");
    }

    public override void Dispose()
    {
        Directory.SetCurrentDirectory(cwd);
        Resources.Root = root;
        Resources.UnloadAll();
        Directory.Delete(dir, true);
        base.Dispose();
    }

    private static string Level(string name) { return Path.Combine("Assets", "Resources", "Levels", name + ".json.bytes"); }

    private static PieceType Square(int x, int y) { return Find("hexsquare_x" + x + "_y" + y).GetComponent<LevelEditorSquare>().Type; }

    private static SortedDictionary<string, PieceType> Pieces()
    {
        return new SortedDictionary<string, PieceType>(Engine.SceneObjects().Select(go => go.GetComponent<LevelEditorSquare>())
            .Where(s => s != null && s.Type != PieceType._None).ToDictionary(s => s.gameObject.name, s => s.Type));
    }

    [Fact]
    public void APaintedLevelIsSavedAndLoadsIntoAFreshEditor()
    {
        // A red axis in an even column (its ring starts in an odd one) and a yellow axis sharing two pieces.
        Type("click hexsquare_x4_y5", "click hexsquare_x5_y6", "click hexsquare_x5_y6", "type mylevel", "gui Save Level");
        var saved = Pieces();

        Engine.LoadScene("level_editor");
        // A name with no file: the script's exception is logged, as in the engine, and the editor goes on.
        Type("wait 0.1", "type nosuch", "gui Load Level");
        Assert.IsType<System.NullReferenceException>(Assert.Single(Engine.TakeExceptions()));
        Assert.Contains("NullReferenceException: ", Output.ToString());
        Type("type mylevel", "gui Load Level");

        Assert.Equal(saved, Pieces());
        Assert.Equal(12, saved.Count);
        // Moved to the corner with its hex shape kept, and saved at its own size.
        Assert.Equal(PieceType.RedAxis, Square(1, 1));
        Assert.Equal(PieceType.YellowAxis, Square(2, 3));
        Assert.Equal(PieceType.Orange, Square(2, 2));
        Assert.Equal(PieceType.Orange, Square(1, 2));
        var board = BoardSetup.FromJSON(File.ReadAllText(Level("mylevel")));
        Assert.Equal(new[] { 4, 5 }, new[] { board.Width, board.Height });
    }

    [Fact]
    public void SaveLevelLeavesAnExistingLevelAsItWas()
    {
        File.WriteAllText(Level("mine"), "kept");
        Type("click hexsquare_x4_y5", "type mine", "gui Save Level");

        Assert.Equal("kept", File.ReadAllText(Level("mine")));
        Assert.Contains("use 'Overwrite Level'", Output.ToString());

        Type("gui Overwrite Level");
        Assert.Equal(PieceType.RedAxis, BoardSetup.FromJSON(File.ReadAllText(Level("mine"))).PieceList[1, 1]);
    }

    [Fact]
    public void TestPlaysTheLevelInTheMainSceneWithoutKeepingAScore()
    {
        Type("click hexsquare_x4_y5", "type mine", "gui Save Level", "gui Test");
        Assert.Equal("main_scene", Engine.SceneName);
        UntilPreScramble();
        Scramble();

        // A ring of one colour is in place however it turns: the first move wins.
        DragRing(new XY(1, 2), new XY(2, 2));
        Type("wait 6");
        Assert.Equal(GameInterfaceManager.GameState.WinMenu, GM.InterfaceManager.State);
        Assert.DoesNotContain("lvl", File.ReadAllText(Prefs));
    }

    [Fact]
    public void AxesSideBySideKeepTheirOwnColours()
    {
        File.WriteAllText(Level("pair"), "{\"Version\": 6, \"Width\": 3, \"Height\": 2, \"PieceList\": [[1, 1, 9], [2, 1, 12]]}");
        Type("type pair", "gui Load Level", "click hexsquare_x10_y8");

        Assert.Equal(PieceType.RedAxis, Square(1, 1));
        Assert.Equal(PieceType.BlueAxis, Square(2, 1));
        Assert.Equal(PieceType.Purple, Square(2, 2));
    }
}
