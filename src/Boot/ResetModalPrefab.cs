using Torvavan;
using Torvavan.Animators;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// The Prefabs/PModalCanvas prefab that ClickOrientation instantiates to ask before progress is
	/// reset: the ResetModal over a full-screen fader, six stars that fall from their slots, the level 3 and level 2
	/// previews that fade to locked, and the OK and Cancel buttons. The children sit toward the
	/// camera from the modal's z of 10 so they catch the mouse before the menu.
	/// </summary>
	public static class ResetModalPrefab
	{
		public static Object Build()
		{
			var root = Boot.Build.Modal("reset_modal", typeof(ResetModal));
			var modal = root.GetComponent<ResetModal>();
			modal.Delayer = root.GetComponent<Delayer>();
			modal.BackgroundFader = root.GetComponentInChildren<Fader>();

			modal.Stars = new ResetStarfall[6];
			for (var i = 0; i < modal.Stars.Length; i++)
			{
				// The star falls to (0, -60, -3) in its slot, so it sits at the slot's origin.
				var slot = Boot.Build.Make("reset_star" + (i + 1), root.transform, new Vector3(250 - i * 100, 140, -16));
				var star = Boot.Build.Sprite("star", slot.transform, Vector3.zero, 64, 64).gameObject;
				star.AddComponent<SpriteColorAnimator>();
				star.AddComponent<PositionAnimator>();
				star.AddComponent<Animator>();
				modal.Stars[i] = star.AddComponent<ResetStarfall>();
				modal.Stars[i].ShadowAnimator = Boot.Build.Sprite("shadow", star.transform, new Vector3(0, -4, 1), 64, 64)
					.gameObject.AddComponent<SpriteColorAnimator>();
			}
			modal.ResetLevel3 = Preview("reset_level3", root.transform, new Vector3(150, 10, -16));
			modal.ResetLevel2 = Preview("reset_level2", root.transform, new Vector3(-150, 10, -16));

			Boot.Build.Button<ClickModalOk>("btn_modal_ok", root.transform, new Vector3(120, -170, -18), 100, 0.6f).ResetModal = modal;
			Boot.Build.Button<ClickModalCancel>("btn_modal_cancel", root.transform, new Vector3(-120, -170, -18), 100, 0.6f).ResetModal = modal;
			return root;
		}

		/// <summary>
		/// A level preview in its frame, with its number and the lock that fades in over it.
		/// </summary>
		private static ResetPreviewFader Preview(string name, Transform parent, Vector3 localPosition)
		{
			var fader = Boot.Build.Make(name, parent, localPosition, typeof(MeshRenderer), typeof(MeshColorAnimator),
				typeof(ResetPreviewFader)).GetComponent<ResetPreviewFader>();
			fader.ColorAnimator = fader.GetComponent<MeshColorAnimator>();
			fader.LevelPreview = Boot.Build.Sprite("preview", fader.transform, new Vector3(0, 0, -1), 160, 160);
			fader.LevelPreview.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			fader.PreviewScaleAnimator = fader.LevelPreview.gameObject.AddComponent<ScaleAnimator>();
			fader.NumColorAnimator = Boot.Build.Sprite("number", fader.transform, new Vector3(0, -100, -1), 32, 32)
				.gameObject.AddComponent<SpriteColorAnimator>();
			var padlock = Boot.Build.Sprite("lock", fader.transform, new Vector3(0, 0, -2), 48, 48);
			padlock.color = new Color(1, 1, 1, 0);
			fader.LockColorAnimator = padlock.gameObject.AddComponent<SpriteColorAnimator>();
			fader.ColorShader = Shader.Find("Sprites/Default");
			fader.GreyShader = Shader.Find("Sprites/Grey");
			return fader;
		}
	}
}
