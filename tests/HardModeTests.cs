/// <summary>
/// Plays hard mode through the real start. The first test saves Zen stars for five levels, then
/// wins the first level to make the sixth star. It checks the unlock modal, the lock icons of the
/// four hard episode previews and the saved unlock bit, and that episode i hard then opens in hard
/// mode. The second test wins a hard level in four moves and checks the stars and moves that are
/// saved.
/// </summary>
public class HardModeTests : PlayTest
{
    [Fact]
    public void TheSixthStarsWinShowsTheUnlockModalSavesTheUnlockAndOpensTheHardEpisodes()
    {
        // A saved settings version keeps the first-run upgrade from granting the unlock at start.
        PlayerPrefs.SetInt("settings_version", 1);
        // These are level indexes 1 to 5, so Start saves nothing more and the first level, index
        // 0, is left to be won as the sixth star.
        for (var level = 1; level < 6; level++) new LevelScore(0, level) { Stars = Stars.Zen }.SaveScore();
        Start("i", 1);
        UntilPreScramble();
        Assert.False(Globals.IsHardModeUnlocked);
        Scramble();
        DragAsTheTutorialCursor();
        Type("wait 2");

        Assert.NotNull(Object.FindObjectOfType<HardModeUnlockModal>());
        // A lock scaled to zero is hidden, so each hard episode preview shows as open.
        Assert.All(new[] { "i", "ii", "iii", "iv" }, n => Assert.Equal(Vector3.zero, Find("preview_episode_" + n + "_hard").transform.Find("lock").localScale));
        // The mask tests only the unlock bit, whatever the other sound settings bits hold.
        Assert.Equal(8, PlayerPrefs.GetInt("sound_settings") & 8);
        Type("click btn_modal_close", "wait 1");
        Assert.Null(Object.FindObjectOfType<HardModeUnlockModal>());

        Type("click btn_back", "wait 2", "click btn_play", "wait 2", "click btn_episode_i_hard", "wait 2");
        Assert.True(Globals.IsHardMode);
        Assert.Equal(MenuState.LevelMenu, Get.MM().State);
    }

    [Fact]
    public void AHardModeWinOverTheMoveParMissesTheSmartStar()
    {
        // This sets the unlock bit directly, so the hard episode opens with no modal in the way.
        PlayerPrefs.SetInt("sound_settings", 8); // hard mode unlocked
        Start("i_hard", 1);
        UntilPreScramble();
        Scramble();

        // Three more counter-clockwise turns, then the cursor's drag: four moves, over the par of three.
        for (var i = 0; i < 3; i++)
        {
            DragRing(new XY(1, 4), new XY(0, 4));
            Type("wait 1");
        }
        DragAsTheTutorialCursor();

        Assert.Equal(State.WinMenu, GM.InterfaceManager.State);
        // The win's score is read back by episode and level index, both 0 for the first tile.
        var score = new LevelScore(0, 0);
        Assert.Equal(Stars.Zen | Stars.Quick, score.Stars);
        Assert.Equal(4, score.Moves);
    }
}
