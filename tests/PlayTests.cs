using System.Globalization;

public class PlayTests : PlayTest
{
    [Fact]
    public void ALevelIsPlayedToTheWinItsStarSavedAndTheNextLevelOffered()
    {
        Start("i", 1);
        UntilPreScramble();
        // 0101 scrambles by two counter-clockwise turns of its red axis at (1, 3), which take the
        // orange piece it shares with the yellow axis below from under the axis to its upper right.
        Assert.Equal(new[] { "1,3 ccw", "1,3 ccw" }, Scramble());
        Assert.Equal(2, Plane.WrongPlaces);
        var cursor = Object.FindObjectOfType<TutorialCursor>();
        Assert.Equal(Plane.Get(2, 4).transform.position, cursor.StartPos);
        Assert.Equal((Vector2)Plane.Get(1, 3).transform.position, (Vector2)cursor.CenterPosition);

        DragAsTheTutorialCursor();

        Assert.Equal(State.WinMenu, GM.InterfaceManager.State);
        Assert.Equal("100%", ZenText);
        Assert.All(new[] { "btn_scramble", "btn_restart", "btn_back" }, name => Assert.True(Shown(name)));
        Assert.Equal(Stars.First, new LevelScore(0, 0).Stars);
        Assert.Contains("lvl0000\t" + (1 << 28 | LevelScore.NO_VALUE << 16 | LevelScore.NO_VALUE), File.ReadAllText(Prefs));

        Type("click btn_scramble", "wait 1");
        Assert.Equal("0102", Globals.CurrentLevel);
        Assert.Equal(State.Intro, GM.InterfaceManager.State);
        Assert.Equal(13, Plane.GetComponentsInChildren<Piece>().Length);
    }

    [Fact]
    public void ThePauseMenuResumesMutesAndRestartsAndEscapeBeforeTheScrambleLeaves()
    {
        Start("i", 1);
        UntilPreScramble();
        Scramble();

        Type("wait 1", "click btn_scramble", "wait 1");
        Assert.Equal(State.PauseMenu, GM.InterfaceManager.State);
        Assert.True(GM.IsPaused);
        Assert.All(new[] { "btn_back", "btn_restart", "btn_music", "btn_sound" }, name => Assert.True(Shown(name)));
        Assert.Equal("81%", ZenText);

        Type("key Escape", "wait 1");
        Assert.Equal(State.Playing, GM.InterfaceManager.State);
        Assert.False(GM.IsPaused);
        Assert.False(Shown("btn_music"));

        Type("key Escape", "wait 1", "click btn_music", "wait 1");
        Assert.Equal(State.PauseMenu, GM.InterfaceManager.State);
        Assert.True(Globals.IsMusicMute);
        Assert.False(GM.MusicManager.Playing);
        Assert.Equal(1, PlayerPrefs.GetInt("sound_settings"));

        Type("click btn_restart", "wait 1");
        Assert.Equal(State.Intro, GM.InterfaceManager.State);
        Assert.Equal("0101", Globals.CurrentLevel);
        UntilPreScramble();
        Type("key Escape", "wait 1");
        Assert.Equal("main_menu", Engine.SceneName);
    }

    [Fact]
    public void ScramblingRulesTurnNegativeOnesCounterClockwiseAndTheZenTrackerCountsRightPieces()
    {
        Start("i", 2);
        UntilPreScramble();
        Assert.Equal(new[] { "3,2 ccw", "1,1 cw" }, Scramble());
        Assert.Equal(3, Plane.WrongPlaces);

        // Undone in turn: the ring of (1, 1) back counter-clockwise, from its lower left down.
        DragRing(new XY(0, 1), new XY(1, 0));
        Type("wait 1");
        Assert.Equal(State.Playing, GM.InterfaceManager.State);
        Assert.Equal(2, Plane.WrongPlaces);
        Assert.Equal("81%", ZenText);

        // Then the ring of (3, 2) clockwise, from its lower right down.
        DragRing(new XY(4, 2), new XY(3, 1));
        Type("wait 1");
        Assert.Equal(State.WinMenu, GM.InterfaceManager.State);
        Assert.Equal(2, Plane.Moves);
    }

    [Fact]
    public void ScramblingRulesShortOfTheScrambleMovesAreToppedUpWithRandomTurnsBothWays()
    {
        Start("i", 2);
        UntilPreScramble();
        Plane.LoadedBoard.ScrambleMoves = 12;

        var turns = Scramble();

        Assert.Equal(12, turns.Count);
        Assert.Equal(new[] { "3,2 ccw", "1,1 cw" }, turns.Take(2));
        // A coin is tossed for the direction whenever the turning axis changes, so clockwise turns
        // still come after a counter-clockwise one.
        var random = turns.Skip(2).ToList();
        var ccw = random.FindIndex(turn => turn.EndsWith(" ccw"));
        Assert.True(ccw >= 0);
        Assert.Contains(random.Skip(ccw), turn => turn.EndsWith(" cw"));
    }

    [Fact]
    public void HardModeStarsGoToTimeAndMovesWithinParAndFewerMovesAreSaved()
    {
        new LevelScore(0, 0) { Moves = 3 }.SaveScore();
        PlayerPrefs.SetInt("sound_settings", 8); // hard mode unlocked
        Start("i_hard", 1);
        UntilPreScramble();
        Scramble();

        DragAsTheTutorialCursor();

        Assert.Equal(State.WinMenu, GM.InterfaceManager.State);
        Assert.Equal("2", GM.InterfaceManager.SuperController.SmartController.WidgetController.ValueController.TextMesh.text);
        var score = new LevelScore(0, 0);
        Assert.Equal(Stars.All, score.Stars);
        Assert.Equal(1, score.Moves);
        Assert.InRange(score.Seconds, 0, 2);
        Assert.True(Globals.IsQuickTutorialSolved);
    }

    [Fact]
    public void FastForwardSkipsTheIntro()
    {
        PlayerPrefs.SetInt("sound_settings", 8);
        Start("i", 2);
        Type("wait 1", "click btn_fast_forward");
        Assert.Equal(State.PreScramble, GM.InterfaceManager.State);
        Assert.All(Plane.GetComponentsInChildren<Piece>(), piece => Assert.Equal(Vector3.one, piece.transform.localScale));
    }

    [Fact]
    public void FastForwardDuringTheYellowStageLeavesAPieceOfAllThreeColoursBrown()
    {
        PlayerPrefs.SetInt("sound_settings", 8);
        Start("i", 12);
        // The brown piece at (2, 2) beside the yellow axis is still red, its blend to orange pending.
        var brown = (Piece)Plane.Get(2, 2);
        while (!brown.ColorAnimator.IsActive) Type("wait 0.05");
        Type("click btn_fast_forward", "wait 2");
        Assert.Equal(ResourceManager.PieceColors[(int)PieceType.Brown], brown.ColorAnimator.Renderer.color);
    }
}

/// <summary>A level opened as the level grid opens it, and the moves of its play.</summary>
public abstract class PlayTest : GameTest
{
    protected static GameManager GM { get { return Get.GM(); } }
    protected static SquarePlane Plane { get { return Get.GM().CurrentPiecePlane; } }
    protected static string ZenText { get { return GM.InterfaceManager.SuperController.ZenController.WidgetController.ValueController.TextMesh.text; } }

    protected static bool Shown(string name)
    {
        return Find(name).GetComponent<Renderer>().enabled && Find(name).GetComponent<Collider>().enabled;
    }

    /// <summary>Opens a level as a player does: play on the main menu, the episode's button (btn_episode_i,
    /// btn_episode_i_hard, ...) and the level's tile, numbered from 1. The levels before it are won, so its
    /// tile is open.</summary>
    protected void Start(string episode, int level)
    {
        for (var before = 0; before < level - 1; before++) new LevelScore(0, before) { Stars = Stars.Zen }.SaveScore();
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_play", "wait 2", "click btn_episode_" + episode, "wait 2");
        Type(string.Format("click btn_level_{0:00}", level), "wait 1.1");
    }

    /// <summary>Waits out the intro, until the scramble button takes clicks.</summary>
    protected void UntilPreScramble()
    {
        for (var i = 0; i < 60 && !(GM.InterfaceManager.State == State.PreScramble && GM.ListeningForKeys); i++) Type("wait 0.5");
    }

    /// <summary>Clicks scramble and runs the frames until play starts, noting each axis turn: an axis's
    /// Loops goes one up for a counter-clockwise turn and one down for a clockwise one (and by sixes
    /// when the positions are resynced). Then waits for the board to zoom in.</summary>
    protected List<string> Scramble()
    {
        var axes = Plane.GetComponentsInChildren<Piece>().Where(p => p.IsAxis).ToDictionary(p => p, p => p.Loops);
        var turns = new List<string>();
        Type("click btn_scramble");
        for (var frame = 0; frame < 2000 && GM.InterfaceManager.State != State.Playing; frame++)
        {
            foreach (var axis in axes.Keys.ToList())
            {
                var step = ((axis.Loops - axes[axis]) % 6 + 6) % 6;
                if (step != 0) turns.Add(string.Format("{0},{1} {2}", axis.XY.X, axis.XY.Y, step == 1 ? "ccw" : "cw"));
                axes[axis] = axis.Loops;
            }
            Engine.Frame();
        }
        Type("wait 1");
        return turns;
    }

    /// <summary>Makes the drag that 0101's tutorial cursor shows: the orange piece around the axis to
    /// cell (1, 2). Then waits for the win.</summary>
    protected void DragAsTheTutorialCursor()
    {
        var orange = Plane.GetComponentsInChildren<Piece>().Single(p => p.Type == PieceType.Orange);
        var target = GM.CurrentBoard.Get(1, 2).transform.position;
        Type(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", orange.name, target.x, target.y), "wait 6");
    }

    /// <summary>Drags the piece in one place of a ring towards another place, letting go a little
    /// short of it as a player would: the drop snaps to the square under the piece.</summary>
    protected void DragRing(XY from, XY to)
    {
        var start = GM.CurrentBoard.Get(from).transform.position;
        var target = start + (GM.CurrentBoard.Get(to).transform.position - start) * 0.75f;
        Type(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", Plane.Get(from).name, target.x, target.y));
    }
}
