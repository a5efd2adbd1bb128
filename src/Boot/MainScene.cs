using System;
using Torvavan;
using Torvavan.Animators;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The main_scene, where a level is played: the board and its pieces, the trackers, the buttons of
	/// the pre-scramble, pause and win menus, the faders and the managers that find them; and the
	/// prefabs of a piece, a board square and the win starburst.
	/// </summary>
	public static class MainScene
	{
		static readonly Sprite Blank = Sprite.Create("blank", 200, 200);

		public static void Build()
		{
			// Anchors, camera and zoom come first, so their Start runs before the game manager's.
			new GameObject("anchor_manager", typeof(AnchorManager));
			GameObject camera = new GameObject("main_camera", typeof(Camera));
			camera.GetComponent<Camera>().orthographicSize = 360;
			camera.transform.position = new Vector3(0, 0, -10);
			GameObject cameraManager = new GameObject("camera_manager", typeof(CameraManager), typeof(BoxCollider2D));
			cameraManager.transform.position = new Vector3(0, 0, 1000);

			// The board container is scaled to fit the level; the squares lie behind the pieces.
			GameObject container = new GameObject("board_controller", typeof(Delayer), typeof(ScaleAnimator), typeof(Zoomable), typeof(AnchorContainer), typeof(BoardController));
			container.GetComponent<AnchorContainer>().AnchorSettings = new[] { Anchor(AnchorManager.Anchor.MiddleCenter, 0, 0) };
			container.GetComponent<AnchorContainer>().Scaling = new Vector2(0.8f, 0.7f);
			GameObject board = Child("hex_board", container, new Vector3(0, 0, 600), typeof(Board), typeof(AnchorSized));
			board.GetComponent<AnchorSized>().AnchorSettings = new[] { Anchor(AnchorManager.Anchor.MiddleCenter, 0, 0) };
			board.GetComponent<AnchorSized>().Container = container.GetComponent<AnchorContainer>();
			GameObject plane = Child("hex_squares", container, new Vector3(0, 0, 555), typeof(SquarePlane), typeof(ScaleAnimator));
			GameObject shadow = Child("shadow", plane, Vector3.zero, typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(PositionAnimator), typeof(AxisShadow));
			shadow.GetComponent<SpriteRenderer>().enabled = false;
			shadow.transform.localScale = ResourceManager.ShadowNormalScale;
			BoardController boardController = container.GetComponent<BoardController>();
			boardController.Board = board.GetComponent<Board>();
			boardController.SquarePlane = plane.GetComponent<SquarePlane>();
			boardController.PiecePlaneScaleAnimator = plane.GetComponent<ScaleAnimator>();

			GameObject burst = new GameObject("background_burst", typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(BackgroundBurst));
			burst.transform.position = new Vector3(0, 0, 700);
			burst.GetComponent<SpriteRenderer>().enabled = false;

			GameObject fader = new GameObject("fader", typeof(MeshRenderer), typeof(MeshColorAnimator), typeof(Fader));
			fader.transform.position = new Vector3(0, 0, 50);
			fader.GetComponent<MeshRenderer>().sharedMaterial.color = Color.clear;
			fader.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 1);
			fader.GetComponent<BoxCollider>().enabled = false;

			GameObject cloudFader = new GameObject("cloud_fader", typeof(CloudFader));
			GameObject gray = Child("gray", cloudFader, new Vector3(0, 0, 60), typeof(MeshRenderer), typeof(MeshColorAnimator));
			gray.GetComponent<MeshRenderer>().sharedMaterial.color = Color.clear;
			gray.GetComponent<MeshRenderer>().enabled = false;
			gray.AddComponent<BoxCollider>().size = new Vector3(1280, 720, 1);
			gray.GetComponent<BoxCollider>().enabled = false;
			cloudFader.GetComponent<CloudFader>().Gray = gray;
			cloudFader.GetComponent<CloudFader>().GrayColorAnimator = gray.GetComponent<MeshColorAnimator>();

			// The bars that close in from top and bottom in the pause and win menus: 0 hidden, 1 shown.
			GameObject panorama = new GameObject("panorama", typeof(Panorama));
			panorama.GetComponent<Panorama>().UpperAnchor = Bar("panorama_upper", panorama, AnchorManager.Anchor.N);
			panorama.GetComponent<Panorama>().LowerAnchor = Bar("panorama_lower", panorama, AnchorManager.Anchor.S);
			panorama.GetComponent<Panorama>().UpperAnimator = panorama.GetComponent<Panorama>().UpperAnchor.GetComponent<PositionAnimator>();
			panorama.GetComponent<Panorama>().LowerAnimator = panorama.GetComponent<Panorama>().LowerAnchor.GetComponent<PositionAnimator>();

			new GameObject("tutorial_manager", typeof(TutorialManager));

			// The trackers; their Start comes before SuperController.Init sets the zen tracker's scale.
			GameObject trackers = new GameObject("super_controller", typeof(SuperController));
			SuperController superController = trackers.GetComponent<SuperController>();
			superController.QuickController = Tracker("tracker_quick", TrackerController.TrackerType.Time, -250);
			superController.ZenController = Tracker("tracker_zen", TrackerController.TrackerType.Percentage, 0);
			superController.SmartController = Tracker("tracker_smart", TrackerController.TrackerType.Number, 250);
			superController.BackgroundBurst = burst.GetComponent<BackgroundBurst>();

			// Buttons. Scramble: 0 pre-scramble, 1 pause button in play, 2 resume in the pause menu,
			// 3 next level in the win menu. Back: 0 pre-scramble, 1 pause menu, 2 win menu.
			ClickScramble scramble = (ClickScramble)MenuButton("btn_scramble", typeof(ClickScramble), Anchor(AnchorManager.Anchor.MiddleCenter, 0, -40),
				Anchor(AnchorManager.Anchor.NW, 60, -60), Anchor(AnchorManager.Anchor.MiddleCenter, 0, -250), Anchor(AnchorManager.Anchor.MiddleCenter, 0, -250));
			scramble.gameObject.AddComponent<Delayer>();
			scramble.gameObject.AddComponent<PositionAnimator>();
			scramble.gameObject.AddComponent<MeshColorAnimator>();
			scramble.gameObject.AddComponent<Bouncer>();
			scramble.FrameColorAnimator = Child("frame", scramble.gameObject, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			GameObject icon = Child("icon", scramble.gameObject, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator), typeof(RotationAnimator2D), typeof(ScaleAnimator));
			scramble.IconColorAnimator = icon.GetComponent<SpriteColorAnimator>();
			scramble.IconScaleAnimator = icon.GetComponent<ScaleAnimator>();
			scramble.ShadowColorAnimator = Child("button_shadow", scramble.gameObject, new Vector3(0, -10, 1), typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			scramble.PlayIcon = Sprite.Create("play", 100, 100);
			scramble.PauseIcon = Sprite.Create("pause", 100, 100);
			scramble.Button.Hide();
			ClickBehaviour back = MenuButton("btn_back", typeof(ClickBackToMenu), Anchor(AnchorManager.Anchor.SW, 80, 80),
				Anchor(AnchorManager.Anchor.MiddleCenter, -300, -250), Anchor(AnchorManager.Anchor.MiddleCenter, 150, -250));
			ClickBehaviour restart = MenuButton("btn_restart", typeof(ClickRestart), Anchor(AnchorManager.Anchor.MiddleCenter, -150, -250));
			ClickBehaviour music = MenuButton("btn_music", typeof(ClickMusic), Anchor(AnchorManager.Anchor.MiddleCenter, 150, -250));
			ClickBehaviour sound = MenuButton("btn_sound", typeof(ClickSound), Anchor(AnchorManager.Anchor.MiddleCenter, 300, -250));
			ClickFastForward fastForward = (ClickFastForward)MenuButton("btn_fast_forward", typeof(ClickFastForward), Anchor(AnchorManager.Anchor.SE, -80, 80));
			fastForward.gameObject.AddComponent<Delayer>();
			fastForward.FrameColorAnimator = Child("frame", fastForward.gameObject, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			fastForward.IconColorAnimator = Child("icon", fastForward.gameObject, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			fastForward.Icon2ColorAnimator = Child("icon2", fastForward.gameObject, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			foreach (ClickBehaviour button in new[] { back, restart, music, sound, fastForward }) button.Button.Hide();

			GameObject interfaceManager = new GameObject("interface_manager", typeof(Delayer), typeof(BackgroundColorAnimator), typeof(AudioSource), typeof(VolumeAnimator), typeof(GameInterfaceManager));
			GameInterfaceManager gim = interfaceManager.GetComponent<GameInterfaceManager>();
			gim.ClickScramble = scramble;
			gim.ClickBack = (ClickBackToMenu)back;
			gim.ClickRestart = (ClickRestart)restart;
			gim.ClickMusic = (ClickMusic)music;
			gim.ClickSound = (ClickSound)sound;
			gim.ClickFastForward = fastForward;
			gim.Fader = fader.GetComponent<Fader>();
			gim.CloudFader = cloudFader.GetComponent<CloudFader>();
			gim.Panorama = panorama.GetComponent<Panorama>();
			gim.BoardController = boardController;
			gim.SuperController = superController;
			gim.WinSfx = interfaceManager.GetComponent<AudioSource>();
			gim.WinSfx.clip = Torvavan.Seldelio.Get.SfxWin;
			gim.WinSfxVolumeAnimator = interfaceManager.GetComponent<VolumeAnimator>();

			// The game manager comes last: its Start loads the level into everything above.
			GameObject gameManager = new GameObject("game_manager", typeof(ResourceManager), typeof(GameManager));
			ResourceManager resources = gameManager.GetComponent<ResourceManager>();
			resources.StarFull = Sprite.Create("star_full", 100, 100);
			resources.StarEmpty = Sprite.Create("star_empty", 100, 100);
			resources.AxisSprite = Sprite.Create("axis", 320, 280);
			resources.AxisSpriteShadow = Sprite.Create("axis_shadow", 320, 280);
			for (int i = 0; i < 4; i++) resources.EpisodeSprites[i] = Sprite.Create("episode" + (i + 1), 60, 60);
			for (int i = 0; i < 12; i++) resources.NumberSprites[i] = Sprite.Create("number" + (i + 1), 60, 60);
			for (int i = 0; i < 13; i++) resources.ColorBlindSprites[i] = Sprite.Create("colorblind" + i, 100, 100);
			GameManager gm = gameManager.GetComponent<GameManager>();
			gm.PrefabElement = Engine.BuildAsset(Piece);
			gm.PrefabBoardSquare = Engine.BuildAsset(Square);
			gm.MusicManager = Music("music_manager", gameManager);
			gm.WinMusicManager = Music("win_music_manager", gameManager);
			gm.InterfaceManager = gim;
			gm.WaitIcon = Child("wait_icon", gameManager, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			gm.WaitIcon.Renderer.color = Color.clear;
		}

		/// <summary>A piece: its hex sprite (which carries the colour and spins in the win), the hex's
		/// shadow, the colour-blind icon, and the collider the player drags it by.</summary>
		public static GameObject Piece()
		{
			GameObject go = new GameObject("piece", typeof(Piece), typeof(AudioSource), typeof(ScaleAnimator), typeof(ScrambleRotationAnimator2D), typeof(DragRotation));
			go.AddComponent<BoxCollider2D>().size = new Vector2(56, 56);
			go.GetComponent<AudioSource>().clip = Torvavan.Seldelio.Get.SfxTurn;
			GameObject hex = Child("hex", go, Vector3.zero, typeof(SpriteRenderer), typeof(SpriteColorAnimator), typeof(ScaleAnimator), typeof(PositionAnimator), typeof(RotationAnimator2D));
			hex.transform.localScale = ResourceManager.HexSpriteNormalScale;
			GameObject hexShadow = Child("hex_shadow", hex, new Vector3(0, 0, 1), typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(PositionAnimator));
			hexShadow.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			GameObject cbIcon = Child("cb_icon", go, new Vector3(0, 0, -1), typeof(SpriteRenderer));
			Piece piece = go.GetComponent<Piece>();
			piece.HexSprite = hex.GetComponent<SpriteRenderer>();
			piece.HexSprite.sprite = Sprite.Create("hex", 320, 280);
			piece.ShadowSprite = hexShadow.GetComponent<SpriteRenderer>();
			piece.ShadowSprite.sprite = Sprite.Create("hex_shadow", 320, 280);
			piece.ShadowSprite.enabled = false;
			piece.CbIcon = cbIcon.GetComponent<SpriteRenderer>();
			piece.CbIcon.enabled = false;
			piece.ColorAnimator = hex.GetComponent<SpriteColorAnimator>();
			piece.HexScaleAnimator = hex.GetComponent<ScaleAnimator>();
			piece.HexPositionAnimator = hex.GetComponent<PositionAnimator>();
			piece.ShadowScaleAnimator = hexShadow.GetComponent<ScaleAnimator>();
			piece.ShadowPositionAnimator = hexShadow.GetComponent<PositionAnimator>();
			return go;
		}

		/// <summary>A board square; the drop of a dragged piece finds it with a ray, by its 3D box.</summary>
		public static GameObject Square()
		{
			GameObject go = new GameObject("hexsquare", typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(BoardSquare));
			go.GetComponent<SpriteRenderer>().sprite = Sprite.Create("square", 68, 60);
			go.AddComponent<BoxCollider>().size = new Vector3(48, 48, 10);
			return go;
		}

		/// <summary>Prefabs/PSingleStarburst: the burst over each axis when a level is won.</summary>
		public static GameObject Starburst()
		{
			GameObject go = new GameObject("starburst", typeof(ParticleSystem), typeof(Delayer), typeof(SingleStarburst));
			go.GetComponent<SingleStarburst>().StarBurstParticleSystem = go.GetComponent<ParticleSystem>();
			go.GetComponent<SingleStarburst>().Delayer = go.GetComponent<Delayer>();
			return go;
		}

		static GameObject Child(string name, GameObject parent, Vector3 localPosition, params Type[] components)
		{
			GameObject go = new GameObject(name, components);
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = localPosition;
			if (go.GetComponent<SpriteRenderer>() != null) go.GetComponent<SpriteRenderer>().sprite = Blank;
			return go;
		}

		static AnchorSettings Anchor(AnchorManager.Anchor anchors, float x, float y)
		{
			return new AnchorSettings { Anchors = anchors, MarginTypeX = AnchorManager.MarginType.Absolute, MarginTypeY = AnchorManager.MarginType.Absolute, Margin = new Vector2(x, y) };
		}

		/// <summary>An element of fixed size placed by the anchor settings its script selects.</summary>
		static AnchorSized Anchored(GameObject go, Vector2 size, params AnchorSettings[] settings)
		{
			AnchorSized anchored = go.AddComponent<AnchorSized>();
			anchored.ScalingTypeX = AnchorManager.ScalingType.None;
			anchored.ScalingTypeY = AnchorManager.ScalingType.None;
			anchored.Size = size;
			anchored.AnchorSettings = settings;
			return anchored;
		}

		static AnchorSized Bar(string name, GameObject panorama, AnchorManager.Anchor edge)
		{
			GameObject bar = Child(name, panorama, new Vector3(0, 0, 40), typeof(SpriteRenderer), typeof(PositionAnimator));
			AnchorSized anchored = Anchored(bar, new Vector2(1280, 72), Anchor(edge, 0, 0), Anchor(edge, 0, 0));
			anchored.AnchorSettings[0].AnchorAlignY = AnchorManager.AnchorAlign.Outside;
			anchored.AnchorSettings[1].AnchorAlignY = AnchorManager.AnchorAlign.Inside;
			return anchored;
		}

		/// <summary>A round menu button: a mesh body with a 3D box the mouse finds, hidden until its menu shows it.</summary>
		static ClickBehaviour MenuButton(string name, Type click, params AnchorSettings[] settings)
		{
			GameObject go = new GameObject(name, typeof(MeshRenderer), typeof(ScaleAnimator), typeof(Button), click);
			go.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
			Anchored(go, new Vector2(96, 96), settings);
			go.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
			ClickBehaviour behaviour = (ClickBehaviour)go.GetComponent(click);
			behaviour.Button = go.GetComponent<Button>();
			return behaviour;
		}

		static MusicManager Music(string name, GameObject parent)
		{
			GameObject go = Child(name, parent, Vector3.zero, typeof(Delayer), typeof(MusicManagerVolumeAnimator), typeof(MusicManagerPitchAnimator), typeof(MusicManager));
			go.GetComponent<MusicManager>().Players = new[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
			return go.GetComponent<MusicManager>();
		}

		/// <summary>One tracker: a star frame and a widget (icon, value text, stretching hex panel),
		/// placed under the top edge at x; its anchor settings are pre-scramble, play, pause and win.</summary>
		static TrackerController Tracker(string name, TrackerController.TrackerType type, float x)
		{
			GameObject go = new GameObject(name, typeof(Delayer), typeof(PositionAnimator), typeof(TrackerController));
			go.transform.position = new Vector3(0, 0, 10);
			Anchored(go, new Vector2(200, 100), Anchor(AnchorManager.Anchor.N, x, -70), Anchor(AnchorManager.Anchor.N, x, -50),
				Anchor(AnchorManager.Anchor.N, x, -120), Anchor(AnchorManager.Anchor.N, x, -120));
			GameObject scaler = Child("scaler", go, Vector3.zero, typeof(ScaleAnimator));

			GameObject frame = Child("star_frame", scaler, Vector3.zero, typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(SpriteColorAnimator), typeof(Delayer), typeof(StarFrameController));
			Child("star", frame, new Vector3(0, 0, -1), typeof(SpriteRenderer), typeof(ScaleAnimator), typeof(SpriteColorAnimator), typeof(AudioSource), typeof(Star));
			Child("starburst", frame, Vector3.zero, typeof(ParticleSystem));
			StarFrameController starFrame = frame.GetComponent<StarFrameController>();
			starFrame.Shadow = Child("star_shadow", frame, new Vector3(0, -6, 1), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			starFrame.Settings = new[] {
				StarFrame("PreScramble", 1, true, false), StarFrame("InPlay", 0.6f, true, false),
				StarFrame("Win", 1.2f, true, true), StarFrame("Hidden", 0.0001f, false, false) };

			GameObject widget = Child("widget", scaler, new Vector3(60, 0, 0), typeof(Delayer), typeof(ScaleAnimator), typeof(PositionAnimator), typeof(WidgetController));
			WidgetController w = widget.GetComponent<WidgetController>();
			w.OriginalLocalPos = widget.transform.localPosition;
			w.BoingSound = widget.AddComponent<AudioSource>();
			w.BlingSound = widget.AddComponent<AudioSource>();
			w.BreakSound = widget.AddComponent<AudioSource>();
			w.IconController = Icon("widget_icon", widget);
			w.StarBreakIconController = Icon("star_break_icon", widget);
			w.StarBreakIconAnimator = w.StarBreakIconController.gameObject.AddComponent<Animator>();
			GameObject value = Child("value", widget, Vector3.zero, typeof(TextMesh), typeof(MeshRenderer), typeof(MeshColorAnimator), typeof(ScaleAnimator), typeof(PositionAnimator), typeof(TextController));
			w.ValueController = value.GetComponent<TextController>();
			w.ValueController.Settings = new[] {
				Text("Expanded", 1, true, Color.white, 40), Text("Contracted", 1, true, new Color(1, 1, 1, 0.6f), 0),
				Text("Hidden", 0.0001f, false, Color.white, 40), Text("AnimationReady", 0.0001f, true, Color.white, 40) };

			GameObject panel = Child("hexpandable", widget, new Vector3(0, 0, 1), typeof(BoxCollider2D), typeof(HexpandableWidget), typeof(HexpandableController));
			HexpandableWidget hex = panel.GetComponent<HexpandableWidget>();
			hex.Background = Stretch("panel_body", panel);
			hex.Frame = Stretch("panel_frame", panel);
			hex.Shadow = Stretch("panel_shadow", panel);
			hex.ContractedCollider = Child("contracted", panel, Vector3.zero, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
			hex.ExpandedWidth = 120;
			hex.MainColor = new Color(0.169f, 0.173f, 0.251f);
			hex.HoverColor = new Color(0.553f, 0.561f, 0.698f);
			hex.DownColor = new Color(0.11f, 0.112f, 0.162f);
			w.HexpandableController = panel.GetComponent<HexpandableController>();
			w.HexpandableController.Settings = new[] {
				Panel("Expanded", true, 120, hex.MainColor), Panel("Contracted", true, 0, hex.MainColor), Panel("Hidden", false, 0, hex.MainColor),
				Panel("StarBreak", true, 120, new Color(0.94f, 0.09f, 0.12f)), Panel("Win", true, 120, new Color(0.49f, 0.816f, 0.153f)),
				Panel("Loose", true, 120, new Color(0.33f, 0.31f, 0.29f)) };

			TrackerController tracker = go.GetComponent<TrackerController>();
			tracker.Type = type;
			tracker.WidgetMover = go.GetComponent<PositionAnimator>();
			tracker.WidgetScaler = scaler.GetComponent<ScaleAnimator>();
			tracker._widgetController = w;
			return tracker;
		}

		static IconController Icon(string name, GameObject widget)
		{
			GameObject go = Child(name, widget, new Vector3(-40, 0, -1), typeof(SpriteRenderer), typeof(SpriteColorAnimator), typeof(ScaleAnimator), typeof(IconController));
			go.GetComponent<IconController>().Settings = new[] {
				new IconSettings { Name = "Shown", SetScale = true, Scale = Vector3.one, SetRenderedEnabled = true, IsRenderedEnabled = true },
				new IconSettings { Name = "Hidden", SetScale = true, Scale = new Vector3(0.0001f, 0.0001f, 1), SetRenderedEnabled = true, IsRenderedEnabled = false },
				new IconSettings { Name = "AnimationReady", SetScale = true, Scale = new Vector3(0.0001f, 0.0001f, 1), SetRenderedEnabled = true, IsRenderedEnabled = true } };
			return go.GetComponent<IconController>();
		}

		/// <summary>A panel layer: left cap, stretched middle and right cap.</summary>
		static Hexpandable Stretch(string name, GameObject panel)
		{
			GameObject go = Child(name, panel, Vector3.zero, typeof(HexpandableWidthAnimator), typeof(HexpandableColorAnimator), typeof(Hexpandable));
			Hexpandable part = go.GetComponent<Hexpandable>();
			part.Left = Child("left", go, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			part.Middle = Child("middle", go, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			part.Right = Child("right", go, new Vector3(part.BaseMiddleWidth, 0, 0), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			return part;
		}

		static StarFrameSettings StarFrame(string name, float scale, bool frame, bool star)
		{
			return new StarFrameSettings { Name = name, SetScale = true, Scale = new Vector3(scale, scale, 1), SetFrameRendered = true, IsFrameRenderedEnabled = frame,
				SetStarRendered = true, IsStarRenderedEnabled = star, SetShadowRendered = true, IsShadowRenderedEnabled = star,
				FrameColor = Color.white, StarColor = new Color(1, 0.85f, 0.2f), StarScale = Vector3.one };
		}

		static TextSettings Text(string name, float scale, bool shown, Color color, float x)
		{
			return new TextSettings { Name = name, SetScale = true, Scale = new Vector3(scale, scale, 1), SetRenderedEnabled = true, IsRenderedEnabled = shown,
				SetColor = true, Color = color, SetPosition = true, IsPositionLocal = true, Postition = new Vector3(x, 0, -1) };
		}

		static HexpandableSettings Panel(string name, bool shown, float width, Color body)
		{
			return new HexpandableSettings { Name = name, SetBodyRendered = true, IsBodyRenderedEnabled = shown, SetFrameRendered = true, IsFrameRenderedEnabled = shown,
				SetShadowRendered = true, IsShadowRenderedEnabled = shown, SetBodyColor = true, BodyColor = body, SetFrameColor = true, FrameColor = Color.white,
				SetExpandedWidth = true, ExpandedWidth = width };
		}
	}
}
