using System;
using Torvavan;
using Torvavan.Animators;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The main_scene, where a level is played: the board and its pieces, the trackers, the buttons of
	/// the pre-scramble, pause and win menus, the faders and the managers that find them; and the
	/// prefabs of a piece, a board square and the win starburst. Anchors, camera and zoom come first
	/// and the game manager last, so the others' Start has run when its Start loads the level.
	/// </summary>
	public static class MainScene
	{
		public static void Build()
		{
			Boot.Build.AnchorManager();
			Boot.Build.Camera(Color.black);
			Boot.Build.Make("camera_manager", null, new Vector3(0, 0, 1000), typeof(CameraManager), typeof(BoxCollider2D));

			// The board container is scaled to fit the level; the squares lie behind the pieces.
			GameObject container = Boot.Build.Make("board_controller", null, typeof(Delayer), typeof(ScaleAnimator), typeof(Zoomable),
				typeof(AnchorContainer), typeof(BoardController));
			container.GetComponent<AnchorContainer>().AnchorSettings = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, Vector2.zero);
			container.GetComponent<AnchorContainer>().Scaling = new Vector2(0.8f, 0.7f);
			GameObject board = Boot.Build.Make("hex_board", container.transform, new Vector3(0, 0, 600), typeof(Board), typeof(AnchorSized));
			board.GetComponent<AnchorSized>().AnchorSettings = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, Vector2.zero);
			board.GetComponent<AnchorSized>().Container = container.GetComponent<AnchorContainer>();
			GameObject plane = Boot.Build.Make("hex_squares", container.transform, new Vector3(0, 0, 555), typeof(SquarePlane),
				typeof(ScaleAnimator));
			// Made before any button, whose shadow child bears the same name.
			GameObject shadow = Drawn("shadow", plane.transform, Vector3.zero, 280, typeof(ScaleAnimator), typeof(PositionAnimator),
				typeof(AxisShadow));
			shadow.GetComponent<SpriteRenderer>().enabled = false;
			shadow.transform.localScale = ResourceManager.ShadowNormalScale;
			BoardController boardController = container.GetComponent<BoardController>();
			boardController.Board = board.GetComponent<Board>();
			boardController.SquarePlane = plane.GetComponent<SquarePlane>();
			boardController.PiecePlaneScaleAnimator = plane.GetComponent<ScaleAnimator>();
			// The intro's pace: each axis and then its ring pops in one piece after another.
			boardController.IntroSpeed = 0.6f;
			boardController.FirstAxisDelay = 0.3f;
			boardController.FirstSquareDelay = 0.2f;
			boardController.SquareDelay = 0.1f;

			GameObject burst = Drawn("background_burst", null, new Vector3(0, 0, 700), 900, typeof(ScaleAnimator), typeof(BackgroundBurst));
			burst.GetComponent<SpriteRenderer>().enabled = false;

			GameObject fader = Boot.Build.Make("fader", null, new Vector3(0, 0, 50), typeof(MeshRenderer), typeof(MeshColorAnimator), typeof(Fader),
				typeof(BoxCollider2D));
			fader.GetComponent<MeshRenderer>().sharedMaterial.color = Color.clear;
			fader.GetComponent<BoxCollider2D>().size = new Vector2(1280, 720);
			fader.GetComponent<BoxCollider2D>().enabled = false;

			CloudFader cloudFader = Boot.Build.Make("cloud_fader", null, typeof(CloudFader)).GetComponent<CloudFader>();
			cloudFader.Gray = Boot.Build.Make("gray", cloudFader.transform, new Vector3(0, 0, 60), typeof(MeshRenderer), typeof(MeshColorAnimator),
				typeof(BoxCollider2D));
			cloudFader.Gray.GetComponent<MeshRenderer>().sharedMaterial.color = Color.clear;
			cloudFader.Gray.GetComponent<MeshRenderer>().enabled = false;
			cloudFader.Gray.GetComponent<BoxCollider2D>().size = new Vector2(1280, 720);
			cloudFader.Gray.GetComponent<BoxCollider2D>().enabled = false;
			cloudFader.GrayColorAnimator = cloudFader.Gray.GetComponent<MeshColorAnimator>();

			// The bars that close in from top and bottom in the pause and win menus: 0 hidden, 1 shown.
			Panorama panorama = Boot.Build.Make("panorama", null, typeof(Panorama)).GetComponent<Panorama>();
			panorama.UpperAnchor = Bar("panorama_upper", panorama, AnchorManager.Anchor.N);
			panorama.LowerAnchor = Bar("panorama_lower", panorama, AnchorManager.Anchor.S);
			panorama.UpperAnimator = panorama.UpperAnchor.GetComponent<PositionAnimator>();
			panorama.LowerAnimator = panorama.LowerAnchor.GetComponent<PositionAnimator>();

			Boot.Build.Make("tutorial_manager", null, typeof(TutorialManager));

			SuperController superController = Boot.Build.Make("super_controller", null, typeof(SuperController)).GetComponent<SuperController>();
			superController.QuickController = Tracker("tracker_quick", TrackerController.TrackerType.Time, -250);
			superController.ZenController = Tracker("tracker_zen", TrackerController.TrackerType.Percentage, 0);
			superController.SmartController = Tracker("tracker_smart", TrackerController.TrackerType.Number, 250);
			superController.BackgroundBurst = burst.GetComponent<BackgroundBurst>();

			// Scramble: 0 pre-scramble, 1 pause button in play, 2 resume in the pause menu, 3 next
			// level in the win menu. Back: 0 pre-scramble, 1 pause menu, 2 win menu. The pause menu's
			// row: back, restart, resume, music, sound; the win menu's: restart, next, back.
			ClickScramble scramble = MenuButton<ClickScramble>("btn_scramble",
				Spot(AnchorManager.Anchor.MiddleCenter, 0, -40), Spot(AnchorManager.Anchor.NW, 60, -60),
				Spot(AnchorManager.Anchor.MiddleCenter, 0, -250), Spot(AnchorManager.Anchor.MiddleCenter, 0, -250));
			foreach (Type type in new[] { typeof(Delayer), typeof(PositionAnimator), typeof(MeshColorAnimator),
				typeof(Bouncer) }) scramble.gameObject.AddComponent(type);
			scramble.IconColorAnimator = scramble.transform.Find("icon").gameObject.AddComponent<SpriteColorAnimator>();
			scramble.IconScaleAnimator = scramble.transform.Find("icon").gameObject.AddComponent<ScaleAnimator>();
			scramble.ShadowColorAnimator = scramble.transform.Find("shadow").gameObject.AddComponent<SpriteColorAnimator>();
			scramble.FrameColorAnimator = Drawn("frame", scramble.transform, new Vector3(0, 0, -1), 200,
				typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			scramble.PlayIcon = Sprite.Create("play", 120, 120);
			scramble.PauseIcon = Sprite.Create("pause", 120, 120);
			ClickBackToMenu back = MenuButton<ClickBackToMenu>("btn_back", Spot(AnchorManager.Anchor.SW, 80, 80),
				Spot(AnchorManager.Anchor.MiddleCenter, -300, -250), Spot(AnchorManager.Anchor.MiddleCenter, 150, -250));
			ClickRestart restart = MenuButton<ClickRestart>("btn_restart", Spot(AnchorManager.Anchor.MiddleCenter, -150, -250));
			ClickMusic music = MenuButton<ClickMusic>("btn_music", Spot(AnchorManager.Anchor.MiddleCenter, 150, -250));
			ClickSound sound = MenuButton<ClickSound>("btn_sound", Spot(AnchorManager.Anchor.MiddleCenter, 300, -250));
			ClickFastForward fastForward = MenuButton<ClickFastForward>("btn_fast_forward", Spot(AnchorManager.Anchor.SE, -80, 80));
			fastForward.gameObject.AddComponent<Delayer>();
			fastForward.IconColorAnimator = fastForward.transform.Find("icon").gameObject.AddComponent<SpriteColorAnimator>();
			fastForward.Icon2ColorAnimator = Drawn("icon2", fastForward.transform, new Vector3(30, 0, -1), 120,
				typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			fastForward.FrameColorAnimator = Drawn("frame", fastForward.transform, new Vector3(0, 0, -1), 200,
				typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			foreach (ClickBehaviour button in new ClickBehaviour[] { scramble, back, restart, music, sound,
				fastForward }) button.GetComponent<Button>().Hide();
			// Fast-forward shows itself by its renderers and scale alone, so its collider stays on.
			fastForward.GetComponent<Collider>().enabled = true;

			GameObject interfaceManager = Boot.Build.Make("interface_manager", null, typeof(Delayer), typeof(BackgroundColorAnimator),
				typeof(AudioSource), typeof(VolumeAnimator), typeof(GameInterfaceManager));
			GameInterfaceManager gim = interfaceManager.GetComponent<GameInterfaceManager>();
			gim.ClickScramble = scramble;
			gim.ClickBack = back;
			gim.ClickRestart = restart;
			gim.ClickMusic = music;
			gim.ClickSound = sound;
			gim.ClickFastForward = fastForward;
			gim.Fader = fader.GetComponent<Fader>();
			gim.CloudFader = cloudFader;
			gim.Panorama = panorama;
			gim.BoardController = boardController;
			gim.SuperController = superController;
			gim.WinSfx = interfaceManager.GetComponent<AudioSource>();
			gim.WinSfx.clip = Torvavan.Seldelio.Get.SfxWin;
			gim.WinSfxVolumeAnimator = interfaceManager.GetComponent<VolumeAnimator>();

			Boot.Build.ResourceManager();
			GameManager gm = Boot.Build.Make("game_manager", null, typeof(GameManager)).GetComponent<GameManager>();
			gm.PrefabElement = Engine.BuildAsset(Piece);
			gm.PrefabBoardSquare = Engine.BuildAsset(Square);
			// The level music first: ClickMusic finds the first music manager of the scene.
			gm.MusicManager = Boot.Build.MusicManager("music_manager");
			gm.WinMusicManager = Boot.Build.MusicManager("win_music_manager");
			gm.InterfaceManager = gim;
			gm.WaitIcon = Drawn("wait_icon", null, new Vector3(0, 0, -5), 48, typeof(SpriteColorAnimator)).GetComponent<SpriteColorAnimator>();
			gm.WaitIcon.Renderer.color = Color.clear;
		}

		/// <summary>
		/// A piece: its hex sprite (which carries the colour and spins in the win), the hex's shadow, the
		/// colour-blind icon, and the collider the player drags it by.
		/// </summary>
		public static GameObject Piece()
		{
			GameObject go = Boot.Build.Make("piece", null, typeof(Piece), typeof(AudioSource), typeof(ScaleAnimator),
				typeof(ScrambleRotationAnimator2D), typeof(DragRotation), typeof(BoxCollider2D));
			// Pieces, 52 apart across and 60 up, tile the board with boxes of that size.
			go.GetComponent<BoxCollider2D>().size = new Vector2(51.9f, 59.8f);
			go.GetComponent<AudioSource>().clip = Torvavan.Seldelio.Get.SfxTurn;
			Piece piece = go.GetComponent<Piece>();
			GameObject hex = Drawn("hex", go.transform, Vector3.zero, 320, typeof(SpriteColorAnimator), typeof(ScaleAnimator),
				typeof(RotationAnimator2D));
			hex.transform.localScale = ResourceManager.HexSpriteNormalScale;
			GameObject hexShadow = Drawn("hex_shadow", hex.transform, new Vector3(0, 0, 1), 320);
			hexShadow.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			piece.HexSprite = hex.GetComponent<SpriteRenderer>();
			piece.ShadowSprite = hexShadow.GetComponent<SpriteRenderer>();
			piece.ShadowSprite.enabled = false;
			piece.CbIcon = Boot.Build.Sprite("cb_icon", go.transform, new Vector3(0, 0, -1), 32, 32);
			piece.CbIcon.enabled = false;
			piece.ColorAnimator = hex.GetComponent<SpriteColorAnimator>();
			piece.HexScaleAnimator = hex.GetComponent<ScaleAnimator>();
			return go;
		}

		/// <summary>
		/// A board square; the drop of a dragged piece finds it with a ray, by its 3D box. At the squares'
		/// scale of 1.05 the boxes tile the board, so a piece let go between two places of its ring falls on
		/// one of them.
		/// </summary>
		public static GameObject Square()
		{
			GameObject go = Drawn("hexsquare", null, Vector3.zero, 68, typeof(ScaleAnimator), typeof(BoardSquare), typeof(BoxCollider));
			go.GetComponent<BoxCollider>().size = new Vector3(49.4f, 57, 10);
			return go;
		}

		/// <summary>
		/// Prefabs/PSingleStarburst: the burst over each axis when a level is won.
		/// </summary>
		public static GameObject Starburst()
		{
			GameObject go = Boot.Build.Make("starburst", null, typeof(ParticleSystem), typeof(Delayer), typeof(SingleStarburst));
			go.GetComponent<SingleStarburst>().StarBurstParticleSystem = go.GetComponent<ParticleSystem>();
			go.GetComponent<SingleStarburst>().Delayer = go.GetComponent<Delayer>();
			return go;
		}

		/// <summary>
		/// A sprite of a blank square placeholder with more components.
		/// </summary>
		static GameObject Drawn(string name, Transform parent, Vector3 localPosition, float size, params Type[] components)
		{
			GameObject go = Boot.Build.Sprite(name, parent, localPosition, size, size).gameObject;
			foreach (Type type in components) go.AddComponent(type);
			return go;
		}

		static AnchorSettings Spot(AnchorManager.Anchor anchors, float x, float y)
		{
			return Boot.Build.Anchor(anchors, new Vector2(x, y))[0];
		}

		/// <summary>
		/// An element of fixed size placed by the anchor setting its script selects.
		/// </summary>
		static AnchorSized Anchored(GameObject go, Vector2 size, params AnchorSettings[] settings)
		{
			AnchorSized anchored = go.AddComponent<AnchorSized>();
			anchored.ScalingTypeX = AnchorManager.ScalingType.None;
			anchored.ScalingTypeY = AnchorManager.ScalingType.None;
			anchored.Size = size;
			anchored.AnchorSettings = settings;
			return anchored;
		}

		static AnchorSized Bar(string name, Panorama panorama, AnchorManager.Anchor edge)
		{
			GameObject bar = Drawn(name, panorama.transform, new Vector3(0, 0, 40), 72, typeof(PositionAnimator));
			AnchorSized anchored = Anchored(bar, new Vector2(1280, 72), Spot(edge, 0, 0), Spot(edge, 0, 0));
			anchored.AnchorSettings[0].AnchorAlignY = AnchorManager.AnchorAlign.Outside;
			anchored.AnchorSettings[1].AnchorAlignY = AnchorManager.AnchorAlign.Inside;
			return anchored;
		}

		/// <summary>
		/// A round button, hidden until its menu shows it, placed by its anchor settings.
		/// </summary>
		static T MenuButton<T>(string name, params AnchorSettings[] settings) where T : ClickBehaviour
		{
			T button = Boot.Build.Button<T>(name, null, Vector3.zero, 200, 0.0001f);
			Anchored(button.gameObject, new Vector2(96, 96), settings);
			return button;
		}

		/// <summary>
		/// One tracker: a star frame and a widget (icon, value text, stretching hex panel) under the top edge
		/// at x; its anchor settings are pre-scramble, play, pause and win.
		/// </summary>
		static TrackerController Tracker(string name, TrackerController.TrackerType type, float x)
		{
			GameObject go = Boot.Build.Make(name, null, new Vector3(0, 0, 10), typeof(Delayer), typeof(PositionAnimator), typeof(TrackerController));
			Anchored(go, new Vector2(200, 100), Spot(AnchorManager.Anchor.N, x, -70), Spot(AnchorManager.Anchor.N, x, -50),
				Spot(AnchorManager.Anchor.N, x, -120), Spot(AnchorManager.Anchor.N, x, -120));
			GameObject scaler = Boot.Build.Make("scaler", go.transform, typeof(ScaleAnimator));

			GameObject frame = Drawn("star_frame", scaler.transform, Vector3.zero, 100, typeof(ScaleAnimator), typeof(SpriteColorAnimator),
				typeof(Delayer), typeof(StarFrameController));
			Drawn("star", frame.transform, new Vector3(0, 0, -1), 80, typeof(ScaleAnimator), typeof(SpriteColorAnimator), typeof(AudioSource),
				typeof(Star));
			Boot.Build.Make("starburst", frame.transform, typeof(ParticleSystem));
			StarFrameController starFrame = frame.GetComponent<StarFrameController>();
			starFrame.Shadow = Boot.Build.Sprite("star_shadow", frame.transform, new Vector3(0, -6, 1), 100, 100);
			starFrame.Settings = new[] { StarFrame("PreScramble", 1, true, false), StarFrame("InPlay", 0.6f, true, false),
				StarFrame("Win", 1.2f, true, true), StarFrame("Hidden", 0.0001f, false, false) };
			foreach (SpriteRenderer sprite in frame.GetComponentsInChildren<SpriteRenderer>()) sprite.enabled = false;

			GameObject widget = Boot.Build.Make("widget", scaler.transform, new Vector3(60, 0, 0), typeof(Delayer), typeof(ScaleAnimator),
				typeof(PositionAnimator), typeof(WidgetController), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
			WidgetController w = widget.GetComponent<WidgetController>();
			w.OriginalLocalPos = widget.transform.localPosition;
			AudioSource[] sounds = widget.GetComponents<AudioSource>();
			w.BoingSound = sounds[0];
			w.BlingSound = sounds[1];
			w.BreakSound = sounds[2];
			w.IconController = Icon("widget_icon", widget);
			w.StarBreakIconController = Icon("star_break_icon", widget);
			w.StarBreakIconAnimator = w.StarBreakIconController.gameObject.AddComponent<Animator>();
			GameObject value = Boot.Build.Text("value", widget.transform, Vector3.zero, "").gameObject;
			foreach (Type t in new[] { typeof(MeshColorAnimator), typeof(ScaleAnimator), typeof(PositionAnimator),
				typeof(TextController) }) value.AddComponent(t);
			w.ValueController = value.GetComponent<TextController>();
			w.ValueController.Settings = new[] { Text("Expanded", 1, true, Color.white, 40), Text("Contracted", 1, true, new Color(1, 1, 1, 0.6f), 0),
				Text("Hidden", 0.0001f, false, Color.white, 40), Text("AnimationReady", 0.0001f, true, Color.white, 40) };

			GameObject panel = Boot.Build.Make("hexpandable", widget.transform, new Vector3(0, 0, 1), typeof(BoxCollider2D),
				typeof(HexpandableWidget), typeof(HexpandableController));
			HexpandableWidget hex = panel.GetComponent<HexpandableWidget>();
			hex.Background = Stretch("panel_body", panel);
			hex.Frame = Stretch("panel_frame", panel);
			hex.Shadow = Stretch("panel_shadow", panel);
			hex.ContractedCollider = Boot.Build.Make("contracted", panel.transform, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
			hex.ExpandedWidth = 120;
			hex.MainColor = ResourceManager.BackgroundBlue;
			hex.HoverColor = ResourceManager.LightBlue;
			hex.DownColor = ResourceManager.DarkBackgroundBlue;
			w.HexpandableController = panel.GetComponent<HexpandableController>();
			w.HexpandableController.Settings = new[] { Panel("Expanded", true, 120, hex.MainColor),
				Panel("Contracted", true, 0, hex.MainColor), Panel("Hidden", false, 0, hex.MainColor),
				Panel("StarBreak", true, 120, ResourceManager.PieceColors[1]), Panel("Win", true, 120, Torvavan.Seldelio.Get.BackgroundWin),
				Panel("Loose", true, 120, ResourceManager.PieceColors[7]) };

			TrackerController tracker = go.GetComponent<TrackerController>();
			tracker.Type = type;
			tracker.WidgetMover = go.GetComponent<PositionAnimator>();
			tracker.WidgetScaler = scaler.GetComponent<ScaleAnimator>();
			tracker._widgetController = w;
			return tracker;
		}

		static IconController Icon(string name, GameObject widget)
		{
			IconController icon = Drawn(name, widget.transform, new Vector3(-40, 0, -1), 48, typeof(SpriteColorAnimator), typeof(ScaleAnimator),
				typeof(IconController)).GetComponent<IconController>();
			Vector3 tiny = new Vector3(0.0001f, 0.0001f, 1);
			icon.Settings = new[] {
				new IconSettings { Name = "Shown", SetScale = true, Scale = Vector3.one, SetRenderedEnabled = true, IsRenderedEnabled = true },
				new IconSettings { Name = "Hidden", SetScale = true, Scale = tiny, SetRenderedEnabled = true, IsRenderedEnabled = false },
				new IconSettings { Name = "AnimationReady", SetScale = true, Scale = tiny, SetRenderedEnabled = true, IsRenderedEnabled = true } };
			return icon;
		}

		/// <summary>
		/// A panel layer: left cap, stretched middle and right cap.
		/// </summary>
		static Hexpandable Stretch(string name, GameObject panel)
		{
			Hexpandable part = Boot.Build.Make(name, panel.transform, typeof(HexpandableWidthAnimator), typeof(HexpandableColorAnimator),
				typeof(Hexpandable)).GetComponent<Hexpandable>();
			part.Left = Boot.Build.Sprite("left", part.transform, Vector3.zero, 40, 80);
			part.Middle = Boot.Build.Sprite("middle", part.transform, Vector3.zero, part.BaseMiddleWidth, 80);
			part.Right = Boot.Build.Sprite("right", part.transform, new Vector3(part.BaseMiddleWidth, 0, 0), 40, 80);
			return part;
		}

		static StarFrameSettings StarFrame(string name, float scale, bool frame, bool star)
		{
			return new StarFrameSettings { Name = name, SetScale = true, Scale = new Vector3(scale, scale, 1),
				SetFrameRendered = true, IsFrameRenderedEnabled = frame, SetStarRendered = true, IsStarRenderedEnabled = star,
				SetShadowRendered = true, IsShadowRenderedEnabled = star,
				FrameColor = Color.white, StarColor = ResourceManager.PieceColors[2], StarScale = Vector3.one };
		}

		static TextSettings Text(string name, float scale, bool shown, Color color, float x)
		{
			return new TextSettings { Name = name, SetScale = true, Scale = new Vector3(scale, scale, 1),
				SetRenderedEnabled = true, IsRenderedEnabled = shown, SetColor = true, Color = color,
				SetPosition = true, IsPositionLocal = true, Postition = new Vector3(x, 0, -1) };
		}

		static HexpandableSettings Panel(string name, bool shown, float width, Color body)
		{
			return new HexpandableSettings { Name = name, SetBodyRendered = true, IsBodyRenderedEnabled = shown,
				SetFrameRendered = true, IsFrameRenderedEnabled = shown, SetShadowRendered = true, IsShadowRenderedEnabled = shown,
				SetBodyColor = true, BodyColor = body, SetFrameColor = true, FrameColor = Color.white,
				SetExpandedWidth = true, ExpandedWidth = width };
		}
	}
}
