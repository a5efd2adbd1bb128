/*
 * Builds the level-choice objects in a fixed order. First comes one episode button per slot of the
 * play button's ClickEpisode array, each written back into that array. Next comes the level menu,
 * whose twelve tiles go into LevelButtonList. Last comes the panorama, handed to the menu manager.
 * Every button is made at a scale of 0.0001 or hidden with Button.Hide, and its place comes from
 * anchor settings rather than from its transform. The private helpers Star and Half build a tile's
 * three stars and the panorama's two halves.
 */
using Torvavan;
using Torvavan.Animators;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The main_menu objects for choosing a level: the eight episode buttons the play button opens
	/// (four normal, four hard, which start locked), the level menu container with its twelve tiles
	/// and their three stars, and the panorama that covers the screen while a level loads. All start
	/// hidden; the menu manager's transitions show them.
	/// </summary>
	public static class LevelChoiceBuilder
	{
		private static readonly string[] Numerals = { "i", "ii", "iii", "iv" };

		public static void Build(GameObject container, ClickPlay2 play, MenuManager manager)
		{
			// Episode settings: 0 and 2 the place in the episode menu, 1 the level menu header.
			for (var i = 0; i < play.ClickEpisode.Length; i++)
			{
				// Slots 4 and up are the hard episodes; i % 4 maps both halves onto the same four
				// numerals and episode indices, so slot 6 becomes btn_episode_iii_hard with
				// EpisodeIndex 2.
				var hard = i >= 4;
				var name = "btn_episode_" + Numerals[i % 4] + (hard ? "_hard" : "");
				var episode = Boot.Build.Button<ClickEpisode>(name, container.transform, Vector3.zero, 200, 0.0001f);
				var go = episode.gameObject;
				episode.EpisodeIndex = i % 4;
				episode.IsHardMode = hard;
				episode.GetComponentInChildren<TextMesh>().text = Numerals[i % 4].ToUpper();
				// Children 0 and 2 are the icon and the shadow, by the order Build.Button makes
				// its children in (icon, label, shadow).
				episode.Icon = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
				episode.ShadowColorAnimator = go.transform.GetChild(2).gameObject.AddComponent<SpriteColorAnimator>();
				episode.Border = Boot.Build.Sprite("frame", go.transform, new Vector3(0, 0, 0.5f), 210, 210);
				episode.FrameColorAnimator = episode.Border.gameObject.AddComponent<SpriteColorAnimator>();
				if (hard) episode.LockIcon = Boot.Build.Sprite("lock", go.transform, new Vector3(0, 0, -3), 60, 60);
				// Columns sit 200 apart from x -300 to 300; normal episodes form the row at y 60
				// and hard ones the row at y -140, so slot 5 lands at (-100, -140).
				var place = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, new Vector2(-300 + 200 * (i % 4), hard ? -140 : 60))[0];
				go.AddComponent<AnchorSized>().AnchorSettings =
					new[] { place, Boot.Build.Anchor(AnchorManager.Anchor.NW, new Vector2(230, -90))[0], place };
				go.AddComponent<PositionAnimator>();
				go.AddComponent<MeshColorAnimator>();
				go.AddComponent<Bouncer>();
				go.GetComponent<Button>().Hide();
				play.ClickEpisode[i] = episode;
			}

			// The level menu has no parent and is placed by its own anchor container, 30 below the
			// screen centre.
			var levels = Boot.Build.Make("level_menu_container", null, typeof(AnchorContainer), typeof(LevelMenu));
			levels.GetComponent<AnchorContainer>().AnchorSettings = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, new Vector2(0, -30));
			var menu = levels.GetComponent<LevelMenu>();
			menu.LevelButtonList = new ClickLevel[12];
			for (var i = 0; i < 12; i++)
			{
				// The {0:00} format pads the number, so tile 0 is named btn_level_01 and tile 11
				// btn_level_12.
				var go = Boot.Build.Make(string.Format("btn_level_{0:00}", i + 1), levels.transform, typeof(MeshRenderer), typeof(BoxCollider2D),
					typeof(AudioSource), typeof(Button), typeof(ClickLevel), typeof(ScaleAnimator), typeof(Delayer), typeof(Bouncer),
					typeof(AnchorSized));
				// The collider matches the 180 by 135 shadow; the border behind it is 4 larger
				// each way.
				go.GetComponent<BoxCollider2D>().size = new Vector2(180, 135);
				Boot.Build.Sounds(go.GetComponent<Button>());
				go.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
				var anchor = go.GetComponent<AnchorSized>();
				anchor.Container = levels.GetComponent<AnchorContainer>();
				// Four columns 180 apart and three rows 140 apart, using integer division of i for
				// the row: tile 5 is column 1, row 1, at (-90, 0), and tile 11 is at (270, -140).
				anchor.AnchorSettings = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, new Vector2(-270 + 180 * (i % 4), 140 - 140 * (i / 4)));
				var tile = go.GetComponent<ClickLevel>();
				tile.LevelPreview = Boot.Build.Sprite("preview", go.transform, new Vector3(0, 0, -1), 170, 125);
				tile.LevelNumber = Boot.Build.Sprite("number", go.transform, new Vector3(-70, 45, -2), 32, 32);
				tile.LevelLockIcon = Boot.Build.Sprite("lock", go.transform, new Vector3(0, 0, -2), 40, 40);
				tile.LevelShadow = Boot.Build.Sprite("shadow", go.transform, new Vector3(0, -8, 1), 180, 135);
				tile.Border = Boot.Build.Sprite("border", go.transform, new Vector3(0, 0, 0.5f), 184, 139);
				tile.ColorShader = Shader.Find("Sprites/Default");
				tile.GreyShader = Shader.Find("Sprites/Grey");
				tile.StarZen = Star("star_zen", go.transform, -40);
				tile.StarQuick = Star("star_quick", go.transform, 0);
				tile.StarSmart = Star("star_smart", go.transform, 40);
				go.GetComponent<Button>().Hide();
				menu.LevelButtonList[i] = tile;
			}

			// Panorama settings: 0 hidden just past the screen edge, 1 shown over that half.
			var panorama = Boot.Build.Make("panorama", null, typeof(Panorama)).GetComponent<Panorama>();
			panorama.UpperAnchor = Half("panorama_upper", panorama.transform, AnchorManager.Anchor.N);
			panorama.LowerAnchor = Half("panorama_lower", panorama.transform, AnchorManager.Anchor.S);
			// The animators are the PositionAnimator components that Half added to each half.
			panorama.UpperAnimator = panorama.UpperAnchor.GetComponent<PositionAnimator>();
			panorama.LowerAnimator = panorama.LowerAnchor.GetComponent<PositionAnimator>();
			manager.Panorama = panorama;
		}

		/// <summary>
		/// Places one of a tile's three stars 80 below the tile centre at the given x; its shadow
		/// sits 2 lower and behind it, and the smaller filler sits in front.
		/// </summary>
		private static SmallStar Star(string name, Transform tile, float x)
		{
			var star = Boot.Build.Sprite(name, tile, new Vector3(x, -80, -2), 28, 28).gameObject.AddComponent<SmallStar>();
			star.gameObject.AddComponent<ScaleAnimator>();
			star.Shadow = Boot.Build.Sprite("shadow", star.transform, new Vector3(0, -2, 1), 28, 28);
			star.Filler = Boot.Build.Sprite("filler", star.transform, new Vector3(0, 0, -1), 20, 20);
			return star;
		}

		private static AnchorSized Half(string name, Transform parent, AnchorManager.Anchor edge)
		{
			var half = Boot.Build.Sprite(name, parent, new Vector3(0, 0, -8), 1280, 360).gameObject.AddComponent<AnchorSized>();
			half.gameObject.AddComponent<PositionAnimator>();
			// Scaling of (1, 0.5) sizes each half to the full width and half the height, so the
			// two halves meet when both use setting 1.
			half.Scaling = new Vector2(1, 0.5f);
			half.AnchorSettings = new[]
			{
				new AnchorSettings { Anchors = edge, AnchorAlignY = AnchorManager.AnchorAlign.Outside },
				new AnchorSettings { Anchors = edge, AnchorAlignY = AnchorManager.AnchorAlign.Inside }
			};
			return half;
		}
	}
}
