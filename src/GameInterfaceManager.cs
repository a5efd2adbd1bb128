/*
 * Runs the in-game interface through its screens by moving the State value through pre-scramble,
 * playing, pause and win, where each Transition method animates buttons, board zoom, panorama,
 * cloud fader, music and text in one step. Callers drive the flow, and follow-up steps are chained
 * with Delayer calls and animator callbacks. Keyboard input is turned off through
 * Get.GM().ListeningForKeys at the start of each transition and turned back on only by
 * EnableKeyAndPlayButtonListening, once the scramble/play button has grown.
 * TransitionAllInterfaceOut shrinks everything and, 0.6 s later, loads a scene picked by
 * AfterInterfaceOut.
 */
using UnityEngine;

using Torvavan.Seldelio;
using Assets.Torvavan.Seldelio;

using Torvavan.Animators;
using Torvavan.Seldelio.Models;

public class GameInterfaceManager : MonoBehaviour
{
	
	////////////////////////////////////////////////////////////////////////////////
	// State

	public enum GameState
	{
		Intro,
		PreScramble,
		Playing,
		PauseMenu,
		WinMenu
	}

	/// <summary>
	/// Written by the transitions below, but only TransitionPauseMenu reads it, to refuse to pause
	/// unless the game is Playing. TransitionIntro and TransitionScrambling leave it unchanged.
	/// </summary>
	public GameState State;

		////////////////////////////////////////////////////////////////////////////////
		// Component Getters

		private Torvavan.Delayer _delayer; public Torvavan.Delayer Delayer {get{return this._delayer??(this._delayer=GetComponent<Torvavan.Delayer>());}}
		/// <summary>
		/// Both getters call GetComponent once and cache the result, so the components must sit on
		/// this same GameObject.
		/// </summary>
		private BackgroundColorAnimator _backgroundColorAnimator; public BackgroundColorAnimator BackgroundColorAnimator {get{return this._backgroundColorAnimator??(this._backgroundColorAnimator=GetComponent<BackgroundColorAnimator>());}}

		////////////////////////////////////////////////////////////////////////////////
		// Dependancies (make public and declare in the inspector)

		public ClickScramble ClickScramble;
		public ClickBackToMenu ClickBack;
		public ClickRestart ClickRestart;
		public ClickMusic ClickMusic;
		public ClickSound ClickSound;
		public ClickBug ClickBug;
		public ClickFastForward ClickFastForward;
		public Fader Fader;
		public CloudFader CloudFader;
		public ScaleAnimator SolutionScaleAnimator;
		public Panorama Panorama;
		public BoardController BoardController;
		public HardModeUnlockModal HardModeUnlockModal;
		public SuperController SuperController;
		public LevelLabel LevelLabel;

		public AudioSource WinSfx;
		public VolumeAnimator WinSfxVolumeAnimator;

		////////////////////////////////////////////////////////////////////////////////
		// Constants

		public float PrePauseZoom = 1f;
		/// <summary>
		/// This default is overwritten in Start with PlatformManager.ButtonFullSizeScale, so an
		/// inspector value only lasts until Start runs.
		/// </summary>
		public Vector3 ButtonFullSize = new Vector3(0.4f, 0.4f, 1f);

	////////////////////////////////////////////////////////////////////////////////
	// Delegations

	void Start()
	{
		this.ButtonFullSize = PlatformManager.ButtonFullSizeScale;
	}

	////////////////////////////////////////////////////////////////////////////////
	// Transitions

		public void TransitionIntro()
		{
			////////////////////////////////////////////////////////////////////////////////
			// Camera
			Camera.main.backgroundColor = ResourceManager.EpisodeDownColors[Globals.CurrentEpisodeIndex];
			
			// The board controller is given the x scale of the current board's anchor container.
			this.BoardController.Init(
				Get.GM().CurrentBoard.GetComponent<AnchorSized>().Container.transform.localScale.x
				);
			this.SuperController.Init();

			// The fast-forward button appears only once hard mode is unlocked.
			// TransitionPreScrambleMenu and TransitionPlaying hide it again.
			if(Globals.IsHardModeUnlocked)
			{
				this.ClickFastForward.Show();
			}
		}

		public void TransitionPreScrambleMenu()
		{
			this.ClickFastForward.Hide();

			this.BoardController.PauseZoom(0.6f);
			this.CloudFader.Show(0.6f);

			this.ClickScramble.Button.Show();
			// The button is shown but not enabled here. It accepts clicks, and keys start being
			// read, only when EnableKeyAndPlayButtonListening runs as this animation's callback.
			this.ClickScramble.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.4f, EnableKeyAndPlayButtonListening);
			// With tutorials on, the scramble button also bounces to draw attention.
			if(Globals.ShowTutorials)
			{
				this.ClickScramble.Bouncer.Play(5f, 5f);
			}
				
			this.ClickBack.Button.Show();
			// The back button gets the same bounce with a larger extra float (0.6 against 0.4) and
			// enables itself through its own callback, not the key-listening one.
			this.ClickBack.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.6f, this.ClickBack.Button.Enable);

			this.SuperController.PreScramble();
			
			Get.TM().DisplayPreGame();

			this.State = GameState.PreScramble;
		}

		/// <summary>
		/// The single place in this class that turns key listening back on. Pre-scramble, playing,
		/// closing the pause menu and the win menu all reach it through the scramble button's grow
		/// animation.
		/// </summary>
		public void EnableKeyAndPlayButtonListening()
		{
			this.ClickScramble.Button.Enable();
			Get.GM().ListeningForKeys = true;
		}

		public void TransitionScrambling()
		{
			// Keys go off first so nothing typed during the scramble reaches the game.
			Get.GM().ListeningForKeys = false;

			this.CloudFader.Hide(0.6f);

			this.ClickScramble.Button.Disable();
			// The scramble button shrinks to zero, then _HideScrambleButton turns it into the
			// pause button at its in-play anchor.
			this.ClickScramble.ScaleAnimator.Play(0.3f, Vector3.zero, new Easing(Easings.RunningStart2), _HideScrambleButton);
			this.ClickBack.Button.Disable();
			this.ClickBack.ScaleAnimator.Play(0.4f, new Vector3(0.001f, 0.001f, 1f), new Easing(Easings.RunningStart2), this.ClickBack.Button.Hide);
			
			this.BoardController.PanoramaZoom(1f);
			
			if(Globals.ShowBugButton)
			{
				this.ClickBug.ScaleAnimator.Play(0.6f, new Vector3(0.001f, 0.001f, 1f), new Easing(Easings.RunningStart2), this.ClickBug.Button.Hide);
			}

			this.SuperController.Play();

			Get.TM().HidePreGame();
			
			// The level is started only after the pre-game text is hidden and the super controller
			// is switched to Play.
			Get.GM().StartLevel();
			
			if(Globals.IsHardModeUnlocked)
			{
				this.ClickFastForward.Show();
			}
		}

		public void _HideScrambleButton()
		{
			// Anchor setting 1 is the in-play pause-button place. TransitionClosePauseMenu uses
			// the same index, while the pause menu uses 2 and the win menu 3.
			this.ClickScramble.Anchored.SetActiveAnchorSettings(1);
			this.ClickScramble.AnimateToNewPos(true, true);
			this.ClickScramble.TransitionPauseButton(true);
		}

		public void TransitionPlaying()
		{
			this.ClickFastForward.Hide();

			this.Fader.Unblock();

			this.BoardController.NormalZoom(0.4f);
			
			this.Panorama.Hide(0.6f);

			// The scramble button, now the pause button, grows to its own ButtonPauseSize rather
			// than ButtonFullSize.
			this.ClickScramble.ScaleAnimator.Play(0.6f, this.ClickScramble.ButtonPauseSize, new Easing(Easings.Bounce), 0.6f, EnableKeyAndPlayButtonListening);
			
			// Example: a board of 20 pieces with 5 in wrong places gives 15 right pieces, a ratio
			// of 0.75 and a Zen value of 75.
			int rightPieceCount = Get.GM().CurrentPiecePlane.LoadedBoard.Pieces - Get.GM().CurrentPiecePlane.WrongPlaces;
			float rightRatio = (float) rightPieceCount / Get.GM().CurrentPiecePlane.LoadedBoard.Pieces;

			Get.GM().BackgroundChange(rightRatio);
		
			this.SuperController.ZenController.Value = (int) (100f * rightRatio);

			// The in-game text returns one second later, not at once.
			Delayer.DelayedCall(1f, Get.TM().DisplayInGame);

			this.State = GameState.Playing;
		}

		public void TransitionPauseMenu(bool instant = false)
		{
			// Calls made outside Playing do nothing, so repeated pause requests are harmless.
			if(this.State == GameState.Playing)
			{
				Get.GM().ListeningForKeys = false;
				
				this.State = GameState.PauseMenu;

				this.ClickScramble.Anchored.SetActiveAnchorSettings(2);
				this.ClickScramble.AnimateToNewPos(instant, false);
				this.ClickScramble.TransitionPlayButton(instant);

				this.SuperController.Pause();

				Get.GM().MusicManager.Pause();

				float speed = 0.6f;
				// With instant set, zoom, panorama and cloud changes use speed 0, and the music,
				// sound, restart, back and bug buttons are not shown at all.
				if(instant)
				{
					speed = 0f;
				}
				else
				{
					// Each menu button is shown disabled and enabled by its own animation
					// callback, so it cannot be clicked while it is still growing.
					this.ClickMusic.Button.IsDisabled = true;
					this.ClickMusic.Button.Show();
					this.ClickMusic.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.4f, this.ClickMusic.Button.Enable);
					
					this.ClickSound.Button.IsDisabled = true;
					this.ClickSound.Button.Show();
					this.ClickSound.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.5f, this.ClickSound.Button.Enable);
					
					this.ClickRestart.Button.IsDisabled = true;
					this.ClickRestart.Button.Show();
					this.ClickRestart.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.4f, this.ClickRestart.Button.Enable);
					
					// The back button is moved straight to its anchor-1 position before it grows,
					// because a scale animation does not move it.
					this.ClickBack.Anchored.SetActiveAnchorSettings(1);
					this.ClickBack.transform.position = this.ClickBack.Anchored.GetReposition();
					this.ClickBack.Button.IsDisabled = true;
					this.ClickBack.Button.Show();
					this.ClickBack.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.5f, this.ClickBack.Button.Enable);

					if(Globals.ShowBugButton)
					{
						this.ClickBug.Button.Show();
						this.ClickBug.ScaleAnimator.Play(0.6f, new Vector3(0.4f, 0.4f, 1f), new Easing(Easings.Bounce), 0.6f, this.ClickBug.Button.Enable);
					}
				}

				this.BoardController.PauseZoom(speed);
				
				this.Panorama.Show(speed, 0f);
				
				Get.GM().CloudFader.Show(speed);
				
				// The piece plane switches to its preview look while paused, and ToColor reverses
				// this when the menu closes.
				Get.GM().CurrentPiecePlane.ToPreview(0.4f, 0f);

				this.Fader.Block();

				Get.TM().HideInGame();
				
				Get.GM().Pause();
			}
		}

		/// <summary>
		/// Undoes TransitionPauseMenu without checking State, and sets State to Playing only at the
		/// end. Keys stay off until the pause button finishes growing and its callback runs.
		/// </summary>
		public void TransitionClosePauseMenu()
		{
			Get.GM().ListeningForKeys = false;

			this.ClickScramble.Anchored.SetActiveAnchorSettings(1);
			this.ClickScramble.AnimateToNewPos(false, false);
			this.ClickScramble.TransitionPauseButton(false);

			this.SuperController.Unpause();

			
				// The buttons shrink to a tiny non-zero scale and hide themselves through their
				// callbacks.
				Vector3 min = new Vector3(0.001f, 0.001f, 1f);
				
				this.ClickMusic.Button.IsDisabled = true;
				this.ClickMusic.ScaleAnimator.Play(0.3f, min, new Easing(Easings.RunningStart2), this.ClickMusic.Button.Hide);
				
				this.ClickSound.Button.IsDisabled = true;
				this.ClickSound.ScaleAnimator.Play(0.3f, min, new Easing(Easings.RunningStart2), this.ClickSound.Button.Hide);
				
				this.ClickRestart.Button.IsDisabled = true;
				this.ClickRestart.ScaleAnimator.Play(0.3f, min, new Easing(Easings.RunningStart2), this.ClickRestart.Button.Hide);
				
				this.ClickBack.Button.IsDisabled = true;
				this.ClickBack.ScaleAnimator.Play(0.3f, min, new Easing(Easings.RunningStart2), this.ClickBack.Button.Hide);

				this.BoardController.NormalZoom(0.6f);
			
				this.Panorama.Hide(0.6f);

				if(Globals.ShowBugButton)
				{
					this.ClickBug.ScaleAnimator.Play(0.6f, new Vector3(0.001f, 0.001f, 1f), new Easing(Easings.RunningStart2), this.ClickBug.Button.Hide);
				}

				Get.GM().MusicManager.Play();

				Get.GM().CloudFader.Hide(0.3f);
				
				Get.GM().CurrentPiecePlane.ToColor(0.2f, 0f);

				this.Fader.Unblock();

				Get.GM().Unpause();
				
				Delayer.DelayedCall(1f, Get.TM().DisplayInGame);

			this.State = GameState.Playing;
		}

	////////////////////////////////////////////////////////////////////////////////
	// Global Out Transitions
	
	public enum AfterInterfaceOut
	{
		Nothing,
		NextLevel,
		BackToLevelMenu,
		BackToMainMenu,
		Restart
	}
	
	////////////////////////////////////////////////////////////////////////////////
	// Win Transition

	public void TransitionWinMenu()
	{
		// Starts the win sequence. The rest runs in _WhiteFlash, _DelayedWinMenu and
		// _DelayedWinMenu2.
		Get.GM().ListeningForKeys = false;

		this.State = GameState.WinMenu;

		Get.TM().HideInGame();

		// SFX
		Get.GM().MusicManager.FadeOut(2f, 0f);
		Get.GM().MusicManager.PitchOut(2f, 0f);
		this.Panorama.Show(1f, 0f);
		this.CloudFader.Show(2.6f);
		
		this.BackgroundColorAnimator.Play(0.4f, Get.BackgroundWin, new Easing(Easings.OutQuintic));
	
		// When sound is not muted, the win effect starts silent and its volume animator brings it
		// up to 1 over 3 s.
		if(!Globals.IsSoundMute)
		{
			this.WinSfx.volume = 0f;
			this.WinSfx.Play();
			this.WinSfxVolumeAnimator.Play(3f, 1f, new Easing(Easings.OutQuintic));
		}
		
		this.BoardController.WinAnimation();
		this.SuperController.BackgroundBurst.Display(1f, 3.2f);
		this.SuperController.ZenController.AnimShowStarFrame(1f, 1f);
		// Hard mode shows all three star frames, with Quick and Smart starting later than Zen.
		// Normal mode shows only the Zen frame.
		if (Globals.IsHardMode)
		{
			this.SuperController.QuickController.AnimShowStarFrame(1f, 1.4f);
			this.SuperController.SmartController.AnimShowStarFrame(1f, 1.8f);
		}
		
		// Hard mode counts only the Quick and Smart stars, giving 0 to 2. Normal mode always
		// passes 1. Example: in hard mode, a Quick star without a Smart star gives 1.
		int starCount = 0;
		if (Globals.IsHardMode)
		{
			if (this.SuperController.QuickController.GotStar)
			{
				starCount++;
			}
			if (this.SuperController.SmartController.GotStar)
			{
				starCount++;
			}
		}
		else
		{
			starCount = 1;
		}

		Get.GM().WinMusicManager.Init(starCount);
		
		this.ClickScramble.Button.IsDisabled = true;
		// Keys and the button stay off until the win buttons have grown in _DelayedWinMenu2.
		this.ClickScramble.ScaleAnimator.Play(0.3f, new Vector3(0.0001f, 0.0001f, 1f), new Easing(Easings.RunningStart2));
	}

	/// <summary>
	/// Sets the gray overlay to a colour halfway between the episode colour and white with alpha 0,
	/// raises it to full alpha in 0.1 s, then returns it to translucent black. _QuickFlash2 does
	/// the same but ends by hiding the cloud fader.
	/// </summary>
	public void _QuickFlash()
	{
		Color flashColor = Color.Lerp(ResourceManager.EpisodeColors[Globals.CurrentEpisodeIndex], Color.white, 0.5f);
		flashColor.a = 0f;

		this.CloudFader.GrayColorAnimator.Renderer.material.color = flashColor;
		this.CloudFader.GrayColorAnimator.Renderer.enabled = true;
		this.CloudFader.GrayColorAnimator.Play(0.1f, Color.Lerp(ResourceManager.EpisodeColors[Globals.CurrentEpisodeIndex], Color.white, 0.5f), new Easing(Easings.OutQuintic), _QuickFaderToNormal);
	}

	public void _QuickFlash2()
	{
		Color flashColor = Color.Lerp(ResourceManager.EpisodeColors[Globals.CurrentEpisodeIndex], Color.white, 0.5f);
		flashColor.a = 0f;
		
		this.CloudFader.GrayColorAnimator.Renderer.material.color = flashColor;
		this.CloudFader.GrayColorAnimator.Renderer.enabled = true;
		this.CloudFader.GrayColorAnimator.Play(0.1f, Color.Lerp(ResourceManager.EpisodeColors[Globals.CurrentEpisodeIndex], Color.white, 0.5f), new Easing(Easings.OutQuintic), _QuickFaderToNormal2);
	}

	public void _QuickFaderToNormal()
	{
		this.CloudFader.GrayColorAnimator.Play(0.6f, new Color(0f/256f, 0f/256f, 0f/256f, 0.6f), new Easing(Easings.Linear));
	}

	public void _QuickFaderToNormal2()
	{
		this.CloudFader.Hide(0.6f);
	}

	/// <summary>
	/// Fades in the win music and flashes the overlay to white. _FaderToNormal then _FaderToDark
	/// bring it to translucent white and finally to 60% black.
	/// </summary>
	public void _WhiteFlash()
	{
		Get.GM().WinMusicManager.FadeIn(1f, 0.4f);
	
		this.CloudFader.GrayColorAnimator.Play(0.2f, Color.white, new Easing(Easings.InQuadric), 0.2f, _FaderToNormal);

		// Each earned star pushes the next star's last argument up by 0.15. Example: with both
		// stars earned, Zen gets 1.0, Quick 1.15 and Smart 1.3. Zen always gets 1.0.
		float starTimeShift = 0f;
		this.SuperController.ZenController.AnimShowStar(0.2f, 0.4f, 1f + starTimeShift);
		this.SuperController.ZenController.AnimWidgetWin(0.6f, 0.65f);

		if (Globals.IsHardMode)
		{
			if(this.SuperController.QuickController.GotStar)
			{
				starTimeShift += 0.15f;
			}
			this.SuperController.QuickController.AnimShowStar(0.2f, 1.06f, 1f + starTimeShift);
			this.SuperController.QuickController.AnimWidgetWin(0.6f, 1.2f);

			if(this.SuperController.SmartController.GotStar)
			{
				starTimeShift += 0.15f;
			}
			this.SuperController.SmartController.AnimShowStar(0.2f, 1.71f, 1f + starTimeShift);
			this.SuperController.SmartController.AnimWidgetWin(0.6f, 2f);
		}

		// One second after the flash, the hard-mode unlock check and the win buttons follow.
		Delayer.DelayedCall(1f, _DelayedWinMenu);
	}

	public void _FaderToNormal()
	{
		this.CloudFader.GrayColorAnimator.Play(1f, new Color(1f, 1f, 1f, 0.3f), new Easing(Easings.Linear), _FaderToDark);
	}

	public void _FaderToDark()
	{
		this.CloudFader.GrayColorAnimator.Play(1f, new Color(0/256f, 0/256f, 0/256f, 0.6f), new Easing(Easings.Linear));
	}

	////////////////////////////////////////////////////////////////////////////////
	// Global Out
	
	public void TransitionAllInterfaceOut(AfterInterfaceOut thenWhat = AfterInterfaceOut.Nothing)
	{
		// Clears the screen before a scene change. Music is faded and pitched out on both
		// managers, and every button and the board shrink in 0.4 s, before the 0.6 s delayed load
		// below.
		Get.GM().WaitIcon.Play(0.2f, new Color(0f, 0f, 0f, 0.25f), 0.4f);
		
		Vector3 min = new Vector3(0.0001f, 0.0001f, 1f);

		Get.GM().MusicManager.PitchOut(1f, 0f);
		Get.GM().MusicManager.FadeOut(1f, 0f);
		Get.GM().WinMusicManager.PitchOut(1f, 0f);
		Get.GM().WinMusicManager.FadeOut(1f, 0f);

		this.ClickScramble.Button.IsDisabled = true;
		this.ClickScramble.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.ClickScramble.Button.Hide);
		
		this.ClickRestart.Button.IsDisabled = true;
		this.ClickRestart.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.ClickRestart.Button.Hide);

		this.ClickBack.Button.IsDisabled = true;
		this.ClickBack.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.ClickBack.Button.Hide);

		this.ClickMusic.Button.IsDisabled = true;
		this.ClickMusic.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.ClickMusic.Button.Hide);

		this.ClickSound.Button.IsDisabled = true;
		this.ClickSound.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.ClickSound.Button.Hide);

		// The board hides everything only after it has shrunk.
		this.BoardController.ScaleAnimator.Play(0.4f, min, new Easing(Easings.RunningStart2), this.BoardController.HideAll);
		
		this.SuperController.Hide();

		// The background goes back to the episode's down colour used in TransitionIntro.
		this.BackgroundColorAnimator.Play(0.4f, ResourceManager.EpisodeDownColors[Globals.CurrentEpisodeIndex]);
		this.CloudFader.Hide(0.4f);

		Get.TM().HideInGame();
		Get.TM().HidePreGame();
		Get.TM().HidePostGame();

		if(Globals.ShowBugButton)
		{
			this.ClickBug.ScaleAnimator.Play(0.6f, new Vector3(0.001f, 0.001f, 1f), new Easing(Easings.RunningStart2), this.ClickBug.Button.Hide);
		}

		if(thenWhat == AfterInterfaceOut.NextLevel)
		{
			Delayer.DelayedCall(0.6f, _DelayedNextLevel);
		}
		else if(thenWhat == AfterInterfaceOut.BackToLevelMenu)
		{
			Delayer.DelayedCall(0.6f, _DelayedBackToMLevelMenuLevel);
		}
		else if(thenWhat == AfterInterfaceOut.BackToMainMenu)
		{
			Delayer.DelayedCall(0.6f, _DelayedBackToMainMenuLevel);
		}
		else if(thenWhat == AfterInterfaceOut.Restart)
		{
			Delayer.DelayedCall(0.6f, _DelayedRestartLevel);
		}
	}

	public void _DelayedNextLevel()
	{
		 // An episode has 12 levels, indices 0 to 11. Example: finishing index 11 raises it to 12,
		 // which loads the main menu instead of a level, and the index is left at 12.
		 ++Globals.CurrentLevelIndex;
		if(Globals.CurrentLevelIndex < 12)
		{
			// The next level and a fresh score are stored in Globals before main_scene loads.
			Globals.CurrentLevel = Get.Levels[Globals.CurrentEpisodeIndex, Globals.CurrentLevelIndex];
			Globals.CurrentLevelScore = new LevelScore(Globals.CurrentEpisodeIndex, Globals.CurrentLevelIndex);
		
			Application.LoadLevel("main_scene");
		}
		else
		{
			Application.LoadLevel("main_menu");
		}
	}

	public void _DelayedBackToMainMenuLevel()
	{
		Application.LoadLevel("main_menu");
	}

	public void _DelayedBackToMLevelMenuLevel()
	{
		Application.LoadLevel("main_menu");
	}

	public void _DelayedRestartLevel()
	{
		Application.LoadLevel("main_scene");
	}

	public void _HardModeUnlockedModal()
	{
			// The modal prefab is loaded from Resources. If it is missing, no modal appears and
			// the win flow still carries on.
			Object pfModalHardMode = Resources.Load("Prefabs/PModalHardMode");
			if (pfModalHardMode != null) 
			{
				// The new instance replaces any modal set in the inspector, and its anchors are
				// laid out before Show.
				this.HardModeUnlockModal = ((GameObject)Instantiate(pfModalHardMode, new Vector3(0.0f, 0.0f, -10000), transform.rotation)).GetComponent<HardModeUnlockModal>();
				
				this.HardModeUnlockModal.AnchorContainer.ResizeChildren();
				this.HardModeUnlockModal.AnchorContainer.Reposition();
				
				this.HardModeUnlockModal.Show();
		}
	}

	public void _DelayedWinMenu()
	{
		// The unlock is checked only while hard mode is still locked. On unlock, the modal follows
		// after 1 s and the win buttons 1 s after that. Otherwise the buttons appear at once.
		if (!Globals.IsHardModeUnlocked && SettingsManager.HardModeUnlockCheck())
		{
			Get.GM().OnHardModeUnlock();
			Delayer.DelayedCall(1f, _DelayedHardModeModal);
		}
		else
		{
			_DelayedWinMenu2();
		}
	}

		public void _DelayedHardModeModal()
		{
			this._HardModeUnlockedModal();
			Delayer.DelayedCall(1f, _DelayedWinMenu2);
		}


		public void _DelayedWinMenu2()
		{
			// The scramble button jumps to anchor 3 as a play button and grows back from near-zero
			// scale, which also re-enables keys.
			this.ClickScramble.Anchored.SetActiveAnchorSettings(3);
			this.ClickScramble.AnimateToNewPos(true, false);
			this.ClickScramble.TransitionPlayButton(true);
			this.ClickScramble.transform.localScale = new Vector3(0.0001f, 0.0001f, 1f);
			this.ClickScramble.Button.IsDisabled = true;
			this.ClickScramble.Button.Show();
			this.ClickScramble.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), EnableKeyAndPlayButtonListening);
			
			this.ClickRestart.Button.IsDisabled = true;
			this.ClickRestart.Button.Show();
			this.ClickRestart.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.1f, this.ClickRestart.Button.Enable);
			
			// In this layout the back button uses anchor setting 2, while the pause menu uses 1.
			this.ClickBack.Anchored.SetActiveAnchorSettings(2);
			this.ClickBack.transform.position = this.ClickBack.Anchored.GetReposition();
			this.ClickBack.Button.IsDisabled = true;
			this.ClickBack.Button.Show();
			this.ClickBack.ScaleAnimator.Play(0.6f, this.ButtonFullSize, new Easing(Easings.Bounce), 0.2f, this.ClickBack.Button.Enable);
		}
	////////////////////////////////////////////////////////////////////////////////
	// Screen Shot Mode

	public void TransitionScreenShot()
	{
		// Interface Preferences
		Camera.main.backgroundColor = Color.white;
		this.Fader.Hide();
		this.ClickScramble.Button.Hide();
		this.ClickBack.Button.Hide();
	}
}
