/*
 * Runs the main menu as a small state machine. State records the current screen, and each
 * Transition method animates buttons and texts in or out, switches anchor settings and sets State.
 * Most transitions also schedule EnableButtonListening through the Delayer so key handling can
 * resume. ListeningForKeys is cleared whenever a transition starts, so Update maps Escape to the
 * closing transition of the current screen only after the scheduled delay. Start loads settings,
 * starts the music and picks either the opening transition or a return to the level menu, based on
 * the globals. ClickSettings2 and ClickSound are settings buttons that call back into this manager
 * through Get.MM().
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

using Torvavan.Seldelio;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Set at the end of every transition; Update and ClickSettings2.OnLeftClick read it to decide
    /// which transition comes next.
    /// </summary>
    public MenuState State;

    /// <summary>
    /// These button references are public for inspector assignment; the matching getters fall back
    /// to a lookup when they are left empty.
    /// </summary>
    public MessageBox _messageBox;
    public ClickPlay2 _clickPlay;
    public ClickSettings2 _clickSettings;
    public ClickQuit _clickQuit;

    Torvavan.Animators.BackgroundColorAnimator _backgroundColorAnimator;
    public Torvavan.Animators.PositionAnimator MainMenuPositionAnimator;
    public ColorBlindPreview CbPreview;
    public Torvavan.Animators.ScaleAnimator AboutBox;
    public ClickBug ClickBug;
    public Torvavan.Animators.SpriteColorAnimator WaitIcon;

    /// <summary>
    /// Gates the Escape handling in Update; cleared at the start of each transition and set again
    /// only by EnableButtonListening.
    /// </summary>
    public bool ListeningForKeys = false;

    public LevelMenu _levelMenu;

    public MessageBox MessageBox
    {
        get
        {
            // Looked up by the object name message_box on first use; GameObject.Find returns null
            // when no active object has that name, so the object must exist and be active.
            return _messageBox ?? (_messageBox = GameObject.Find("message_box").GetComponent<MessageBox>());
        }
    }

    public ClickPlay2 ClickPlay
    {
        get
        {
            // The play, settings and quit components are taken from the button objects that
            // Torvavan.Seldelio.Get returns.
            return _clickPlay ?? (_clickPlay = Torvavan.Seldelio.Get.BtnPlay().GetComponent<ClickPlay2>());
        }
    }

    public ClickSettings2 ClickSettings
    {
        get
        {
            return _clickSettings ?? (_clickSettings = Torvavan.Seldelio.Get.BtnSettings().GetComponent<ClickSettings2>());
        }
    }
    public ClickQuit ClickQuit
    {
        get
        {
            return _clickQuit ?? (_clickQuit = Torvavan.Seldelio.Get.BtnQuit().GetComponent<ClickQuit>());
        }
    }

    public Torvavan.Animators.BackgroundColorAnimator BackgroundColorAnimator
    {
        get
        {
            return _backgroundColorAnimator ?? (_backgroundColorAnimator = GetComponent<Torvavan.Animators.BackgroundColorAnimator>());
        }
    }
    public LevelMenu LevelMenu
    {
        get
        {
            if (_levelMenu == null)
            {
                // Found by the object name level_menu_container the first time it is needed, then
                // cached.
                _levelMenu = GameObject.Find("level_menu_container").GetComponent<LevelMenu>();
            }
            return _levelMenu;
        }
    }

    /// <summary>
    /// One slot for each episode index from 0 to 3, filled on demand by GetLevelPreviews; any other
    /// index throws IndexOutOfRangeException.
    /// </summary>
    public Sprite[][] LevelPreviews = new Sprite[4][];

    public Delayer _delayer;
    public Delayer Delayer { get { return _delayer ?? (_delayer = GetComponent<Delayer>()); } }

    public Torvavan.Animators.ScaleAnimator _torvavanScaleAnimator;
    /// <summary>
    /// The three text animators are found by the object names txt_torvavan, txt_version and
    /// txt_title, with the same name-lookup rule as the message box.
    /// </summary>
    public Torvavan.Animators.ScaleAnimator TorvavanScaleAnimator { get { return _torvavanScaleAnimator ?? (_torvavanScaleAnimator = GameObject.Find("txt_torvavan").GetComponent<Torvavan.Animators.ScaleAnimator>()); } }
                                                                                                                                         
    public Torvavan.Animators.ScaleAnimator _versionScaleAnimator;
    public Torvavan.Animators.ScaleAnimator VersionScaleAnimator { get { return _versionScaleAnimator ?? (_versionScaleAnimator = GameObject.Find("txt_version").GetComponent<Torvavan.Animators.ScaleAnimator>()); } }
                                           
    public Torvavan.Animators.ScaleAnimator _titleScaleAnimator;
    public Torvavan.Animators.ScaleAnimator TitleScaleAnimator { get { return _titleScaleAnimator ?? (_titleScaleAnimator = GameObject.Find("txt_title").GetComponent<Torvavan.Animators.ScaleAnimator>()); } }

    public Panorama Panorama;

    public void OnFacebookInitComplete()
    {
    }
    void Awake()
    {
        // Set in Awake, so the frame-rate cap is in place before any Start method runs.
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        // Settings are loaded first, because level unlocks require it
        SettingsManager.LoadSettings();

        // The composition is loaded and initialised before Play, and Play is skipped entirely
        // while music is muted.
        Get.MusicMan().LoadComposition("compmarryme");
        Get.MusicMan().Init(0);
        if (!Assets.Torvavan.Seldelio.Globals.IsMusicMute)
        {
            Get.MusicMan().Play();
        }
        // Keeps the screen from dimming or locking while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        


        VersionScaleAnimator.GetComponent<TextMesh>().text = string.Format("{0}", Get.APP_VERSION);

        // The same ShowQuitButton flag also decides, in every transition below, whether the quit
        // button is animated at all.
        if (!PlatformManager.ShowQuitButton)
        {
            ClickQuit.Button.Hide();
        }
        if (Assets.Torvavan.Seldelio.Globals.ShowBetaLabel)
        {
            // The second child of the title and the first SpriteRenderer found from the title are
            // switched on or off together; GetComponentInChildren also checks the title object
            // itself.
            TitleScaleAnimator.transform.GetChild(1).gameObject.SetActive(true);
            TitleScaleAnimator.GetComponentInChildren<SpriteRenderer>().enabled = true;
        }
        else
        {
            TitleScaleAnimator.GetComponentInChildren<SpriteRenderer>().enabled = false;
            TitleScaleAnimator.transform.GetChild(1).gameObject.SetActive(false);
        }

        // Start animations
        this.WaitIcon.Play(0.2f, new Color(0, 0, 0, 0));

        // The Startup flag is cleared after the first pass, so later starts of this scene take the
        // else branch.
        if (Assets.Torvavan.Seldelio.Globals.Startup)
        {
            this.Delayer.DelayedCall(0.1f, TransitionGameStart);
            Assets.Torvavan.Seldelio.Globals.Startup = false;
        }
        else
        {
            // An episode index above -1 means play returned from an episode: the background takes
            // that episode's colour, the panorama appears at once, and the level menu is rebuilt.
            // Otherwise the main menu opens.
            if (Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex > -1)
            {
                Camera.main.backgroundColor = ResourceManager.EpisodeDownColors[Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex];
                this.Panorama.Show(0, 0);
                this.Delayer.DelayedCall(0.1f, TrasitionLevelMenuFromGame);
            }
            else
            {
                this.Delayer.DelayedCall(0.1f, TransitionGameStart);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Acts on key release only while listening; states without a branch, such as LoadingLevel,
        // ignore Escape.
        if (ListeningForKeys && Input.GetKeyUp(KeyCode.Escape))
        {
            if (State == MenuState.MainMenu)
            {
                TransitionGameQuit();
            }
            else if (State == MenuState.SettingsMenu)
            {
                TransitionCloseSettings();
            }
            else if (State == MenuState.AboutMenu)
            {
                TrasitionAboutClose();
            }
            else if (State == MenuState.EpisodeMenu)
            {
                TransitionCloseEpisodes();
            }
            else if (State == MenuState.LevelMenu)
            {
                TransitionCloseLevelMenu();
            }
        }
    }

    public void OnApplicationExit()
    {
        // Also reached from TransitionGameQuit and OnBrowserClosing, so settings are saved on both
        // routes.
        SettingsManager.SaveSettings();
    }

    public void MoveMainMenuOut(bool instant = false)
    {
        // Zero time makes both the move and the temporary disable take effect at once.
        float time = instant ? 0 : 0.6f;
        this.TempDisableMainMenu(time);
        GameObject menu = GameObject.Find("main_menu_container");
        Vector3 reposition = Torvavan.Seldelio.Get.AnchorManager().GetAnchor(AnchorManager.Anchor.W);
        // Puts the container's centre half its width left of the W anchor: with the anchor at x =
        // -5 and a width of 4, the target x is -7.
        reposition.x -= menu.GetComponent<AnchorContainer>().Size.x / 2;
        this.MainMenuPositionAnimator.Play(time, reposition);
    }
    public void MoveMainMenuIn(bool instant = false)
    {
        float time = instant ? 0 : 0.6f;
        this.TempDisableMainMenu(time);
        Vector3 reposition = Torvavan.Seldelio.Get.AnchorManager().GetAnchor(AnchorManager.Anchor.MiddleCenter);
        this.MainMenuPositionAnimator.Play(time, reposition);
    }

    public void TempDisableMainMenu(float seconds)
    {
        // With zero or negative seconds nothing is disabled, so instant moves leave the play
        // button and the four episode buttons clickable.
        if (seconds > 0)
        {
            Torvavan.Seldelio.Get.BtnPlay().GetComponentInChildren<Button>().TempDisable(seconds);
            Torvavan.Seldelio.Get.BtnI().GetComponentInChildren<Button>().TempDisable(seconds);
            Torvavan.Seldelio.Get.BtnII().GetComponentInChildren<Button>().TempDisable(seconds);
            Torvavan.Seldelio.Get.BtnIII().GetComponentInChildren<Button>().TempDisable(seconds);
            Torvavan.Seldelio.Get.BtnIV().GetComponentInChildren<Button>().TempDisable(seconds);
        }
    }

    public void OnBrowserClosing()
    {
        // Goes through Get.MM() rather than this, so the save runs on the manager that accessor
        // returns.
        Get.MM().OnApplicationExit();
    }

    public void EnableButtonListening()
    {
        ListeningForKeys = true;
    }

    /// <summary>
    /// Every piece scales in with a rising trailing value (0.8, 0.9, 1.0, 1.2, 1.4, 1.6), so the
    /// pieces appear one after another.
    /// </summary>
    public void TransitionGameStart()
    {
        this.BackgroundColorAnimator.Play(0.6f, Torvavan.Seldelio.Get.Background50);

        this.TitleScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.8f);
        this.VersionScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.9f);
        this.TorvavanScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 1.0f);

        // Key listening resumes only through this play-button callback; it is the one path here
        // that sets ListeningForKeys.
        this.ClickPlay.ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 1.2f, EnableButtonListening);
        this.ClickSettings.ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 1.4f);
        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.ScaleAnimator.Play(0.6f, new Vector3(0.24f, 0.24f, 1), new Easing(Easings.Bounce), 1.6f);
        }

        // Tutorials use the arguments (5, 6) for the play button's bouncer; otherwise it uses (10,
        // 30).
        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            this.ClickPlay.Bouncer.Play(5, 6);
        }
        else
        {
            this.ClickPlay.Bouncer.Play(10, 30);
        }

        State = MenuState.MainMenu;
    }
    public void TransitionGameQuit()
    {
        this.ListeningForKeys = false;

        // Settings are saved first, before the music fades and the menu shrinks.
        this.OnApplicationExit();
        Get.MusicMan().PitchOut(1, 0);
        Get.MusicMan().FadeOut(1, 0);

        this.BackgroundColorAnimator.Play(0.6f, Color.black);
        // Quitting shrinks every element to 0.0001 in 0.3 s.
        this.TitleScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.VersionScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.TorvavanScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));

        this.ClickPlay.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.ClickSettings.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        }

        // Application.Quit runs after 2 s, later than the 1 s music fade and the 0.6 s background
        // change.
        Delayer.DelayedCall(2, Application.Quit);
    }

    public void TransitionOpenSettings()
    {
        this.ListeningForKeys = false;

        // Disable and switch sounds
        this.ClickSettings.Button.IsDisabled = true;

        // The expanded sounds are used while the settings panel is open, and
        // TransitionCloseSettings restores the normal pair.
        this.ClickSettings.Button.UpSound = this.ClickSettings.ExpandedUpSound;
        this.ClickSettings.Button.DownSound = this.ClickSettings.ExpandedDownSound;

        this.ClickSettings.Anchored.SetActiveAnchorSettings(1);
        // The move to anchor setting 1 starts 0.01 s later through the button's own Delayer, after
        // SetActiveAnchorSettings has been called.
        this.ClickSettings.Delayer.DelayedCall(0.01f, this.ClickSettings.AnimateToNewPos);
        this.ClickSettings.IconRotationAnimator.Play(1f, 180, new Easing(Easings.Bounce));
        Vector3 scale = new Vector3(0.6f, 0.6f, 1);

        // Each sub-button is disabled, shown and grown to 0.6, and is enabled only when its own
        // scale animation ends; the trailing values 0.2 to 0.6 stagger them.
        this.ClickSettings.ClickSound.Button.IsDisabled = true;
        this.ClickSettings.ClickSound.Button.Show();
        this.ClickSettings.ClickSound.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.2f, this.ClickSettings.ClickSound.Button.Enable);
        this.ClickSettings.ClickMusic.Button.IsDisabled = true;
        this.ClickSettings.ClickMusic.Button.Show();
        this.ClickSettings.ClickMusic.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.3f, this.ClickSettings.ClickMusic.Button.Enable);
        this.ClickSettings.ClickOrientation.Button.IsDisabled = true;
        this.ClickSettings.ClickOrientation.Button.Show();
        this.ClickSettings.ClickOrientation.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.4f, this.ClickSettings.ClickOrientation.Button.Enable);
        this.ClickSettings.ClickCbMode.Button.IsDisabled = true;
        // ClickCbMode is shown through its own Show method, not through Button.Show as the others
        // are.
        this.ClickSettings.ClickCbMode.Show();
        this.ClickSettings.ClickCbMode.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.5f, this.ClickSettings.ClickCbMode.Button.Enable);

        this.ClickSettings.ClickAbout.Button.IsDisabled = true;
        this.ClickSettings.ClickAbout.Button.Show();
        this.ClickSettings.ClickAbout.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.6f, this.ClickSettings.ClickAbout.Button.Enable);

        this.TitleScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.TorvavanScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.VersionScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));

        this.ClickPlay.Bouncer.Stop();
        this.ClickPlay.Button.Disable();
        // The play button is disabled before shrinking and hidden by the animation's callback, so
        // it cannot be clicked while it vanishes.
        this.ClickPlay.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2), this.ClickPlay.Button.Hide);

        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.Button.Disable();
            this.ClickQuit.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2), this.ClickQuit.Button.Hide);
        }

        // 1.2 s equals the last sub-button's 0.6 offset plus its 0.6 duration, so Escape returns
        // after all sub-buttons have appeared.
        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.SettingsMenu;
    }
    public void TransitionCloseSettings()
    {
        this.ListeningForKeys = false;

        // Disable and switch sounds
        this.ClickSettings.Button.IsDisabled = true;

        this.ClickSettings.Button.UpSound = this.ClickSettings.UpSound;
        this.ClickSettings.Button.DownSound = this.ClickSettings.DownSound;

        this.ClickSettings.Anchored.SetActiveAnchorSettings(0);
        this.ClickSettings.Delayer.DelayedCall(0.01f, this.ClickSettings.AnimateToNewPos);
        this.ClickSettings.IconRotationAnimator.Play(1f, 0, new Easing(Easings.Bounce));

        // The colour-blind preview is hidden so it does not stay up after the panel closes.
        this.CbPreview.Hide();

        Vector3 scale = new Vector3(0.001f, 0.001f, 1);

        this.ClickSettings.ClickSound.Button.IsDisabled = true;
        this.ClickSettings.ClickSound.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickSound.Button.Hide);
        this.ClickSettings.ClickMusic.Button.IsDisabled = true;
        this.ClickSettings.ClickMusic.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickMusic.Button.Hide);
        this.ClickSettings.ClickOrientation.Button.IsDisabled = true;
        this.ClickSettings.ClickOrientation.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickOrientation.Button.Hide);
        this.ClickSettings.ClickCbMode.Button.IsDisabled = true;
        // The hide callback here is ClickCbMode's own Hide, matching its own Show on opening.
        this.ClickSettings.ClickCbMode.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickCbMode.Hide);

        this.ClickSettings.ClickAbout.Button.IsDisabled = true;
        this.ClickSettings.ClickAbout.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickAbout.Button.Hide);

        // Title and texts come back with a 0.4 offset while the sub-buttons shrink in 0.3 s.
        this.TitleScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);
        this.TorvavanScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);
        this.VersionScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);
        this.ClickPlay.Button.Show();
        this.ClickPlay.ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 0.4f, this.ClickPlay.Button.Enable);

        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.Button.Show();
            this.ClickQuit.ScaleAnimator.Play(0.6f, new Vector3(0.24f, 0.24f, 1), new Easing(Easings.Bounce), 0.6f, this.ClickQuit.Button.Enable);
        }

        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            // The tutorial bounce here uses (5, 5), unlike the (5, 6) used by TransitionGameStart.
            this.ClickPlay.Bouncer.Play(5, 5);
        }
        else
        {
            this.ClickPlay.Bouncer.Play(10, 30);
        }

        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.MainMenu;
    }

    public void TransitionOpenEpisodes()
    {
        this.ListeningForKeys = false;

        // Anchor setting 3 is used for the play button while the episode list is open.
        this.ClickPlay.Anchored.SetActiveAnchorSettings(3);
        // The four episode buttons snap to their anchors before being shown and scaled in.
        this.ClickPlay.ClickI.Anchored.Reposition();
        this.ClickPlay.ClickII.Anchored.Reposition();
        this.ClickPlay.ClickIII.Anchored.Reposition();
        this.ClickPlay.ClickIV.Anchored.Reposition();

        this.ClickPlay.Button.IsDisabled = true;
        this.ClickPlay.Button.UpSound = this.ClickPlay.ExpandedUpSound;
        this.ClickPlay.Button.DownSound = this.ClickPlay.ExpandedDownSound;
        this.ClickPlay.Delayer.DelayedCall(0.01f, this.ClickPlay.AnimateToNewPos);
        this.ClickPlay.IconRotationAnimator.Play(1f, 180, new Easing(Easings.Bounce));

        Vector3 scale = new Vector3(0.6f, 0.6f, 1);

        this.ClickPlay.ClickI.Button.Show();
        this.ClickPlay.ClickI.Button.IsDisabled = true;
        this.ClickPlay.ClickI.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.2f, this.ClickPlay.ClickI.Button.Enable);
        // With tutorials on, the first episode button also bounces; TransitionOpenLevelMenu stops
        // this bounce.
        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            this.ClickPlay.ClickI.Bouncer.Play(5, 4);
        }

        this.ClickPlay.ClickII.Button.Show();
        this.ClickPlay.ClickII.Button.IsDisabled = true;
        this.ClickPlay.ClickII.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.3f, this.ClickPlay.ClickII.Button.Enable);
        this.ClickPlay.ClickIII.Button.Show();
        this.ClickPlay.ClickIII.Button.IsDisabled = true;
        this.ClickPlay.ClickIII.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.4f, this.ClickPlay.ClickIII.Button.Enable);
        this.ClickPlay.ClickIV.Button.Show();
        this.ClickPlay.ClickIV.Button.IsDisabled = true;
        this.ClickPlay.ClickIV.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.5f, this.ClickPlay.ClickIV.Button.Enable);

        this.ClickPlay.ClickIHard.Button.Show();
        this.ClickPlay.ClickIHard.Button.IsDisabled = true;
        // Hard buttons are enabled through their own Enable once scaled, unlike the normal episode
        // buttons, which use Button.Enable.
        this.ClickPlay.ClickIHard.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.3f, this.ClickPlay.ClickIHard.Enable);
        this.ClickPlay.ClickIIHard.Button.Show();
        this.ClickPlay.ClickIIHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIIHard.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.4f, this.ClickPlay.ClickIIHard.Enable);
        this.ClickPlay.ClickIIIHard.Button.Show();
        this.ClickPlay.ClickIIIHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIIIHard.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.5f, this.ClickPlay.ClickIIIHard.Enable);
        this.ClickPlay.ClickIVHard.Button.Show();
        this.ClickPlay.ClickIVHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIVHard.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.6f, this.ClickPlay.ClickIVHard.Enable);
        // The lock look of all four hard buttons is set again from IsHardModeUnlocked on every
        // opening.
        if (Assets.Torvavan.Seldelio.Globals.IsHardModeUnlocked)
        {
            this.ClickPlay.ClickIHard.MakeUnlocked();
            this.ClickPlay.ClickIIHard.MakeUnlocked();
            this.ClickPlay.ClickIIIHard.MakeUnlocked();
            this.ClickPlay.ClickIVHard.MakeUnlocked();
        }
        else
        {
            this.ClickPlay.ClickIHard.MakeLocked();
            this.ClickPlay.ClickIIHard.MakeLocked();
            this.ClickPlay.ClickIIIHard.MakeLocked();
            this.ClickPlay.ClickIVHard.MakeLocked();
        }

        this.TitleScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.TorvavanScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));
        this.VersionScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2));

        // Settings and quit are disabled before shrinking, then hidden by their callbacks.
        this.ClickSettings.Button.Disable();
        this.ClickSettings.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2),this.ClickSettings.Button.Hide);

        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.Button.Disable();
            this.ClickQuit.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.RunningStart2),this.ClickQuit.Button.Hide);
        }

        // 1.2 s covers the last hard button's 0.6 offset plus its 0.6 duration.
        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.EpisodeMenu;
    }
    public void TransitionCloseEpisodes()
    {
        this.ListeningForKeys = false;

        // Mirrors TransitionOpenEpisodes: back to the normal sounds, anchor setting 0 and a
        // 0-degree icon.
        this.ClickPlay.Button.IsDisabled = true;
        this.ClickPlay.Button.UpSound = this.ClickPlay.UpSound;
        this.ClickPlay.Button.DownSound = this.ClickPlay.DownSound;
        this.ClickPlay.Anchored.SetActiveAnchorSettings(0);
        this.ClickPlay.Delayer.DelayedCall(0.01f, this.ClickPlay.AnimateToNewPos);
        this.ClickPlay.IconRotationAnimator.Play(1f, 0, new Easing(Easings.Bounce));
        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            this.ClickPlay.Bouncer.Play(5, 5);
        }
        else
        {
            this.ClickPlay.Bouncer.Play(10, 30);
        }

        // The buttons shrink to 0.001 here, a different size from the 0.0001 used when quitting or
        // opening settings.
        Vector3 scale = new Vector3(0.001f, 0.001f, 1);

        // Each normal and hard episode button is disabled before it shrinks and is hidden only
        // when the shrink ends.
        this.ClickPlay.ClickI.Button.IsDisabled = true;
        this.ClickPlay.ClickI.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickI.Button.Hide);
        this.ClickPlay.ClickII.Button.IsDisabled = true;
        this.ClickPlay.ClickII.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickII.Button.Hide);
        this.ClickPlay.ClickIII.Button.IsDisabled = true;
        this.ClickPlay.ClickIII.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIII.Button.Hide);
        this.ClickPlay.ClickIV.Button.IsDisabled = true;
        this.ClickPlay.ClickIV.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIV.Button.Hide);

        this.ClickPlay.ClickIHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIHard.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIHard.Button.Hide);
        this.ClickPlay.ClickIIHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIIHard.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIIHard.Button.Hide);
        this.ClickPlay.ClickIIIHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIIIHard.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIIIHard.Button.Hide);
        this.ClickPlay.ClickIVHard.Button.IsDisabled = true;
        this.ClickPlay.ClickIVHard.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickIVHard.Button.Hide);

        this.TitleScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);
        this.TorvavanScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);
        this.VersionScaleAnimator.Play(0.6f, new Vector3(1, 1, 1), new Easing(Easings.Bounce), 0.4f);


        this.ClickSettings.Button.Show();
        this.ClickSettings.ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 0.4f, this.ClickSettings.Button.Enable);

        if (PlatformManager.ShowQuitButton)
        {
            this.ClickQuit.Button.Show();
            this.ClickQuit.ScaleAnimator.Play(0.6f, new Vector3(0.24f, 0.24f, 1), new Easing(Easings.Bounce), 0.6f, this.ClickQuit.Button.Enable);
        }

        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.MainMenu;
    }
    public Sprite[] GetLevelPreviews(int episodeIndex)
    {
        // A cached array is reused only when it holds at least 12 sprites; a null or shorter array
        // is loaded again from ResourceManager.
        if (this.LevelPreviews[episodeIndex] == null || this.LevelPreviews[episodeIndex].Length < 12)
        {
            
            this.LevelPreviews[episodeIndex] = ResourceManager.GetEpisodePreviews(episodeIndex);
        }
        return this.LevelPreviews[episodeIndex];
    }

    /// <summary>
    /// hardMode is not read here; the chosen button comes from Globals.IsHardMode instead.
    /// </summary>
    public void TransitionOpenLevelMenu(int episodeIndex, bool hardMode = false)
    {
        this.ListeningForKeys = false;

        // The level menu loads in a coroutine with false as the second argument, while
        // TrasitionLevelMenuFromGame passes true.
        StartCoroutine(this.LevelMenu.LoadLevelMenu(episodeIndex, false));
        this.BackgroundColorAnimator.Play(0.6f, ResourceManager.EpisodeDownColors[episodeIndex]);


        // The tutorial bounce on the first level button applies to episode index 0 only.
        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials && episodeIndex == 0)
        {
            this.LevelMenu.LevelButtonList[0].Bouncer.Play(5, 5);
        }


        this.ClickPlay.Button.IsDisabled = true;
        this.ClickPlay.Button.UpSound = this.ClickPlay.ExpandedUpSound;
        this.ClickPlay.Button.DownSound = this.ClickPlay.ExpandedDownSound;
        this.ClickPlay.Anchored.SetActiveAnchorSettings(2);// morph to the Level Menu button
        // Called directly, without the 0.01 s Delayer step the other transitions use for this
        // button.
        this.ClickPlay.AnimateToNewPos();

        Vector3 scale = new Vector3(0.001f, 0.001f, 1);

        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            this.ClickPlay.ClickI.Bouncer.Stop();
        }

        // Every episode button is disabled; the chosen one fades out and moves to anchor setting
        // 1, and every other button shrinks and is hidden.
        for (int i = 0; i < this.ClickPlay.ClickEpisode.Length; i++)
        {
            this.ClickPlay.ClickEpisode[i].Button.Disable();
            // Hard-mode buttons sit four slots after the normal ones: episode 1 in hard mode
            // selects index 5, and in normal mode index 1.
            if (episodeIndex + (Assets.Torvavan.Seldelio.Globals.IsHardMode ? 4 : 0) == i)
            {
                this.ClickPlay.ClickEpisode[i].Anchored.SetActiveAnchorSettings(1);
                // Mesh, frame and shadow all fade to fully transparent white over 0.6 s.
                this.ClickPlay.ClickEpisode[i].MeshColorAnimator.Play(0.6f, new Color(1, 1, 1, 0), new Easing(Easings.OutQuintic));
                this.ClickPlay.ClickEpisode[i].FrameColorAnimator.Play(0.6f, new Color(1, 1, 1, 0), new Easing(Easings.OutQuintic));
                this.ClickPlay.ClickEpisode[i].ShadowColorAnimator.Play(0.6f, new Color(1, 1, 1, 0), new Easing(Easings.OutQuintic));

                this.ClickPlay.ClickEpisode[i].PositionAnimator.Play(0.6f, this.ClickPlay.ClickEpisode[i].Anchored.GetReposition(), new Easing(Easings.OutQuintic));
                this.ClickPlay.ClickEpisode[i].ScaleAnimator.Effect(0.4f, new Vector3(0.8f, 0.8f, 1), new Easing(Effects.BellCurve));
            }
            else
            {
                this.ClickPlay.ClickEpisode[i].ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickPlay.ClickEpisode[i].Button.Hide);
            }
        }


        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.LevelMenu;
    }

    public void TransitionCloseLevelMenu()
    {
        this.ListeningForKeys = false;

        // Keeps the expanded sounds, because the play button returns to the episode list rather
        // than the main menu.
        this.ClickPlay.Button.IsDisabled = true;
        this.ClickPlay.Button.UpSound = this.ClickPlay.ExpandedUpSound;
        this.ClickPlay.Button.DownSound = this.ClickPlay.ExpandedDownSound;
        this.ClickPlay.Anchored.SetActiveAnchorSettings(3);
        this.ClickPlay.Delayer.DelayedCall(0.01f, this.ClickPlay.AnimateToNewPos);
        this.ClickPlay.IconRotationAnimator.Play(1f, 180, new Easing(Easings.Bounce));

        this.BackgroundColorAnimator.Play(0.6f, Get.Background50);
        // The level menu drops out with -1, while TransitionLoadLevel passes the chosen level
        // index.
        this.LevelMenu.DropOut(-1);

        Vector3 scale = new Vector3(0.6f, 0.6f, 1);

        for (int i = 0; i < this.ClickPlay.ClickEpisode.Length; i++)
        {
            this.ClickPlay.ClickEpisode[i].Button.Disable();

            // The loaded episode's button regains its colour and is enabled when its colour
            // animation ends; every other button snaps to anchor setting 2, is shown and scales
            // back in.
            if (this.LevelMenu.LoadedEpisode + (Assets.Torvavan.Seldelio.Globals.IsHardMode ? 4 : 0) == i)
            {
                this.ClickPlay.ClickEpisode[i].Anchored.SetActiveAnchorSettings(2);
                
                // The colour comes from ResourceManager.EpisodeColors at the same index i, so
                // hard-mode buttons read entries 4 to 7.
                this.ClickPlay.ClickEpisode[i].MeshColorAnimator.Play(0.6f, ResourceManager.EpisodeColors[i], new Easing(Easings.OutQuintic), this.ClickPlay.ClickEpisode[i].Enable);
                this.ClickPlay.ClickEpisode[i].FrameColorAnimator.Play(0.6f, new Color(1, 1, 1, 1), new Easing(Easings.OutQuintic));
                this.ClickPlay.ClickEpisode[i].ShadowColorAnimator.Play(0.6f, new Color(1, 1, 1, 1), new Easing(Easings.OutQuintic));

                this.ClickPlay.ClickEpisode[i].PositionAnimator.Play(0.6f, this.ClickPlay.ClickEpisode[i].Anchored.GetReposition(), new Easing(Easings.OutQuintic));
                this.ClickPlay.ClickEpisode[i].ScaleAnimator.Effect(0.4f, new Vector3(0.8f, 0.8f, 1), new Easing(Effects.BellCurve));
            }
            else
            {
                this.ClickPlay.ClickEpisode[i].Anchored.SetActiveAnchorSettings(2);
                this.ClickPlay.ClickEpisode[i].Anchored.Reposition();
                this.ClickPlay.ClickEpisode[i].Button.Show();
                this.ClickPlay.ClickEpisode[i].Button.IsDisabled = true;
                this.ClickPlay.ClickEpisode[i].ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.4f, this.ClickPlay.ClickEpisode[i].Enable);
            }
        }

        // The hard-mode lock look is applied again, as in TransitionOpenEpisodes.
        if (Assets.Torvavan.Seldelio.Globals.IsHardModeUnlocked)
        {
            this.ClickPlay.ClickIHard.MakeUnlocked();
            this.ClickPlay.ClickIIHard.MakeUnlocked();
            this.ClickPlay.ClickIIIHard.MakeUnlocked();
            this.ClickPlay.ClickIVHard.MakeUnlocked();
        }
        else
        {
            this.ClickPlay.ClickIHard.MakeLocked();
            this.ClickPlay.ClickIIHard.MakeLocked();
            this.ClickPlay.ClickIIIHard.MakeLocked();
            this.ClickPlay.ClickIVHard.MakeLocked();
        }

        if (Assets.Torvavan.Seldelio.Globals.ShowTutorials)
        {
            this.ClickPlay.ClickI.Bouncer.Play(5, 4);
        }

        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.EpisodeMenu;
    }

    /// <summary>
    /// No EnableButtonListening is scheduled, and Update has no Escape branch for LoadingLevel, so
    /// key listening stays off from here.
    /// </summary>
    public void TransitionLoadLevel(int levelIndex)
    {
        this.ListeningForKeys = false;

        // The wait icon fades to a 0.25-alpha black with a trailing value of 0.4, while the
        // panorama appears over 0.6 s.
        this.WaitIcon.Play(0.2f, new Color(0, 0, 0, 0.25f), 0.4f);
        this.Panorama.Show(0.6f, 0);

        Get.MusicMan().PitchOut(1, 0);
        Get.MusicMan().FadeOut(1, 0);

        this.ClickPlay.Button.IsDisabled = true;
        this.ClickPlay.ScaleAnimator.Play(0.4f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.OutQuintic), this.ClickPlay.Button.Hide);
        
        // The loaded episode's button is chosen with the same four-slot hard-mode offset; for
        // episode 2 in hard mode this is index 6.
        this.ClickPlay.ClickEpisode[this.LevelMenu.LoadedEpisode + (Assets.Torvavan.Seldelio.Globals.IsHardMode ? 4 : 0)].ScaleAnimator.Play(0.4f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.OutQuintic), this.ClickPlay.ClickEpisode[this.LevelMenu.LoadedEpisode + (Assets.Torvavan.Seldelio.Globals.IsHardMode ? 4 : 0)].Button.Hide);
            

        this.LevelMenu.DropOut(levelIndex);

        State = MenuState.LoadingLevel;
    }

    /// <summary>
    /// Rebuilds the level menu on return from a level: positions are set directly, and the 0.01 s
    /// durations make the colour and rotation changes near-immediate.
    /// </summary>
    public void TrasitionLevelMenuFromGame()
    {
        this.Panorama.Hide(0.6f, 0.4f);

        this.ClickPlay.Button.UpSound = this.ClickPlay.ExpandedUpSound;
        this.ClickPlay.Button.DownSound = this.ClickPlay.ExpandedDownSound;
        this.ClickPlay.Anchored.SetActiveAnchorSettings(2);
        this.ClickPlay.transform.position = this.ClickPlay.Anchored.GetReposition();
        this.ClickPlay.IconRotationAnimator.Play(0.01f, 180);

        this.ClickPlay.ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 0.8f);

        // Start calls this only when CurrentEpisodeIndex is above -1, so i is at least 0.
        int i = Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex + (Assets.Torvavan.Seldelio.Globals.IsHardMode ? 4 : 0);
        this.ClickPlay.ClickEpisode[i].Button.Show();
        this.ClickPlay.ClickEpisode[i].Button.IsDisabled = true;
        if (Assets.Torvavan.Seldelio.Globals.IsHardMode)
        {
            // In hard mode the returning button is shown as unlocked before its scale-in.
            this.ClickPlay.ClickEpisode[i].MakeUnlocked();
        }
        this.ClickPlay.ClickEpisode[i].Anchored.SetActiveAnchorSettings(1);
        this.ClickPlay.ClickEpisode[i].MeshColorAnimator.Play(0.01f, new Color(1, 1, 1, 0));
        this.ClickPlay.ClickEpisode[i].FrameColorAnimator.Play(0.01f, new Color(1, 1, 1, 0));
        this.ClickPlay.ClickEpisode[i].ShadowColorAnimator.Play(0.01f, new Color(1, 1, 1, 0));
        this.ClickPlay.ClickEpisode[i].transform.position = this.ClickPlay.ClickEpisode[i].Anchored.GetReposition();

        this.ClickPlay.ClickEpisode[i].ScaleAnimator.Play(0.6f, new Vector3(0.6f, 0.6f, 1), new Easing(Easings.Bounce), 0.8f);

        StartCoroutine(this.LevelMenu.LoadLevelMenu(Assets.Torvavan.Seldelio.Globals.CurrentEpisodeIndex, true));

        Delayer.DelayedCall(1.2f, EnableButtonListening);
        State = MenuState.LevelMenu;
    }
    public void TrasitionEpisodeMenuFromGame()
    {
        // Only changes State; nothing is animated and key listening is untouched.
        State = MenuState.EpisodeMenu;
    }

    public void TrasitionAbout()
    {
        this.ListeningForKeys = false;
        // The about box is moved back to the origin, keeping its z, before it grows; _MoveAboutOut
        // moves it away again after closing.
        this.AboutBox.transform.position = new Vector3(0, 0, this.AboutBox.transform.position.z);

        Vector3 scale = new Vector3(0.0001f, 0.0001f, 1);
        this.CbPreview.Hide();
        this.ClickSettings.Button.IsDisabled = true;
        this.ClickSettings.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.Button.Hide);
        this.ClickSettings.ClickSound.Button.IsDisabled = true;
        this.ClickSettings.ClickSound.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickSound.Button.Hide);
        this.ClickSettings.ClickMusic.Button.IsDisabled = true;
        this.ClickSettings.ClickMusic.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickMusic.Button.Hide);
        this.ClickSettings.ClickOrientation.Button.IsDisabled = true;
        this.ClickSettings.ClickOrientation.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickOrientation.Button.Hide);
        this.ClickSettings.ClickCbMode.Button.IsDisabled = true;
        this.ClickSettings.ClickCbMode.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickCbMode.Hide);

        this.ClickSettings.ClickAbout.Button.IsDisabled = true;
        // ClickAbout shrinks and is hidden like the other sub-buttons, and the lines below also
        // send it to anchor setting 1.
        this.ClickSettings.ClickAbout.ScaleAnimator.Play(0.3f, scale, new Easing(Easings.RunningStart2), this.ClickSettings.ClickAbout.Button.Hide);

        // About
        this.ClickSettings.ClickAbout.Button.IsDisabled = true;
        this.ClickSettings.ClickAbout.Button.UpSound = this.ClickSettings.UpSound;
        this.ClickSettings.ClickAbout.Button.DownSound = this.ClickSettings.DownSound;
        this.ClickSettings.ClickAbout.Anchored.SetActiveAnchorSettings(1);
        this.ClickSettings.ClickAbout.Delayer.DelayedCall(0.01f, this.ClickSettings.ClickAbout.AnimateToNewPos);

        this.BackgroundColorAnimator.Play(0.6f, ResourceManager.DarkBackgroundBlue);

        this.AboutBox.Play(0.6f, Vector3.one, new Easing(Easings.Smooth), 0.3f);

        // 0.9 s equals the about box's 0.3 offset plus its 0.6 duration.
        Delayer.DelayedCall(0.9f, EnableButtonListening);
        State = MenuState.AboutMenu;
    }
    public void TrasitionAboutClose()
    {
        this.ListeningForKeys = false;

        // _MoveAboutOut runs only when the 0.3 s shrink ends, so the box leaves its place after it
        // has become invisible.
        this.AboutBox.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1), new Easing(Easings.OutQuintic), _MoveAboutOut);

        // About
        this.ClickSettings.ClickAbout.Button.IsDisabled = true;
        this.ClickSettings.ClickAbout.Button.UpSound = this.ClickSettings.UpSound;
        this.ClickSettings.ClickAbout.Button.DownSound = this.ClickSettings.DownSound;
        this.ClickSettings.ClickAbout.Anchored.SetActiveAnchorSettings(0);
        this.ClickSettings.ClickAbout.Delayer.DelayedCall(0.01f, this.ClickSettings.ClickAbout.AnimateToNewPos);


        Vector3 scale = new Vector3(0.6f, 0.6f, 1);

        this.ClickSettings.Button.IsDisabled = true;
        this.ClickSettings.Button.Show();
        // On closing, items return in reverse order with offsets from 0.8 down to 0.4; the
        // settings button comes last and is re-enabled by its callback.
        this.ClickSettings.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.8f, this.ClickSettings.Button.Enable);

        this.ClickSettings.ClickSound.Button.IsDisabled = true;
        this.ClickSettings.ClickSound.Button.Show();
        this.ClickSettings.ClickSound.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.7f, this.ClickSettings.ClickSound.Button.Enable);
        this.ClickSettings.ClickMusic.Button.IsDisabled = true;
        this.ClickSettings.ClickMusic.Button.Show();
        this.ClickSettings.ClickMusic.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.6f, this.ClickSettings.ClickMusic.Button.Enable);
        this.ClickSettings.ClickCbMode.Button.IsDisabled = true;
        this.ClickSettings.ClickCbMode.Show();
        this.ClickSettings.ClickCbMode.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.5f, this.ClickSettings.ClickCbMode.Button.Enable);
        this.ClickSettings.ClickOrientation.Button.IsDisabled = true;
        this.ClickSettings.ClickOrientation.Button.Show();
        this.ClickSettings.ClickOrientation.ScaleAnimator.Play(0.6f, scale, new Easing(Easings.Bounce), 0.4f, this.ClickSettings.ClickOrientation.Button.Enable);


        this.BackgroundColorAnimator.Play(0.6f, ResourceManager.BackgroundBlue);
        Delayer.DelayedCall(0.9f, EnableButtonListening);
        State = MenuState.SettingsMenu;
    }

    public void _MoveAboutOut()
    {
        // Places the box far from the origin, where TrasitionAbout will bring it back from.
        this.AboutBox.transform.position = new Vector3(10000, 10000, this.AboutBox.transform.position.z);
    }
}

/// <summary>
/// The settings button: a click reapplies the mute colours to the sound and music buttons, then
/// opens or closes the settings panel through the MenuManager, unless the button is on the pause
/// menu.
/// </summary>
public class ClickSettings2 : MenuClickBehaviour {
	public ClickSound ClickSound;
	public ClickMusic ClickMusic;
	public ClickOrientation ClickOrientation;
	public ClickAbout ClickAbout;
	public ClickCbMode ClickCbMode;
	/// <summary>
	/// MenuManager swaps these two pairs into the button: the expanded pair while the panel is open
	/// and the plain pair after it closes.
	/// </summary>
	public AudioClip DownSound;
	public AudioClip UpSound;
	public AudioClip ExpandedDownSound;
	public AudioClip ExpandedUpSound;
	
	public Anchored _anchored;
	public Anchored Anchored {
		get { return _anchored ?? ( _anchored = GetComponent<Anchored>()); }
	}
	
	public Delayer _delayer;
	public Delayer Delayer {
		get { return _delayer ?? ( _delayer = GetComponent<Delayer>()); }
	}
	
	public Torvavan.Animators.PositionAnimator _positionAnimator;
	public Torvavan.Animators.PositionAnimator PositionAnimator {
		get { return _positionAnimator ?? ( _positionAnimator = GetComponent<Torvavan.Animators.PositionAnimator>()); }
	}
	
	public Torvavan.Animators.RotationAnimator2D _iconRotationAnimator;
	public Torvavan.Animators.RotationAnimator2D IconRotationAnimator {
		get { return _iconRotationAnimator ?? ( _iconRotationAnimator = GetComponentInChildren<Torvavan.Animators.RotationAnimator2D>()); }
	}
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? ( _scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	/// <summary>
	/// When true, a click only reapplies the mute colours and starts no menu transition.
	/// </summary>
	public bool IsOnPauseMenu;
	
	public override void OnLeftClick() {
		// A muted sound or music button gets the BtnIV colours and is repainted at once, so it
		// shows its muted state as the panel opens.
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			ClickSound.useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			ClickSound.useOver = Torvavan.Seldelio.Get.BtnIVOver;
			ClickSound.useDown = Torvavan.Seldelio.Get.BtnIVDown;
			ClickSound.StateNormal();
		}
		if (Assets.Torvavan.Seldelio.Globals.IsMusicMute) {
			ClickMusic.useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			ClickMusic.useOver = Torvavan.Seldelio.Get.BtnIVOver;
			ClickMusic.useDown = Torvavan.Seldelio.Get.BtnIVDown;
			ClickMusic.StateNormal();
		}
		
		if (IsOnPauseMenu) {
			
		} else {
			MenuManager MM = Torvavan.Seldelio.Get.MM();
			// Main menu opens the settings panel; any other state closes it.
			if (MM.State == MenuState.MainMenu) {
				MM.TransitionOpenSettings();
			} else {
				MM.TransitionCloseSettings();
			}
		}
	}
	
	public override void OnMiddleClick() {}
	
	public override void OnRightClick() {}
	
	public override void StateDown () {
		// All three pointer states set the material's _Color property from the BtnPlay colour set.
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayDown);
	}
	
	public override void StateHover () {
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayOver);
	}
	
	public override void StateNormal () {
		GetComponent<Renderer>().material.SetColor("_Color", Torvavan.Seldelio.Get.BtnPlayNorm);
	}
	
	public void AnimateToNewPos () {
		// Enabling the button is chained to the end of the move, which clears the disable set by
		// MenuManager's transitions; the 0.4 s bell-curve pulse plays alongside.
		PositionAnimator.Play(0.6f, Anchored.GetReposition(), new Torvavan.Animators.Easing(Torvavan.Animators.Easings.OutQuintic), new Torvavan.Animators.DoneCallback( Button.Enable ));
		ScaleAnimator.Effect(0.4f, new Vector3(0.8f, 0.8f, 1f), new Torvavan.Animators.Easing(Torvavan.Animators.Effects.BellCurve));
	}
}

/// <summary>
/// A toggle for Globals.IsSoundMute: it keeps three colours that show the current mute state, flips
/// the flag on click and saves settings straight away.
/// </summary>
public class ClickSound : MenuClickBehaviour {
	
	public Torvavan.Animators.ScaleAnimator _scaleAnimator;
	public Torvavan.Animators.ScaleAnimator ScaleAnimator {
		get { return _scaleAnimator ?? ( _scaleAnimator = GetComponent<Torvavan.Animators.ScaleAnimator>()); }
	}
	
	
	/// <summary>
	/// The unmuted BtnII colours are the defaults; Start and OnLeftClick switch them to BtnIV while
	/// sound is muted.
	/// </summary>
	public Color useNorm = Torvavan.Seldelio.Get.BtnIINorm;
	public Color useOver = Torvavan.Seldelio.Get.BtnIIOver;
	public Color useDown = Torvavan.Seldelio.Get.BtnIIDown;
	
	protected void Start() {
		base.Start();
		
		// If sound was already muted at startup, the muted colours are applied and painted at
		// once.
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			useOver = Torvavan.Seldelio.Get.BtnIVOver;
			useDown = Torvavan.Seldelio.Get.BtnIVDown;
			StateNormal();
		}
	}
	
	public override void OnLeftClick() {
		MenuManager MM = Torvavan.Seldelio.Get.MM();
		// The colour-blind preview is hidden only when a MenuManager is returned, so the toggle
		// also works when Get.MM() yields null.
		if (MM != null)  MM.CbPreview.Hide();
		
		// Flips the flag and the colour set together, so the colours always match the new mute
		// state.
		if (Assets.Torvavan.Seldelio.Globals.IsSoundMute) {
			Assets.Torvavan.Seldelio.Globals.IsSoundMute = false;
			useNorm = Torvavan.Seldelio.Get.BtnIINorm;
			useOver = Torvavan.Seldelio.Get.BtnIIOver;
			useDown = Torvavan.Seldelio.Get.BtnIIDown;
		} else {
			Assets.Torvavan.Seldelio.Globals.IsSoundMute = true;
			useNorm = Torvavan.Seldelio.Get.BtnIVNorm;
			useOver = Torvavan.Seldelio.Get.BtnIVOver;
			useDown = Torvavan.Seldelio.Get.BtnIVDown;
		}
		// Repaints with the new hover colour at once, then saves so the change persists.
		StateHover();
		SettingsManager.SaveSettings();
	}
	
	public override void OnMiddleClick() {}
	
	public override void OnRightClick() {}
	
	public override void StateDown () {
		GetComponent<Renderer>().material.SetColor("_Color", useDown);
	}
	
	public override void StateHover () {
		GetComponent<Renderer>().material.SetColor("_Color", useOver);
	}
	
	public override void StateNormal () {
		GetComponent<Renderer>().material.SetColor("_Color", useNorm);
	}
}
