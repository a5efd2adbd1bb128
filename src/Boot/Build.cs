using System;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;
using UnityEngine;

namespace Boot
{
	/// <summary>
	/// Small helpers the scene and prefab builders share: make an object with its components, a
	/// blank placeholder sprite, an anchor setting, and the objects every scene holds (camera,
	/// anchor manager, resource manager, music manager).
	/// </summary>
	public static class Build
	{
		public static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = localPosition;
			foreach (var type in components) go.AddComponent(type);
			return go;
		}

		public static GameObject Make(string name, Transform parent, params Type[] components)
		{
			return Make(name, parent, Vector3.zero, components);
		}

		/// <summary>
		/// A drawn object: a sprite renderer with a blank placeholder of the given size.
		/// </summary>
		public static SpriteRenderer Sprite(string name, Transform parent, Vector3 localPosition, float width, float height)
		{
			var renderer = Make(name, parent, localPosition, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			renderer.sprite = UnityEngine.Sprite.Create(name, width, height);
			return renderer;
		}

		public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
		{
			var mesh = Make(name, parent, localPosition, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			mesh.text = text;
			return mesh;
		}

		public static AnchorSettings[] Anchor(global::AnchorManager.Anchor anchors, Vector2 margin)
		{
			return new[] { new AnchorSettings { Anchors = anchors, Margin = margin, MarginTypeX = global::AnchorManager.MarginType.Absolute,
				MarginTypeY = global::AnchorManager.MarginType.Absolute } };
		}

		/// <summary>
		/// A button as the Button script reads it: mesh renderer, collider, audio source, the Button,
		/// its click script and a scale animator; children icon, label and, third, the shadow.
		/// </summary>
		public static T Button<T>(string name, Transform parent, Vector3 localPosition, float size, float scale) where T : ClickBehaviour
		{
			var go = Make(name, parent, localPosition, typeof(MeshRenderer), typeof(BoxCollider2D), typeof(AudioSource), typeof(Button), typeof(T),
				typeof(ScaleAnimator));
			go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
			go.transform.localScale = new Vector3(scale, scale, 1);
			Sounds(go.GetComponent<Button>());
			Sprite("icon", go.transform, new Vector3(0, 0, -1), size * 0.6f, size * 0.6f).gameObject.AddComponent<RotationAnimator2D>();
			Text("label", go.transform, new Vector3(0, 0, -2), "");
			Sprite("shadow", go.transform, new Vector3(0, -6, 1), size, size);
			return go.GetComponent<T>();
		}

		/// <summary>
		/// A button's press and release sounds: the two click clips.
		/// </summary>
		public static void Sounds(Button button)
		{
			button.DownSound = Get.SfxClickDown();
			button.UpSound = Get.SfxClickUp();
		}

		/// <summary>
		/// A modal's root, centred, with its script and the scale animator and delayer that the script drives, and
		/// the full-screen fader in front of it; the fader's collider, once the fader shows, keeps clicks from the
		/// scene behind.
		/// </summary>
		public static GameObject Modal(string name, System.Type script)
		{
			var root = Make(name, null, script, typeof(ScaleAnimator), typeof(AnchorContainer), typeof(Delayer));
			root.GetComponent<AnchorContainer>().AnchorSettings = Anchor(global::AnchorManager.Anchor.MiddleCenter, Vector2.zero);
			var fader = Make("modal_fader", root.transform, new Vector3(0, 0, -14),
				typeof(MeshRenderer), typeof(BoxCollider2D), typeof(MeshColorAnimator), typeof(Fader));
			fader.GetComponent<BoxCollider2D>().size = new Vector2(Screen.width, Screen.height);
			fader.GetComponent<BoxCollider2D>().enabled = false;
			fader.GetComponent<MeshRenderer>().sharedMaterial.color = new Color(0, 0, 0, 0);
			return root;
		}

		public static Camera Camera(Color background)
		{
			var camera = Make("Main Camera", null, new Vector3(0, 0, -10), typeof(Camera)).GetComponent<Camera>();
			camera.orthographicSize = Screen.height / 2f;
			camera.backgroundColor = background;
			return camera;
		}

		public static AnchorManager AnchorManager()
		{
			return Make("anchor_manager", null, typeof(AnchorManager)).GetComponent<AnchorManager>();
		}

		public static ResourceManager ResourceManager()
		{
			var res = Make("resource_manager", null, typeof(ResourceManager)).GetComponent<ResourceManager>();
			res.StarFull = UnityEngine.Sprite.Create("star_full", 32, 32);
			res.StarEmpty = UnityEngine.Sprite.Create("star_empty", 32, 32);
			res.AxisSprite = UnityEngine.Sprite.Create("axis", 64, 64);
			res.AxisSpriteShadow = UnityEngine.Sprite.Create("axis_shadow", 64, 64);
			for (var i = 0; i < res.EpisodeSprites.Length; i++) res.EpisodeSprites[i] = UnityEngine.Sprite.Create("episode" + (i + 1), 64, 64);
			for (var i = 0; i < res.NumberSprites.Length; i++) res.NumberSprites[i] = UnityEngine.Sprite.Create("number" + (i + 1), 32, 32);
			for (var i = 0; i < res.ColorBlindSprites.Length; i++) res.ColorBlindSprites[i] = UnityEngine.Sprite.Create("colorblind" + i, 32, 32);
			return res;
		}

		/// <summary>
		/// The music manager with its two players, which it swaps between the parts.
		/// </summary>
		public static MusicManager MusicManager(string name)
		{
			var go = Make(name, null, typeof(AudioSource), typeof(AudioSource), typeof(MusicManager), typeof(MusicManagerVolumeAnimator),
				typeof(MusicManagerPitchAnimator), typeof(Delayer));
			var music = go.GetComponent<MusicManager>();
			music.Players = go.GetComponents<AudioSource>();
			return music;
		}
	}
}
