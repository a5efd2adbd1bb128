/*
 * Unit tests for the puzzle's rule types: a board setup's JSON save and load, including how text
 * with no version or an older version falls back to defaults; level scores packed into one
 * PlayerPrefs integer per level; and hex-grid neighbour, direction and rotation helpers. The score
 * tests point PlayerPrefs at a temporary file for each test and restore the default path
 * afterwards, so saved scores don't leak from one test into another.
 */
using System;
using System.Globalization;

public class BoardSetupTests
{
    [Fact]
    public void ToJsonReadsBackTheSameBoard()
    {
        var board = new BoardSetup(3, 2) { Name = "t", TimePar = 40, MovesPar = 7, Composition = "comp", HasTutorial = true, CustomScale = 0.5f,
            TutorialBoardAnchor = new XY(2, 1), TutorialAnchorOffset = new XY(-30, 15) };
        board.PieceList[1, 1] = PieceType.RedAxis;
        board.PieceList[2, 0] = PieceType.Green;
        board.ScramblingRules = new[] { new XY(1, 1), new XY(-1, -1) };
        board.LockedAxes = new[] { new XY(2, 0) };
        board.CountPieces();

        // Saved where the decimal separator is a comma.
        var culture = CultureInfo.CurrentCulture;
        // The culture is swapped only around ToJSON and put back before FromJSON, so 0.5f must be
        // written in a form the reader parses under the original culture; a writer that followed
        // the current culture would produce 0,5.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        CultureInfo.CurrentCulture = comma;
        var json = board.ToJSON();
        CultureInfo.CurrentCulture = culture;

        var read = BoardSetup.FromJSON(json);

        Assert.Equal(PieceType.RedAxis, read.PieceList[1, 1]);
        Assert.Equal(PieceType.Green, read.PieceList[2, 0]);
        Assert.Equal(PieceType._None, read.PieceList[0, 0]);
        Assert.Equal(new[] { new XY(1, 1), new XY(-1, -1) }, read.ScramblingRules);
        Assert.Equal(new[] { new XY(2, 0) }, read.LockedAxes);
        // Axes and Pieces come back as 1 each, matching the single RedAxis and single Green placed
        // before CountPieces.
        Assert.Equal(1, read.Axes);
        Assert.Equal(1, read.Pieces);
        Assert.True(read.HasTutorial);
        Assert.Equal(0.5f, read.CustomScale);
        Assert.Equal(new XY(2, 1), read.TutorialBoardAnchor);
        Assert.Equal(new XY(-30, 15), read.TutorialAnchorOffset);
        Assert.Equal("comp", read.Composition);
        Assert.Equal(40, read.TimePar);
    }

    [Fact]
    public void OlderVersionsGetTheDefaultsOfLaterFields()
    {
        // With no Version key the text is read as version 2. At that version the HasTutorial and
        // CustomScale values in the text are ignored and defaults are asserted instead. PieceList
        // entries are triples of column, row and piece code, so [1, 0, 12] fills cell (1, 0).
        var v2 = BoardSetup.FromJSON("{\"Width\": 2, \"Height\": 1, \"PieceList\": [[1, 0, 12]], \"HasTutorial\": true, \"CustomScale\": 3}");
        Assert.Equal(2, v2.Version);
        Assert.False(v2.HasTutorial);
        Assert.Equal(5, v2.ScramblesPerAxis);
        Assert.Equal(1.0f, v2.CustomScale);
        Assert.Null(v2.ScramblingRules);
        Assert.Equal(PieceType.BlueAxis, v2.PieceList[1, 0]);

        // At version 3 HasTutorial is read, even when written as True, while CustomScale still
        // defaults to 1.0, ScramblesPerAxis is 0 rather than the version 2 value of 5, an empty
        // ScramblingRules array comes back as null and Composition defaults to "default".
        var v3 = BoardSetup.FromJSON("{\"Version\": 3, \"Width\": 1, \"Height\": 1, \"PieceList\": [], \"HasTutorial\": True, \"ScramblingRules\": []}");
        Assert.True(v3.HasTutorial);
        Assert.Equal(0, v3.ScramblesPerAxis);
        Assert.Equal(1.0f, v3.CustomScale);
        Assert.Null(v3.ScramblingRules);
        Assert.Equal("default", v3.Composition);

        // By version 5 an absent Composition stays null and an absent CustomScale is 0, not 1.0.
        var v5 = BoardSetup.FromJSON("{\"Version\": 5, \"Width\": 1, \"Height\": 1, \"PieceList\": []}");
        Assert.Null(v5.Composition);
        Assert.Equal(0f, v5.CustomScale);
    }

    [Fact]
    public void CountPiecesDerivesTheScrambleFromTheAxesUnlessGiven()
    {
        var board = new BoardSetup(3, 1);
        board.PieceList[0, 0] = PieceType.YellowAxis;
        board.PieceList[1, 0] = PieceType.BlueAxis;
        board.PieceList[2, 0] = PieceType.Brown;
        board.CountPieces();
        Assert.Equal(2, board.Axes);
        Assert.Equal(1, board.Pieces);
        // With no rules the scramble is derived from the axes: the two axes here give 10 moves, 5
        // for each axis, while the Brown piece counts only toward Pieces.
        Assert.Equal(10, board.ScrambleMoves);

        // When ScramblingRules is set the derivation is skipped, so the single axis below yields 0
        // moves rather than 5.
        var ruled = new BoardSetup(1, 1) { ScramblingRules = new[] { new XY(0, 0) } };
        ruled.PieceList[0, 0] = PieceType.RedAxis;
        ruled.CountPieces();
        Assert.Equal(0, ruled.ScrambleMoves);
    }
}

public class LevelScoreTests : IDisposable
{
    private readonly string prefs = Path.GetTempFileName();

    public LevelScoreTests() { PlayerPrefs.FilePath = prefs; }

    public void Dispose()
    {
        File.Delete(prefs);
        // Puts back the default file name so later tests use the normal prefs file again.
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
    }

    [Fact]
    public void ScoreIsPackedUnderItsLevelKeyAndReadBack()
    {
        var score = new LevelScore(1, 7) { Stars = Stars.First | Stars.Third, Moves = 40, Seconds = 90 };
        // The key is "lvl" followed by both numbers, each padded to two digits.
        Assert.Equal("lvl0107", score.GetKey());
        score.SaveScore();
        // Stars sit from bit 28, moves from bit 16 and seconds in the low bits: First | Third is
        // 5, so with 40 moves and 90 seconds the stored int is 1342177280 + 2621440 + 90 =
        // 1344798810.
        Assert.Equal((5 << 28) + (40 << 16) + 90, PlayerPrefs.GetInt("lvl0107"));

        // The constructor itself reads the saved value; no LoadScore call is needed.
        var read = new LevelScore(1, 7);
        // HasZen and HasSmart follow the First and Third flags saved above.
        Assert.True(read.HasZen());
        Assert.False(read.HasQuick());
        Assert.True(read.HasSmart());
        Assert.Equal(40, read.Moves);
        Assert.Equal(90, read.Seconds);
    }

    [Fact]
    public void AnUnsavedLevelHasNoStarsAndNoValues()
    {
        var score = new LevelScore(4, 12);
        // LoadScore returns false when the key is absent, and Moves keeps the NO_VALUE marker.
        Assert.False(score.LoadScore());
        Assert.False(score.HasZen());
        Assert.Equal(LevelScore.NO_VALUE, score.Moves);
    }

    [Fact]
    public void ValuesBeyondTheirFieldLoseTheirHighBits()
    {
        new LevelScore(2, 1) { Stars = Stars.First, Moves = 4096 + 3, Seconds = 65536 + 5 }.SaveScore();
        var read = new LevelScore(2, 1);
        // Moves keep only 12 bits and seconds 16, so 4099 reads back as 3 and 65541 as 5.
        Assert.Equal(3, read.Moves);
        Assert.Equal(5, read.Seconds);
        Assert.True(read.HasZen());
    }
}

public class HexUtilsTests
{
    [Fact]
    public void NeighboursDependOnTheColumnParity()
    {
        // Even column 2 and odd column 3 share row 2, yet their side neighbours sit half a row
        // apart: (2,2) has (3,2) and (3,1) on its right while (3,2) has (4,3) and (4,2).
        Assert.Equal(new[] { new XY(2, 3), new XY(3, 2), new XY(3, 1), new XY(2, 1), new XY(1, 1), new XY(1, 2) }, Utils.GetNeighborXYMap(2, 2));
        Assert.Equal(new[] { new XY(3, 3), new XY(4, 3), new XY(4, 2), new XY(3, 1), new XY(2, 2), new XY(2, 3) }, Utils.GetNeighborXYMap(3, 2));
    }

    [Fact]
    public void NeighbourDirectionIsTheInverseOfTheShift()
    {
        foreach (var origin in new[] { new XY(2, 2), new XY(3, 2) })
        {
            for (var d = 0; d < 6; d++)
            {
                // Shifting by each of the six directions and asking for the direction back must
                // give the same value, for both column parities.
                Assert.Equal((Direction)d, Utils.GetNeighborDirection(origin, Utils.Shift(origin, (Direction)d)));
            }
        }
        // (4, 2) is two columns away and not a neighbour, so the lookup throws.
        Assert.Throws<ArgumentException>(() => Utils.GetNeighborDirection(new XY(2, 2), new XY(4, 2)));
    }

    [Fact]
    public void RotatingADirectionWrapsBothWays()
    {
        // Clock12 minus one step wraps back to Clock10, and Clock10 plus two steps passes Clock12
        // to reach Clock2.
        Assert.Equal(Direction.Clock10, Utils.RotateDirection(Direction.Clock12, -1));
        Assert.Equal(Direction.Clock2, Utils.RotateDirection(Direction.Clock10, 2));
    }
}
