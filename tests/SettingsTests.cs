/// <summary>
/// Scene-level tests of the main menu's settings panel, driven through GameTest's scripted
/// commands. They cover sound and music mute toggles persisting across ResetGlobals and a scene
/// reload, the about box hiding and restoring the settings buttons, and the reset modal's OK and
/// Cancel buttons either deleting or keeping a saved level score.
/// </summary>
public class SettingsTests : GameTest
{
    [Fact]
    public void SoundAndMusicTurnedOffStayOffAfterARestart()
    {
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_settings");
        // The settings button plays its click sound while sound is still on.
        Assert.True(Find("btn_settings").GetComponent<AudioSource>().isPlaying);
        Type("wait 2", "click btn_sound_container", "click btn_music_container");
        // Thirty waits of 0.1 seconds check over three seconds that no music player starts again
        // after muting.
        for (var i = 0; i < 30; i++)
        {
            Type("wait 0.1");
            Assert.DoesNotContain(Get.MusicMan().Players, p => p.isPlaying);
        }
        // With both toggles off, the sound_settings pref holds 3.
        Assert.Equal(3, PlayerPrefs.GetInt("sound_settings"));

        // Everything asserted after this reload tests what survives ResetGlobals, with the saved
        // pref still in place.
        ResetGlobals();
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_settings");
        Assert.False(Find("btn_settings").GetComponent<AudioSource>().isPlaying);
        Type("wait 2");

        Assert.True(Globals.IsSoundMute);
        Assert.True(Globals.IsMusicMute);
        Assert.DoesNotContain(Get.MusicMan().Players, p => p.isPlaying);
        // Muted toggle buttons show the BtnIVNorm colour.
        Assert.Equal(Get.BtnIVNorm, Find("btn_sound_container").GetComponent<Renderer>().material.color);
        Assert.Equal(Get.BtnIVNorm, Find("btn_music_container").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void TheAboutBoxHidesTheSettingsButtonAndClosingBringsItBack()
    {
        Engine.LoadScene("main_menu");
        Type("wait 3", "click btn_settings", "wait 2", "click btn_about_container", "wait 1");
        Assert.Equal(MenuState.AboutMenu, Get.MM().State);
        Type("look");
        // The look command's output must hold the first two lines of the about text.
        Assert.Contains("\"Hex puzzle" + System.Environment.NewLine + "Turn the rings", Output.ToString());
        Assert.False(Find("btn_settings").GetComponent<Renderer>().enabled);
        Assert.False(Find("btn_sound_container").GetComponent<Renderer>().enabled);

        Type("click btn_about_container", "wait 2");
        Assert.Equal(MenuState.SettingsMenu, Get.MM().State);
        Assert.True(Find("btn_settings").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void ResetOkWipesTheSavedScores()
    {
        OpenResetWithASavedScore();
        Type("click btn_modal_ok", "wait 1");

        Assert.False(PlayerPrefs.HasKey("lvl0000"));
        // The key must be gone from the prefs file on disk too, not only from the in-memory prefs.
        Assert.DoesNotContain("lvl0000", File.ReadAllText(Prefs));
        Assert.Null(Find("reset_modal(Clone)"));
    }

    [Fact]
    public void ResetCancelKeepsTheSavedScores()
    {
        OpenResetWithASavedScore();
        Type("click btn_modal_cancel", "wait 1");

        // A new LevelScore reads the saved value back, showing the First star survived.
        Assert.Equal(Stars.First, new LevelScore(0, 0).Stars);
        Assert.Null(Find("reset_modal(Clone)"));
    }

    private void OpenResetWithASavedScore()
    {
        new LevelScore(0, 0) { Stars = Stars.First, Moves = 12, Seconds = 30 }.SaveScore();
        Engine.LoadScene("main_menu");
        // The modal is instantiated at run time, hence the (Clone) suffix used to find it.
        Type("wait 3", "click btn_settings", "wait 2", "click btn_reset_container", "wait 2");
        Assert.NotNull(Find("reset_modal(Clone)"));
        // Its fader has faded in to full opacity behind it.
        Assert.Equal(1, Find("modal_fader").GetComponent<Renderer>().material.color.a);
    }
}
