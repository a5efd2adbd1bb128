/*
 * Coordinates the three level trackers and the background burst through one round of play. Init
 * reads the current episode, level, board setup, saved score and hard-mode flag from
 * Assets.Torvavan.Seldelio.Globals, configures each TrackerController, and then puts all three
 * into their pre-game hidden state. After that the caller drives PreScramble, Play, Pause/Unpause,
 * Win and Hide, and each of these fans out to the trackers. The Tick methods turn raw move, time
 * and percent counts into the value each tracker displays.
 */
using UnityEngine;
using Torvavan.Animators;

public class SuperController : MonoBehaviour
{
    public TrackerController ZenController;
    public TrackerController QuickController;
    public TrackerController SmartController;

    public BackgroundBurst BackgroundBurst;

    public void Init ()
    {
        // The Zen widget opens with an episode-level label, and the level is shown one-based:
        // level index 2 gives "<episode name>-3".
        ZenController.WidgetController.SetValue( 
            string.Format ("{0}-{1}", 
                Torvavan.Seldelio.Get.EpisodeName[Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex], 
                Assets.Torvavan.Seldelio.Globals.CurrentLevelIndex+1
            ), false 
        );
        // OldStar records a star already earned on a previous attempt, so PreGameHidden can show
        // it as a full star.
        ZenController.OldStar = Assets.Torvavan.Seldelio.Globals.CurrentLevelScore.HasZen ();
        ZenController.HidePreStar = Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.DisablePreStars;
        ZenController.HideWidget = Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.DisableZenWidget;
        ZenController.WidgetController.gameObject.SetActive(!Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.DisableZenWidget);

        // Smart counts against the moves par, and TickMoves later subtracts the moves made from
        // this StartValue.
        SmartController.StartValue = Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.MovesPar;
        SmartController.OldStar = Assets.Torvavan.Seldelio.Globals.CurrentLevelScore.HasSmart ();

        // Hard mode shows the Quick and Smart widgets and pre-stars. Otherwise they stay hidden
        // and the Zen tracker is enlarged, with zeroed anchor margins, so it stands alone.
        if (Assets.Torvavan.Seldelio.Globals.IsHardMode) 
        {        
            SmartController.HidePreStar = false;
            SmartController.HideWidget = false;
            SmartController.WidgetController.gameObject.SetActive(true);

            QuickController.HidePreStar = false;
            QuickController.HideWidget = false;
            QuickController.WidgetController.gameObject.SetActive(true);
        }
        else 
        {
            SmartController.HidePreStar = true;
            SmartController.HideWidget = true;
            SmartController.WidgetController.gameObject.SetActive(false);

            QuickController.HidePreStar = true;
            QuickController.HideWidget = true;
            QuickController.WidgetController.gameObject.SetActive(false);

            // TrackerController.Start also assigns localScale, so this Zen scale only holds if
            // that Start has already run.
            ZenController.transform.localScale = Torvavan.Seldelio.PlatformManager.TrackerZenScale;
            ZenController.StarFrameController.Settings[0].Scale = new Vector3(1.25f, 1.25f, 1);
            ZenController.StarFrameController.Settings[2].Scale = new Vector3(1.25f, 1.25f, 1);
            ZenController.AnchorSized.AnchorSettings[0].Margin = new Vector2(0, 0);
            ZenController.AnchorSized.AnchorSettings[3].Margin = new Vector2(0, 0);
            // Reposition runs after the margin edits so the anchored layout uses the new margins.
            ZenController.AnchorSized.Reposition();
        }

        // Quick counts against the time par, and TickTime subtracts the elapsed seconds from this
        // StartValue.
        QuickController.StartValue = Assets.Torvavan.Seldelio.Globals.CurrentBoardSetup.TimePar;
        QuickController.OldStar = Assets.Torvavan.Seldelio.Globals.CurrentLevelScore.HasQuick ();

        // These calls run last because PreGameHidden reads the StartValue, OldStar, HideWidget and
        // HidePreStar values set above.
        ZenController.PreGameHidden ();
        QuickController.PreGameHidden ();
        SmartController.PreGameHidden ();
    }

    public void PreScramble()
    {
        // The delays stagger the entrance: Quick at 0, Zen at 0.1 and Smart at 0.2.
        ZenController.PreScramble (0.1f);
        QuickController.PreScramble (0);
        SmartController.PreScramble (0.2f);
    }

    public void Play ()
    {
        ZenController.InPlay ();
        QuickController.InPlay ();
        SmartController.InPlay ();
    }

    public void Pause()
    {
        ZenController.Pause ();
        QuickController.Pause ();
        SmartController.Pause ();
    }

    public void Unpause()
    {
        ZenController.UnPause ();
        QuickController.UnPause ();
        SmartController.UnPause ();
    }
    public void Win()
    {
        // Zen always plays its win. Quick and Smart are skipped outside hard mode because their
        // widgets are hidden there.
        ZenController.Win (1f, 2f);

        if (Assets.Torvavan.Seldelio.Globals.IsHardMode) 
        {
            QuickController.Win (1.4f, 2.4f);
            SmartController.Win (1.8f, 2.8f);
        }
    }
    public void Hide()
    {
       
        BackgroundBurst.Hide ();
        ZenController.Hidden (0.1f);
        QuickController.Hidden (0f);
        SmartController.Hidden (0.2f);
    }
    /// <summary>
    /// isWinMove lets the final move reach -1 without breaking the star.
    /// </summary>
    public void TickMoves(int newValue, bool isWinMove = false)
    {
        // Example: with MovesPar 20, a value of 21 gives -1. TrackerController.SetValue treats -1
        // as breaking the star unless isWinMove is true.
        SmartController.SetValue (SmartController.StartValue - newValue, isWinMove);
    }
    public void TickTime(int newValue)
    {
        // Example: with TimePar 90, a value of 100 gives -10, which a Time tracker shows as
        // "+0:10".
        QuickController.SetValue (QuickController.StartValue - newValue);
    }
    public void TickPercent (int newValue)
    {
        // Zen shows the percentage unchanged, with no par to subtract.
        ZenController.SetValue (newValue);
    }
}
