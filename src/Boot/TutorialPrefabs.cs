using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio.Tutorials;
using Torvavan.Seldelio.Tutorials.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Boot
{
	/// <summary>
	/// The Prefabs/Tutorials slides that TutorialManager loads for the first levels of episode I,
	/// one per slide class under the name its class gives: the slide with its element, a hint sprite
	/// (the cursor for 0101) that is off and transparent until the slide displays it, and for the
	/// pre-game 0103 and 0104 the goal and fail texts on the hint. The hints hang below the tracker
	/// they point at, the 0105 one below and right of the pause button.
	/// </summary>
	public static class TutorialPrefabs
	{
		// A hint's Center in half-extents: (1, 3) centres it two half-extents below its anchor.
		static readonly Vector2 Below = new Vector2(1, 3);
		static readonly Vector2 BelowRight = new Vector2(0, 3);

		/// <summary>
		/// The cursor that drags an orange piece around the anchored axis: outline, inner and shadow, each
		/// with its normal and pressed sprite.
		/// </summary>
		public static GameObject Tutorial0101()
		{
			Tutorial0101 slide = Slide<Tutorial0101>("tutorial_0101");
			GameObject go = Boot.Build.Make("tutorial_cursor", slide.transform, new Vector3(0, 0, -2), typeof(Delayer), typeof(ArcPositionAnimator),
				typeof(TutorialCursor));
			TutorialCursor cursor = go.GetComponent<TutorialCursor>();
			cursor.SpriteOutlineAnimator = Faded("cursor_outline", go.transform, new Vector3(0, 0, -1), 90, 96);
			cursor.SpriteOutlineRenderer = cursor.SpriteOutlineAnimator.Renderer;
			cursor.SpriteOutlineNormal = cursor.SpriteOutlineRenderer.sprite;
			cursor.SpriteOutlineDown = Sprite.Create("cursor_outline_down", 90, 96);
			cursor.SpriteInnerAnimator = Faded("cursor_inner", go.transform, Vector3.zero, 90, 96);
			cursor.SpriteInnerRenderer = cursor.SpriteInnerAnimator.Renderer;
			cursor.SpriteInnerNormal = cursor.SpriteInnerRenderer.sprite;
			cursor.SpriteInnerDown = Sprite.Create("cursor_inner_down", 90, 96);
			cursor.SpriteShadowAnimator = Faded("cursor_shadow", go.transform, new Vector3(4, -6, 1), 90, 96);
			cursor.SpriteShadowRenderer = cursor.SpriteShadowAnimator.Renderer;
			cursor.SpriteShadowNormal = cursor.SpriteShadowRenderer.sprite;
			cursor.SpriteShadowDown = Sprite.Create("cursor_shadow_down", 90, 96);
			slide.Element = cursor;
			return slide.gameObject;
		}

		public static GameObject TutorialPre0103()
		{
			return HintSlide<TutorialPre0103, TutorialSpritePre0103>("tutorial_pre0103", (slide, hint) =>
				{ hint.Center = Below; slide.Element = hint; Labels(hint, out slide.GoalText, out slide.FailText); });
		}

		public static GameObject TutorialPre0102()
		{
			return HintSlide<TutorialPre0102, TutorialSpritePre0102>("tutorial_pre0102",
				(slide, hint) => { hint.Center = Below; slide.Element = hint; });
		}

		public static GameObject Tutorial0103()
		{
			return HintSlide<Tutorial0103, TutorialSprite0103>("tutorial_0103", (slide, hint) => { hint.Center = Below; slide.Element = hint; });
		}

		public static GameObject Tutorial0104()
		{
			return HintSlide<Tutorial0104, TutorialSprite0104>("tutorial_0104", (slide, hint) => { hint.Center = Below; slide.Element = hint; });
		}

		public static GameObject Tutorial0105()
		{
			return HintSlide<Tutorial0105, TutorialSprite0105>("tutorial_0105", (slide, hint) => { hint.Center = BelowRight; slide.Element = hint; });
		}

		public static GameObject TutorialPre0104()
		{
			return HintSlide<TutorialPre0104, TutorialSpritePre0104>("tutorial_pre0104", (slide, hint) =>
				{ hint.Center = Below; slide.Element = hint; Labels(hint, out slide.GoalText, out slide.FailText); });
		}

		static T Slide<T>(string name) where T : TutorialSlide
		{
			return Boot.Build.Make(name, null, typeof(T)).GetComponent<T>();
		}

		/// <summary>
		/// A slide with its hint, named after it (hint_pre0102): a 240 by 120 placeholder that its element fades
		/// by its colour animator. Each slide and hint class declares its own fields, which join sets.
		/// </summary>
		static GameObject HintSlide<TSlide, THint>(string name, System.Action<TSlide, THint> join)
			where TSlide : TutorialSlide where THint : TutorialElement
		{
			TSlide slide = Slide<TSlide>(name);
			join(slide, Faded(name.Replace("tutorial", "hint"), slide.transform, new Vector3(0, 0, -2), 240, 120).gameObject.AddComponent<THint>());
			return slide.gameObject;
		}

		/// <summary>
		/// A sprite that is off and transparent, with the colour animator that fades it.
		/// </summary>
		static SpriteColorAnimator Faded(string name, Transform parent, Vector3 localPosition, float width, float height)
		{
			SpriteRenderer sprite = Boot.Build.Sprite(name, parent, localPosition, width, height);
			sprite.color = new Color(1, 1, 1, 0);
			sprite.enabled = false;
			return sprite.gameObject.AddComponent<SpriteColorAnimator>();
		}

		/// <summary>
		/// The goal and fail texts of a pre-game slide, left and right on its hint.
		/// </summary>
		static void Labels(Component hint, out Text goal, out Text fail)
		{
			goal = Label("goal_text", hint.transform, -60);
			fail = Label("fail_text", hint.transform, 60);
		}

		/// <summary>
		/// A transparent text on the hint, with the animator the slide fades it by.
		/// </summary>
		static Text Label(string name, Transform hint, float x)
		{
			Text text = Boot.Build.Make(name, hint, new Vector3(x, 0, -1), typeof(Text), typeof(UiTextColorAnimator)).GetComponent<Text>();
			text.color = new Color(1, 1, 1, 0);
			return text;
		}
	}
}
