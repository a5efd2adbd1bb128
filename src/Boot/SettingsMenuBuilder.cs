using Torvavan;
using Torvavan.Animators;
using UnityEngine;
using UnityEngine.UI;

namespace Boot
{
	/// <summary>
	/// The settings menu of main_menu: the sound, music, reset, colour-blind and about buttons in a
	/// row right of the settings button (hidden until it opens them), the colour-blind preview panel
	/// and the about box, tied to the settings button and the menu manager.
	/// </summary>
	public static class SettingsMenuBuilder
	{
		public static void Build(Transform container, ClickSettings2 settings, MenuManager manager)
		{
			settings.ClickSound = SubButton<ClickSound>("btn_sound_container", container, 1);
			settings.ClickMusic = SubButton<ClickMusic>("btn_music_container", container, 2);
			settings.ClickOrientation = SubButton<ClickOrientation>("btn_reset_container", container, 3);
			settings.ClickCbMode = SubButton<ClickCbMode>("btn_colorblind_container", container, 4);
			settings.ClickCbMode.IconShadoRenderer = settings.ClickCbMode.transform.GetChild(2).GetComponent<SpriteRenderer>();
			settings.ClickAbout = SubButton<ClickAbout>("btn_about_container", container, 5);
			settings.ClickAbout.gameObject.AddComponent<Delayer>();
			settings.ClickAbout.gameObject.AddComponent<PositionAnimator>();
			// Setting 0 is its place in the row, setting 1 the settings button's corner while the about box is open.
			settings.ClickAbout.gameObject.AddComponent<AnchorSized>().AnchorSettings = new[]
			{
				Boot.Build.Anchor(AnchorManager.Anchor.SW, new Vector2(80 + 5 * 120, 80))[0],
				Boot.Build.Anchor(AnchorManager.Anchor.SW, new Vector2(80, 80))[0]
			};

			var panel = Boot.Build.Make("cb_preview_panel", null, new Vector3(0, 120, -5), typeof(ScaleAnimator));
			panel.transform.localScale = Vector3.zero;
			var preview = Boot.Build.Make("cb_preview", panel.transform, typeof(ColorBlindPreview), typeof(PositionAnimator),
				typeof(Delayer)).GetComponent<ColorBlindPreview>();
			preview.PanelScaleAnimator = panel.GetComponent<ScaleAnimator>();
			preview.PositionAnimator = preview.GetComponent<PositionAnimator>();
			preview.Delayer = preview.GetComponent<Delayer>();
			preview.HeaderText = Boot.Build.Make("cb_header", panel.transform, new Vector3(0, 110, 0), typeof(Text)).GetComponent<Text>();
			var solid = PreviewPiece("cb_solid", preview);
			preview.SolidColorAnimator = solid.GetComponent<SpriteColorAnimator>();
			preview.SolidScaleAnimator = solid.GetComponent<ScaleAnimator>();
			preview.SolidPositionAnimator = solid.GetComponent<PositionAnimator>();
			preview.SolidShadow = solid.transform.GetChild(0).GetComponent<SpriteRenderer>();
			var symbol = PreviewPiece("cb_symbol", preview);
			preview.SymbolColorAnimator = symbol.GetComponent<SpriteColorAnimator>();
			preview.SymbolScaleAnimator = symbol.GetComponent<ScaleAnimator>();
			preview.SymbolPositionAnimator = symbol.GetComponent<PositionAnimator>();
			preview.SymbolShadow = symbol.transform.GetChild(0).GetComponent<SpriteRenderer>();
			manager.CbPreview = preview;

			var about = Boot.Build.Sprite("about_box", null, new Vector3(10000, 10000, -5), 800, 500);
			about.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
			manager.AboutBox = about.gameObject.AddComponent<ScaleAnimator>();
			var thanks = Boot.Build.Text("about_text", about.transform, new Vector3(0, 80, -1), "");
			var loader = thanks.gameObject.AddComponent<AboutLoader>();
			loader.ThanksMesh = thanks;
			loader.Lines = new[] { "Hex puzzle", "Turn the rings until every piece is home.", "Thanks for playing." };
			var link = Boot.Build.Text("about_link", about.transform, new Vector3(0, -160, -1), "example.com");
			Boot.Build.Text("about_link_shadow", link.transform, new Vector3(0, -4, 1), "example.com");
			link.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(300, 50);
			var linkText = link.gameObject.AddComponent<LinkText>();
			linkText.Url = "https://example.com/about/";
			linkText.MainColor = link.color;
			linkText.HoverColor = ResourceManager.LighterBlue;
		}

		/// <summary>
		/// A settings sub-button, k places right of the settings button, hidden as Button.Hide leaves it.
		/// </summary>
		private static T SubButton<T>(string name, Transform container, int k) where T : ClickBehaviour
		{
			var button = Boot.Build.Button<T>(name, container, new Vector3(-560 + k * 120, -280, 0), 100, 0.0001f);
			button.GetComponent<Button>().Hide();
			return button;
		}

		/// <summary>
		/// A piece of the preview with its shadow; solid sits right, symbol left.
		/// </summary>
		private static GameObject PreviewPiece(string name, ColorBlindPreview preview)
		{
			var position = name == "cb_solid" ? preview.SolidBasePos : preview.SymbolBasePos;
			var piece = Boot.Build.Sprite(name, preview.transform, position, 160, 160).gameObject;
			piece.AddComponent<SpriteColorAnimator>();
			piece.AddComponent<ScaleAnimator>();
			piece.AddComponent<PositionAnimator>();
			Boot.Build.Sprite(name + "_shadow", piece.transform, new Vector3(0, -6, 1), 160, 160);
			return piece;
		}
	}
}
