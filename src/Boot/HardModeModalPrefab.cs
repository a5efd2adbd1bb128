using Torvavan;
using Torvavan.Animators;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The Prefabs/PModalHardMode prefab that GameInterfaceManager instantiates when a win brings the
	/// sixth star: the HardModeUnlockModal over a full-screen fader, the four hard-mode episode
	/// previews whose locks fall away one by one, and the close button. The children sit toward the
	/// camera from the modal's z of 10 so they catch the mouse before the scene.
	/// </summary>
	public static class HardModeModalPrefab
	{
		private static readonly string[] Numerals = { "i", "ii", "iii", "iv" };

		public static Object Build()
		{
			var root = Boot.Build.Modal("hard_mode_modal", typeof(HardModeUnlockModal));
			var modal = root.GetComponent<HardModeUnlockModal>();
			modal.Delayer = root.GetComponent<Delayer>();
			modal.BackgroundFader = root.GetComponentInChildren<Fader>();

			var previews = new ClickEpisodePreview[4];
			for (var i = 0; i < 4; i++)
			{
				var preview = Boot.Build.Button<ClickEpisodePreview>("preview_episode_" + Numerals[i] + "_hard", root.transform,
					new Vector3(-300 + 200 * i, 20, -16), 200, 0.6f);
				preview.EpisodeIndex = i;
				preview.ScaleAnimator = preview.GetComponent<ScaleAnimator>();
				preview.gameObject.AddComponent<MeshColorAnimator>();
				preview.GetComponentInChildren<TextMesh>().text = Numerals[i].ToUpper();
				preview.IconAnimator = preview.transform.GetChild(0).gameObject.AddComponent<SpriteColorAnimator>();
				preview.FrameColorAnimator = Boot.Build.Sprite("frame", preview.transform, new Vector3(0, 0, 0.5f), 210, 210)
					.gameObject.AddComponent<SpriteColorAnimator>();
				preview.LockIcon = Boot.Build.Sprite("lock", preview.transform, new Vector3(0, 0, -3), 60, 60);
				preview.LockScaleAnimator = preview.LockIcon.gameObject.AddComponent<ScaleAnimator>();
				previews[i] = preview;
			}
			modal.E1 = previews[0];
			modal.E2 = previews[1];
			modal.E3 = previews[2];
			modal.E4 = previews[3];

			Boot.Build.Button<ClickModalClose>("btn_modal_close", root.transform, new Vector3(0, -170, -18), 100, 0.6f).HardModeUnlockModal = modal;
			return root;
		}
	}
}
