/*
 * Assembles the main_menu scene top to bottom. The shared managers come first, then the main menu
 * container and everything inside it, then the menu manager. The menu manager gets the container's
 * position animator and a wait icon, and is passed, with the play and settings buttons, to
 * LevelChoiceBuilder and SettingsMenuBuilder. Titles and buttons start at a scale of 0.0001 with
 * scale animators, so they stay invisible until animated.
 */
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The main_menu scene: the menu manager, the anchor manager, the title texts and the play,
	/// settings and quit buttons in the main menu container, and the music and resource managers.
	/// The menu manager comes after the buttons, so their Start (which ties each Button to its click
	/// script) runs before the manager's Start uses them.
	/// </summary>
	public static class MainMenuScene
	{
		public static void Build()
		{
			Boot.Build.Camera(Color.black);
			Boot.Build.AnchorManager();
			Boot.Build.ResourceManager();
			Boot.Build.MusicManager("music_manager");

			var container = Boot.Build.Make("main_menu_container", null, typeof(AnchorContainer), typeof(PositionAnimator));
			container.GetComponent<AnchorContainer>().AnchorSettings = Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, Vector2.zero);

			var title = Boot.Build.Text("txt_title", container.transform, new Vector3(0, 160, 0), "title");
			// The shadow is a child of the title, 4 lower and behind it on z, so it moves and
			// scales with the title.
			Boot.Build.Text("title_shadow", title.transform, new Vector3(0, -4, 1), "title");
			Boot.Build.Sprite("beta_label", title.transform, new Vector3(180, 40, -1), 60, 30);
			var version = Boot.Build.Text("txt_version", container.transform, new Vector3(0, 90, 0), "");
			var brand = Boot.Build.Text("txt_torvavan", container.transform, new Vector3(0, -300, 0), "torvavan");
			// Each of the three texts gets a ScaleAnimator and starts almost at zero scale.
			foreach (var text in new Component[] { title, version, brand })
			{
				text.gameObject.AddComponent<ScaleAnimator>();
				text.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
			}

			var play = Boot.Build.Button<ClickPlay2>("btn_play", container.transform, new Vector3(0, -40, 0), 200, 0.0001f);
			// Setting 0 centres play 40 below the middle; settings 1 to 3 all park it in the
			// top-left corner, 90 in from each edge.
			play.gameObject.AddComponent<AnchorSized>().AnchorSettings = new[]
			{
				Boot.Build.Anchor(AnchorManager.Anchor.MiddleCenter, new Vector2(0, -40))[0],
				Boot.Build.Anchor(AnchorManager.Anchor.NW, new Vector2(90, -90))[0],
				Boot.Build.Anchor(AnchorManager.Anchor.NW, new Vector2(90, -90))[0],
				Boot.Build.Anchor(AnchorManager.Anchor.NW, new Vector2(90, -90))[0]
			};
			play.gameObject.AddComponent<Delayer>();
			play.gameObject.AddComponent<PositionAnimator>();
			play.gameObject.AddComponent<Bouncer>();
			// Play uses the same click clips whether expanded or not, as settings does below.
			play.DownSound = play.ExpandedDownSound = Get.SfxClickDown();
			play.UpSound = play.ExpandedUpSound = Get.SfxClickUp();

			var settings = Boot.Build.Button<ClickSettings2>("btn_settings", container.transform, new Vector3(-560, -280, 0), 100, 0.0001f);
			// Both settings keep the settings button in the bottom-left corner, 80 in from each
			// edge.
			settings.gameObject.AddComponent<Anchored>().AnchorSettings = new[]
			{
				Boot.Build.Anchor(AnchorManager.Anchor.SW, new Vector2(80, 80))[0],
				Boot.Build.Anchor(AnchorManager.Anchor.SW, new Vector2(80, 80))[0]
			};
			settings.gameObject.AddComponent<Delayer>();
			settings.gameObject.AddComponent<PositionAnimator>();
			settings.DownSound = settings.ExpandedDownSound = Get.SfxClickDown();
			settings.UpSound = settings.ExpandedUpSound = Get.SfxClickUp();

			Boot.Build.Button<ClickQuit>("btn_quit", container.transform, new Vector3(560, -280, 0), 100, 0.0001f);

			// The menu manager is made only after the play and settings buttons, which the two
			// builders below need alongside it.
			var manager = Boot.Build.Make("menu_manager", null, typeof(MenuManager), typeof(Delayer),
				typeof(BackgroundColorAnimator)).GetComponent<MenuManager>();
			manager.MainMenuPositionAnimator = container.GetComponent<PositionAnimator>();
			manager.WaitIcon = Boot.Build.Sprite("wait_icon", null, new Vector3(0, 0, -5), 48, 48).gameObject.AddComponent<SpriteColorAnimator>();
			LevelChoiceBuilder.Build(container, play, manager);
			SettingsMenuBuilder.Build(container.transform, settings, manager);

			// The message box sits 200 below the centre, with its text as an empty child.
			var messageBox = Boot.Build.Make("message_box", null, new Vector3(0, -200, -20), typeof(MessageBox));
			Boot.Build.Text("message_text", messageBox.transform, Vector3.zero, "");
		}
	}
}
