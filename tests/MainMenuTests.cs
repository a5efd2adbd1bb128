/// <summary>
/// Loads the main menu alone and checks its settled look, music and version text. It checks that
/// Escape quits only after a delay and writes the settings version, and that the quit button stays
/// unclickable.
/// </summary>
public class MainMenuTests : GameTest
{
    [Fact]
    public void TheMenuComesInWithItsMusicAndEscapeQuits()
    {
        Engine.LoadScene("main_menu");
        Type("wait 3");

        Assert.Equal(MenuState.MainMenu, Get.MM().State);
        Assert.Equal(Vector3.one, Find("txt_title").transform.localScale);
        Assert.Equal(new Vector3(0.6f, 0.6f, 1), Find("btn_play").transform.localScale);
        Assert.Equal(Get.Background50, Camera.main.backgroundColor);
        Assert.True(Get.MusicMan().Playing);
        Assert.Contains(Get.MusicMan().Players, p => p.isPlaying);
        Assert.Matches("txt_version .* \"1.2.2\"", LookAt());

        Type("key Escape", "wait 1");
        // Quitting is delayed: it is still false after 1 s and true after 2.5 s.
        Assert.False(Engine.Quitting);
        Type("wait 1.5");
        Assert.True(Engine.Quitting);
        // The prefs file starts empty for each test, so this 1 was written during the run.
        Assert.Equal(1, PlayerPrefs.GetInt("settings_version"));
    }

    [Fact]
    public void TheQuitButtonStaysHiddenOnThisPlatform()
    {
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_quit", "wait 3");

        Assert.False(Find("btn_quit").GetComponent<Collider>().enabled);
        Assert.False(Engine.Quitting);
    }

    /// <summary>
    /// Engine.Look prints the scene into the captured output, and all output so far is returned, so
    /// a match may come from earlier lines.
    /// </summary>
    private string LookAt()
    {
        Engine.Look();
        return Output.ToString();
    }
}
