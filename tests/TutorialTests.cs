/// <summary>
/// Play-through tests of tutorial hints on two early levels: level 0102's pre-game slide shows at
/// 0.8 alpha until the scramble button starts play and then ends at zero alpha, and level 0101's
/// cursor outline is visible only while playing, hiding again when a second scramble-button click
/// opens the pause menu.
/// </summary>
public class TutorialTests : PlayTest
{
    [Fact]
    public void Level0102ShowsItsPreGameSlideBeforeTheScrambleAndHidesItWhenPlayStarts()
    {
        Start("i", 2);
        UntilPreScramble();
        var hint = Find("hint_pre0102").GetComponent<SpriteRenderer>();
        Assert.True(hint.enabled);
        Assert.Equal(0.8f, hint.color.a, 3);

        Type("click btn_scramble", "wait 4");
        Assert.Equal(State.Playing, GM.InterfaceManager.State);
        Assert.Equal(0f, hint.color.a);
    }

    [Fact]
    public void Level0101ShowsItsCursorOnlyInPlayAndHidesItInThePauseMenu()
    {
        Start("i", 1);
        UntilPreScramble();
        var cursor = Find("cursor_outline").GetComponent<SpriteRenderer>();
        Assert.False(cursor.enabled);

        Type("click btn_scramble", "wait 4");
        Assert.True(cursor.enabled);

        Type("click btn_scramble", "wait 1");
        Assert.Equal(State.PauseMenu, GM.InterfaceManager.State);
        Assert.False(cursor.enabled);
    }
}
