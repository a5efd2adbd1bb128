/*
 * Runs one puzzle level in the scene. Start loads settings and picks the level, either from the
 * debug fields on the development platform or from Globals, then LoadLevel sizes, centres and
 * scales the board and piece plane before the intro transition. StartLevel scrambles the pieces by
 * feeding turns through QueueClick, and AnimationDone drains that queue one turn at a time. When
 * the queue empties on an inactive plane, PostScramble starts play. During play each finished turn
 * runs WinCheck, and a win records stars, best moves and seconds. Update reports whole seconds
 * played and maps Escape to the current interface state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torvavan.Hex;
using Torvavan.Animators;
using Assets.Torvavan.Seldelio;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GUIText DbgMousepos;
	public GUIText LevelInfo;
	public GUIText TimerText;
	
	public GameObject PrefabElement;
	public GameObject PrefabBoardSquare;
	public GameObject WinFXPlayer;
	public MusicManager MusicManager;
	public MusicManager WinMusicManager;
	public GameInterfaceManager InterfaceManager;

	public bool PauseAnim		= false;
	public bool IsPaused 		= false;
	public float PauseStarted	= 0f;
	public bool ShowTimer		= false;
	public bool  HideUI		= true;

    private UnityEngine.Color oldBgColor;

	PlayerPrefs Prefs;
	public SpriteColorAnimator WaitIcon;
	public bool ListeningForKeys = false;

	#region more
	/// <summary>
	/// Each scene object below is looked up by name on its first read and cached in its field, so
	/// later reads skip the search.
	/// </summary>
	GameObject _background;
	public GameObject Background {
		get {
			return _background ?? ( _background = GameObject.Find("background") );
		}
	}

	GameObject _fader;
	public GameObject Fader {
		get {
			if (_fader == null) _fader = GameObject.Find("fader");
			return _fader;
		}
	}

	CloudFader _cloudFader;
	public CloudFader CloudFader {
		get {
			return _cloudFader ?? ( _cloudFader = GameObject.Find("cloud_fader").GetComponent<CloudFader>() );
		}
	}

	GameObject _prefader;
	public GameObject PreFader {
		get {
			if (_prefader == null) _prefader = GameObject.Find("pre_fader");
			return _prefader;
		}
	}

	GameObject _pauseButton;
	public GameObject PauseButton {
		get {
			if (_pauseButton == null) _pauseButton = GameObject.Find("btn_pause_container");
			return _pauseButton;
		}
	}

	GameObject _preScrambleMenu;
	public GameObject PreScrambleMenu {
		get {
			if (_preScrambleMenu == null) _preScrambleMenu = GameObject.Find("prescramble_menu");
			return _preScrambleMenu;
		}
	}

	Board _currentBoard;
	public Board CurrentBoard {
		get {
			// The setters on this and the following properties let another script replace the
			// cached instance directly.
			if (_currentBoard == null) _currentBoard = GameObject.Find("hex_board").Board();
			return _currentBoard;
		}
		set {
			_currentBoard = value;
		}
	}

	SquarePlane _currentPiecePlane;
	public SquarePlane CurrentPiecePlane {
		get {
			if (_currentPiecePlane == null) _currentPiecePlane = GameObject.Find("hex_squares").SquarePlane();
			return _currentPiecePlane;
		}
		set {
			_currentPiecePlane = value;
		}
	}

	GameObject _solutionImage;
	public GameObject SolutionImage {
		get {
			if (_solutionImage == null) _solutionImage = GameObject.Find("solution_image");
			return _solutionImage;
		}
		set {
			_solutionImage = value;
		}
	}

	AxisShadow _shadow;
	public AxisShadow Shadow {
		get {
			if (_shadow == null) _shadow = GameObject.Find("shadow").GetComponent<AxisShadow>();
			return _shadow;
		}
		set {
			_shadow = value;
		}
	}
	#endregion

	#region init

	void Awake(){
		// Set in Awake so the frame cap is in place before any Start method runs.
		Application.targetFrameRate = 60;
	}

	void Start () {
		// Plays the wait icon's colour animation toward transparent black (alpha 0), with 0.2 as
		// its first argument.
		WaitIcon.Play(0.2f, new Color(0, 0, 0, 0));

		// The device may sleep normally until StartLevel switches to NeverSleep for play.
		Screen.sleepTimeout=(int)SleepTimeout.SystemSetting;

		// Runs before the level choice below, which reads Globals.
		LoadSettings();

		// Indices are zero-based, while the level name adds one to each and pads to two digits, so
		// episode 0 and level 4 give "0105".
		if (IsDebug && PlatformManager.Platform == PlatformManager.PlatformType.Development) {
			Globals.CurrentEpisodeIndex = DebugEpisode;
			Globals.CurrentLevelIndex = DebugLevel;
			Globals.CurrentLevel = String.Format("{0:00}{1:00}", DebugEpisode + 1, DebugLevel + 1);
			Globals.CurrentLevelScore = new LevelScore(DebugEpisode, DebugLevel);
			Globals.IsHardMode   = DebugHardMode;
		}

		// An empty level name means no level was chosen, so control returns to the main menu
		// scene. Tutorials take one-based numbers.
		if (Globals.CurrentLevel != String.Empty)
		{
			Get.TM().LoadTutorials(Globals.CurrentEpisodeIndex + 1, Globals.CurrentLevelIndex + 1);

			LoadLevel(ResourceManager.LoadLevelFile(Globals.CurrentLevel));

		} else {
			Application.LoadLevel("main_menu");
		}

	}

	public void StartLevel() {
		// The screen stays awake during play, and Pause restores the system setting.
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		ScrambleBoard();
	}

	#endregion
	#region updates and maintainence

	public bool IsTutorialMode = false;
	public bool IsDebug     = false;
	public int DebugEpisode = 0;
	public int DebugLevel   = 0;
	public bool DebugHardMode = false;
    private int _secondsPlayed;
    private int _lastSecond;

    void Update () {
        // check whether play time has elapsed
        if (CurrentPiecePlane.IsActive && !IsPaused) {
            // With StartTime 10, IdleTime 5 and Time.time 47.8, this gives 32. TickTime fires only
            // when that whole number grows, so about once per second rather than every frame.
            _secondsPlayed = (int) (Time.time - CurrentPiecePlane.StartTime - CurrentPiecePlane.IdleTime);
            if (_secondsPlayed > _lastSecond) {
                InterfaceManager.SuperController.TickTime(_secondsPlayed);
                _lastSecond = _secondsPlayed;
            }
        }

		// ListeningForKeys is cleared on each handled press, so further presses are ignored until
		// something sets it again. States not listed here ignore the key.
		if (ListeningForKeys && Input.GetKeyUp(KeyCode.Escape)) {
			if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.PreScramble) {
				ListeningForKeys = false;
				Get.GM().InterfaceManager.TransitionAllInterfaceOut(GameInterfaceManager.AfterInterfaceOut.BackToLevelMenu);
			} else if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.Playing) {
				ListeningForKeys = false;
				Get.GM().InterfaceManager.TransitionPauseMenu(false);
			} else if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.PauseMenu) {
				ListeningForKeys = false;
				Get.GM().InterfaceManager.TransitionClosePauseMenu();
			} else if (Get.GM().InterfaceManager.State == GameInterfaceManager.GameState.WinMenu) {
				ListeningForKeys = false;
				Get.GM().InterfaceManager.TransitionAllInterfaceOut(GameInterfaceManager.AfterInterfaceOut.BackToLevelMenu);
			}
		}
    }

	#endregion

	#region rotations

	// takes all pieces of the Rotations list and executes
	// their individual Rotations in series - giving a visual effect
	// of scrambling the board
	public void ScrambleBoard() {
		// Scrambling happens only when a board is loaded and play has not started.
		SquarePlane plane = Get.GM().CurrentPiecePlane;
		if (plane.LoadedBoard != null && !plane.IsActive) {
			XY[] editorSolve = plane.LoadedBoard.ScramblingRules;
			if (editorSolve != null && editorSolve.Length > 0) {
				float delay = 0.1f;
				int piecesUsed = 0;
				foreach (XY xyCurrent in editorSolve) { 
					bool counterClockwise = false;
					XY xy = new XY(xyCurrent.X, xyCurrent.Y);
					// A negative coordinate marks a counter-clockwise turn of the piece at the
					// absolute coordinates, so (-3, 2) turns piece (3, 2) counter-clockwise.
					if (xyCurrent.X < 0 || xyCurrent.Y < 0) {
						xy.X = Math.Abs(xyCurrent.X);
						xy.Y = Math.Abs(xyCurrent.Y);
						counterClockwise = true;
					}
					Piece piece = (Piece)plane.Get(xy);
					// Despite its name, delay is the turn's speed (its length in seconds), as in
					// RandomRotate: each turn is 0.1 slower than the last, 1 from the 10th on.
					if (delay > 1) delay = 1;
					// The first turn starts at once, and later ones wait in clickBuffer until
					// AnimationDone picks them up.
					QueueClick(piece, counterClockwise, delay);
					delay += 0.1f;
					piecesUsed++;
				}
				// With 4 rules and ScrambleMoves 10, RandomRotate is asked for the remaining 6
				// turns.
				if (piecesUsed < plane.LoadedBoard.ScrambleMoves) {
					//Random Rotations for the rest
					plane.RandomRotate(plane.LoadedBoard.ScrambleMoves - piecesUsed);
				}
			} else {
				// Without editor rules, every scramble move is left to RandomRotate.
				plane.RandomRotate(plane.LoadedBoard.ScrambleMoves);
			}
		}
	}
	
	public void DragAnimationDone() {
		// A finished drag ends the rotation, resyncs positions and then checks for a win.
		IsRotating = false;
		CurrentPiecePlane.SyncPositions();
		WinCheck();
	}

	public void AnimationDone() {
		// Runs when a rotation animation ends. It either starts the next buffered turn or closes
		// the sequence.
		if (clickBuffer.Count > 0) {
			ClickBufferItem item = clickBuffer.Dequeue();
			// Count is read after the dequeue, so a 0.6 turn with 2 still waiting runs at 0.6 / 3
			// = 0.2. The floor is 0.05, and fast-forward sets the speed to 0.
			float speed = Mathf.Max(item.Speed / (clickBuffer.Count + 1), 0.05f);
			if (ScrambleFastForward) speed = 0f;

			// When the piece's Loops count is a multiple of 6, 0 included, plane positions are
			// resynced before it turns.
			if (item.Piece.Loops % 6 == 0) CurrentPiecePlane.SyncPositions();
			item.Piece.RotateRoundMe(item.CounterClockwise, speed);
		} else {
			// Queue empty: an inactive plane means the scramble just ended, so PostScramble runs
			// after 0.04. Otherwise a player turn ended and the win is checked.
			ScrambleFastForward = false;
			IsRotating = false;
			CurrentPiecePlane.SyncPositions();
			if (!CurrentPiecePlane.IsActive) {
				InterfaceManager.Delayer.DelayedCall(0.04f, PostScramble);
			} else {
				WinCheck();
			}
		}
	}

	#endregion

	#region board

	public void PostScramble() {
		// The plane is marked as done scrambling before the play interface is shown.
		CurrentPiecePlane.DoneScrambling();
		InterfaceManager.TransitionPlaying();
	}

	public void WinCheck() {
		// IsWin counts the wrong places afresh, so it runs before they are read.
		bool isWin = CurrentPiecePlane.IsWin();
		// With 12 pieces and 3 wrong places, the ratio is 0.75 and 75 percent is reported.
		int correctPieces = CurrentPiecePlane.LoadedBoard.Pieces - CurrentPiecePlane.WrongPlaces;
		float ratio = (float)correctPieces / CurrentPiecePlane.LoadedBoard.Pieces;
		if (isWin) {
            InterfaceManager.SuperController.TickPercent(100);
			OnGameWin();
		} else {
			BackgroundChange(ratio);
            InterfaceManager.SuperController.TickPercent((int) (100 * ratio));
		}
	}

	public void BackgroundChange(float ratio) {
		Color destination;
		// Below half correct, the target stays Background50. From half up it blends linearly, so a
		// ratio of 0.75 gives specificRatio 0.5, halfway to Background100, animated over 1.
		if (ratio < 0.5f) {
			destination = Get.Background50;
		} else {
			float specificRatio = (ratio - 0.5f) / 0.5f;
			destination = Color.Lerp(Get.Background50, Get.Background100, specificRatio);
		}
		InterfaceManager.BackgroundColorAnimator.Play(1f, destination);
	}

	public void OnGameWin() {
		// In testing mode nothing is recorded, but the win menu still opens.
		if (!Globals.IsTesting) {
			// Record play session
			if (((int)Globals.CurrentLevelScore.Stars & (int)Stars.First) <= 0) {
				Globals.CurrentLevelScore.Stars ^= Stars.First;
			}
			// Hard mode keeps the lowest moves and seconds. The second star needs seconds within
			// TimePar and the third needs moves within MovesPar, both inclusive.
			if (Globals.IsHardMode) {
				int moves = CurrentPiecePlane.Moves;
				if (moves < Globals.CurrentLevelScore.Moves) 
					Globals.CurrentLevelScore.Moves = moves;
				int seconds = (int)(Time.time - CurrentPiecePlane.StartTime - CurrentPiecePlane.IdleTime);
				if (seconds < Globals.CurrentLevelScore.Seconds) 
					Globals.CurrentLevelScore.Seconds = seconds;

				if (((int)Globals.CurrentLevelScore.Stars & (int)Stars.Second) <= 0 && seconds <= Globals.CurrentBoardSetup.TimePar)
					Globals.CurrentLevelScore.Stars ^= Stars.Second;
				if (((int)Globals.CurrentLevelScore.Stars & (int)Stars.Third) <= 0 && moves <= Globals.CurrentBoardSetup.MovesPar) 
					Globals.CurrentLevelScore.Stars ^= Stars.Third;
			}
			Globals.CurrentLevelScore.SaveScore();
			// Each hard-mode win marks the next unsolved tutorial flag, the quick one before the
			// smart one.
			if (Globals.IsHardMode) {
				if (!Globals.IsQuickTutorialSolved) {
					Globals.IsQuickTutorialSolved = true;
				} else if (!Globals.IsSmartTutorialSolved) {
					Globals.IsSmartTutorialSolved = true;
				}
			}
			// Settings are saved after the score, so the tutorial flags set above are included.
			SettingsManager.SaveSettings();
		}
		
		InterfaceManager.TransitionWinMenu();	
	}

	public void OnHardModeUnlock() {
		Globals.IsHardModeUnlocked = true;
		SettingsManager.SaveSettings();
	}

	#endregion
	#region browser settings shit.			
	/// <summary>
	/// Every exit hook below ends in SettingsManager.SaveSettings.
	/// </summary>
	public void OnApplicationExit(){
		SaveSettings();
	}
	
	public void OnBrowserClosing(){
		OnApplicationExit();
	}
	
	public void SaveSettings(){
		SettingsManager.SaveSettings();
	}
	
	public void LoadSettings(){
		SettingsManager.LoadSettings();
	}

	public void Pause() {
		// PauseStarted is recorded only while the plane is active, outside tutorial mode and the
		// pause animation. Unpause adds idle time under the same condition, so other pauses never
		// count as idle time.
		if (!PauseAnim && !IsTutorialMode && CurrentPiecePlane.IsActive) {
			PauseStarted = Time.time;
		}
		IsPaused = true;
		Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
	}

	public void Unpause() {
		// Resuming at 52 after a pause at 40 adds 12 to IdleTime, which Update and OnGameWin
		// subtract from elapsed time.
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		IsPaused = false;
		if (!PauseAnim && !IsTutorialMode && CurrentPiecePlane.IsActive) {
			CurrentPiecePlane.IdleTime += Time.time - PauseStarted;
		}
	}

	void OnApplicationFocus(bool pauseStatus) {
    }

	void OnApplicationPause(bool pauseStatus) {
    }
	#endregion

	#region other

	/// <summary>
	/// Turns requested while a rotation runs wait here in order, and AnimationDone takes them one
	/// at a time.
	/// </summary>
	private Queue<ClickBufferItem> clickBuffer = new Queue<ClickBufferItem>();
	public bool ScrambleFastForward	= false;

	public bool IsRotating = false;

	/// <summary>
	/// Starts the turn at once if nothing is rotating, else queues it. IsRotating stays true until
	/// AnimationDone finds the queue empty or a drag ends.
	/// </summary>
	public void QueueClick(Piece piece, bool counterClockwise = false, float speed = 0.3f)  {
		if (IsRotating) {
			clickBuffer.Enqueue(new ClickBufferItem(piece, counterClockwise, speed));
		} else {
			IsRotating = true;
			piece.RotateRoundMe(counterClockwise, speed);
		}
	}
	
	// no option to cenxel from the queue, too ez	

	#endregion
	
	#region visuals

	public void SetSize(float multiplier = 1f) {
		// Board squares are 5% larger than elements. The radius is Get.DEFAULT_RADIUS times the
		// multiplier, truncated to an int.
		float elementScale = 1 * multiplier;
		float squareScale = 1.05f * multiplier;
		int radius = (int)(Get.DEFAULT_RADIUS * multiplier);

		PrefabElement.transform.localScale 	 = new Vector3(elementScale, elementScale, 1);
		PrefabBoardSquare.transform.localScale 	 = new Vector3(squareScale, squareScale, 1);
		
		CurrentBoard.SquareRadius = radius;
		CurrentPiecePlane.SquareRadius = radius;
	}

	// loads the level
	void LoadLevel(BoardSetup level) {
		// Board size is the span from piece position (0,0) to (Width, Height). The step from (0,0)
		// to (1,0), with its x divided by 1.5, gives one piece's size, and half that width is
		// added to x.
		level.CountPieces();
		BoardFactory.CalculateBoardSize(level);
        Vector3 topLeft = CurrentBoard.GetPiecePosition(0, 0);
        Vector3 bottomRight = CurrentBoard.GetPiecePosition(level.Width, level.Height);
		Vector3 boardSize = bottomRight - topLeft;
        
        Vector3 pieceTopLeft   = CurrentBoard.GetPiecePosition(0, 0);
        Vector3 pieceBelowLeft = CurrentBoard.GetPiecePosition(1, 0);
		Vector3 pieceSizeWise = pieceBelowLeft - pieceTopLeft;
		pieceSizeWise.x /= 1.5f;
		boardSize.x += pieceSizeWise.x / 2;

		// The height correction depends on which edge rows exist and on the width's parity. Both
		// rows with even width add one piece height, and one row with odd width removes one. No
		// rows removes one piece height for even width and two for odd. All other cases stay
		// unchanged.
		bool isWidthEven = level.Width % 2 == 0;

		if (level.HasTopRow && level.HasBottomRow) {
			if (isWidthEven) {
				boardSize.y += pieceSizeWise.y;
			}
		} else if (level.HasTopRow || level.HasBottomRow) {
			if (!isWidthEven) {
				boardSize.y -= pieceSizeWise.y;
			}
		} else {
			if (isWidthEven) {
				boardSize.y -= pieceSizeWise.y;
			} else {
				boardSize.y -= pieceSizeWise.y * 2;
			}
		}
        
		// The anchor gets the unscaled size before sizing and loading, and the fit below reads it
		// back.
		AnchorSized boardAnchor = CurrentBoard.GetComponent<AnchorSized>();
        boardAnchor.Size = boardSize;

        SetSize();

		CurrentBoard.LoadBoard(level);

		// Each square and piece moves back by half the board size, then right by one piece width,
		// and up one piece height when a bottom row exists.
		Vector3 centerer = new Vector3(
			-boardSize.x / 2 + pieceSizeWise.x, 
			-boardSize.y / 2, 
			0f);
		if (level.HasBottomRow) centerer.y += pieceSizeWise.y;

        BoardSquare[] boardSquares = CurrentBoard.GetComponentsInChildren<BoardSquare>();
        foreach (BoardSquare bsq in boardSquares) {
			bsq.transform.position = bsq.transform.position + centerer;
        }
		
		CurrentPiecePlane.LoadBoard(level);

        Piece[] piecesOnPlane = CurrentPiecePlane.GetComponentsInChildren<Piece>();
        foreach (Piece piece in piecesOnPlane) {
			piece.transform.position = piece.transform.position + centerer;
		}

		// When Orientation equals whether the screen is landscape, the container's sides are
		// swapped for the fit. The board's parent is later turned 90 degrees about z, and the
		// sides are swapped back.
		if (level.Orientation == (Screen.width > Screen.height)) {
            boardAnchor.Container.Size = new Vector2(boardAnchor.Container.Size.y, boardAnchor.Container.Size.x);
        }
        float tempWidthScale = boardAnchor.Container.Size.x / boardAnchor.Size.x;
        float tempHeightScale = boardAnchor.Container.Size.y / boardAnchor.Size.y;
        
		// Puzzle scales
        float sizeFactor = Math.Min(tempWidthScale, tempHeightScale) * level.CustomScale;
        boardAnchor.Size.x *= sizeFactor;
        boardAnchor.Size.y *= sizeFactor;

		boardAnchor.Container.transform.localScale = new Vector3(
			boardAnchor.Container.transform.localScale.x * sizeFactor,
			boardAnchor.Container.transform.localScale.y * sizeFactor,
			boardAnchor.Container.transform.localScale.z);

        CurrentPiecePlane.SyncPositions();

		if (level.Orientation == (Screen.width > Screen.height)) {
			CurrentBoard.transform.parent.rotation = Quaternion.AngleAxis(90, new Vector3(0f, 0f, 1f));
			boardAnchor.Container.Size = new Vector2(boardAnchor.Container.Size.y, boardAnchor.Container.Size.x);
		}

		// Zoomable keeps the fitted scale as its base scale.
		boardAnchor.transform.parent.GetComponent<Zoomable>().OriginalScale = boardAnchor.Container.transform.localScale;

		// An inactive plane with no idle time is the pre-play state that ScrambleBoard and
		// AnimationDone test for.
		CurrentPiecePlane.IsActive = false;
		CurrentPiecePlane.IdleTime = 0;
		IsRotating = false;
		Globals.CurrentBoardSetup = level;

		if (level.Composition != String.Empty) {
			StartCoroutine(LoadMusic());
		}
        
		InterfaceManager.TransitionIntro();
	}

	void ShiftBoard(XY xy) {
		ShiftBoard(xy.X, xy.Y);
	}

	void ShiftBoard(int x, int y) {
		// The board and the piece plane move together and keep their own z.
		CurrentBoard.transform.localPosition = new Vector3(x, y, CurrentBoard.transform.localPosition.z);
		CurrentPiecePlane.transform.localPosition = new Vector3(x, y, CurrentPiecePlane.transform.localPosition.z);
	}
	
	/// <summary>
	/// Each step is followed by yield return null, which spreads loading, init, play and the win
	/// music load over consecutive frames.
	/// </summary>
	public IEnumerator LoadMusic () {

		this.MusicManager.LoadComposition(Globals.CurrentBoardSetup.Composition);
		yield return null;
		this.MusicManager.Init(0);
		yield return null;
		this.MusicManager.Play();

		yield return null;
		WinMusicManager.LoadComposition("compstars");
		yield return null;
	}
	#endregion
}
