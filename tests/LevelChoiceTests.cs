/// <summary>
/// Drives the main menu's episode and level grid from saved scores. It checks the locked hard
/// episode, the star fills, and the tile locks set by three earned stars. It also checks that a
/// locked tile does nothing while an open one loads its level after a delay. Escape steps back one
/// menu at a time, and a return from a level lands on that episode's grid.
/// </summary>
public class LevelChoiceTests : GameTest
{
    [Fact]
    public void TheGridShowsSavedStarsOpensWhatTheyEarnAndLoadsTheChosenLevel()
    {
        // One star for level 0 and two for level 1 make the three stars that open tiles 1 to 4.
        new LevelScore(0, 0) { Stars = Stars.Zen }.SaveScore();
        new LevelScore(0, 1) { Stars = Stars.Zen | Stars.Quick }.SaveScore();
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_play", "wait 2");
        // With no unlock saved, the hard episode is locked, so clicking it leaves the menu on the
        // episodes.
        Assert.True(Find("btn_episode_i_hard").GetComponent<ClickEpisode>().IsLocked);
        Type("click btn_episode_i_hard", "wait 1");
        Assert.Equal(MenuState.EpisodeMenu, Get.MM().State);

        Type("click btn_episode_i", "wait 2");
        var tiles = Get.MM().LevelMenu.LevelButtonList;
        Assert.Equal(MenuState.LevelMenu, Get.MM().State);
        Assert.Equal(SmallStar.OnColor, tiles[0].StarZen.Filler.color);
        Assert.Equal(SmallStar.OnColor, tiles[1].StarZen.Filler.color);
        Assert.True(tiles[1].StarZen.Filler.enabled);
        Assert.Equal(SmallStar.OffColor, tiles[2].StarZen.Filler.color);
        // Three stars earned: tiles 1 to 4 open, the rest locked.
        Assert.Equal(new[] { false, false, false, false, true, true, true, true, true, true, true, true },
            tiles.Select(t => t.LevelLockIcon.enabled).ToArray());
        // Each tile's lock icon and its button's disabled flag agree, tile by tile.
        Assert.Equal(tiles.Select(t => t.LevelLockIcon.enabled), tiles.Select(t => t.Button.IsDisabled));

        // Tile 5 is locked, so the click keeps the grid and sets no current level.
        Type("click btn_level_05", "wait 1");
        Assert.Equal(MenuState.LevelMenu, Get.MM().State);
        Assert.Equal(string.Empty, Globals.CurrentLevel);

        Type("click btn_level_04", "wait 0.5");
        // The level name is the episode and the level, two digits each: episode 1, level 4 gives
        // "0104".
        Assert.Equal("0104", Globals.CurrentLevel);
        Assert.Equal(MenuState.LoadingLevel, Get.MM().State);
        // Loading takes time: 0.5 s after the click the menu scene is still up, and 0.6 s later
        // the main scene is in.
        Assert.Equal("main_menu", Engine.SceneName);
        Type("wait 0.6");
        Assert.Equal("main_scene", Engine.SceneName);
        Assert.Equal("0104", Get.GM().CurrentPiecePlane.LoadedBoard.Name);
    }

    [Fact]
    public void EscapeStepsBackFromTheGridToTheEpisodesAndTheMainMenu()
    {
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_play", "wait 2", "click btn_episode_ii", "wait 2", "key Escape", "wait 2");

        Assert.Equal(MenuState.EpisodeMenu, Get.MM().State);
        var episode = Find("btn_episode_ii");
        Assert.Equal(new Vector3(-100, 60, 0), episode.transform.position);
        Assert.False(episode.GetComponent<Button>().IsDisabled);
        Assert.False(Find("btn_level_01").GetComponent<Renderer>().enabled);

        Type("key Escape", "wait 2");
        Assert.Equal(MenuState.MainMenu, Get.MM().State);
        Assert.False(episode.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void ComingBackFromALevelOpensTheGridOfItsEpisode()
    {
        // With Startup false and episode index 2, the menu starts as on a return from a level of
        // episode iii, whose levels are named 03xx.
        Globals.Startup = false;
        Globals.CurrentEpisodeIndex = 2;
        Engine.LoadScene("main_menu");
        Type("wait 2");

        Assert.Equal(MenuState.LevelMenu, Get.MM().State);
        Assert.Equal(2, Get.MM().LevelMenu.LoadedEpisode);
        Assert.Equal("0301", Get.MM().LevelMenu.LevelButtonList[0].LevelName);
        Assert.False(Get.MM().LevelMenu.LevelButtonList[0].Button.IsDisabled);
        Assert.Equal(540, Find("panorama_upper").transform.position.y);
        Assert.Equal(new Vector3(-410, 270, 0), Find("btn_episode_iii").transform.position);
    }
}
