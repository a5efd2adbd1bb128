public class CameraTests : PlayTest
{
    public CameraTests()
    {
        Start("i", 1);
        Type("wait 1");
    }

    private static Camera Cam { get { return Camera.main; } }

    [Fact]
    public void ZoomStepsReachTheCameraAndKeypadZeroRestoresIt()
    {
        // The scramble button, the pause button in play, is anchored to the view.
        var pause = Find("btn_scramble").transform.position;
        Type("key KeypadPlus", "wait 0.5");
        Assert.Equal(360 / 1.5f, Cam.orthographicSize, 2);

        Type("key UpArrow");
        Assert.True(Cam.transform.position.y > 0);

        // The wheel zooms by 2.5 a notch, held at the maximum zoom of 3.
        Type("scroll 1", "wait 0.5");
        Assert.Equal(360 / 3f, Cam.orthographicSize, 2);

        Type("key Keypad0");
        Assert.Equal(360, Cam.orthographicSize);
        Assert.Equal(new Vector3(0, 0, -10), Cam.transform.position);
        Assert.Equal(pause, Find("btn_scramble").transform.position);

        // Back at zoom 1, a step out is held at the minimum zoom.
        Type("key KeypadMinus", "wait 0.5");
        Assert.Equal(360, Cam.orthographicSize);
    }

    [Fact]
    public void PanningStaysWithinTheBounds()
    {
        // At the starting zoom the view fills the bounds, so there is nowhere to go.
        Input.Key(KeyCode.UpArrow, true);
        Type("wait 1");
        Assert.Equal(0, Cam.transform.position.y);

        // Zoomed in by half, the bounds stay the view at zoom 1: 360 above the centre, of which
        // the view's own half height of 240 takes its share.
        Input.Key(KeyCode.UpArrow, false);
        Type("key KeypadPlus", "wait 0.5");
        Input.Key(KeyCode.LeftArrow, true);
        Input.Key(KeyCode.UpArrow, true);
        Type("wait 6");
        Assert.Equal(360 - 240, Cam.transform.position.y, 2);
        Assert.Equal(-(640 - 1280 / 1.5f / 2), Cam.transform.position.x, 2);
    }
}
