/*
 * Drives one star badge made of four renderers: the star, a shadow, an icon and a text. SetFull
 * and SetEmpty swap the star sprite, recolour star, text and icon, and turn every renderer on,
 * except that SetEmpty leaves the shadow off. Hide turns all four off. The Renderer and
 * ScaleAnimator properties fetch components on this object once and cache them.
 */
using UnityEngine;
using Torvavan.Animators;

public class PreScrambleStar : MonoBehaviour {
	public Sprite StarEmpty;
	public Sprite StarFull;
	public SpriteRenderer Shadow;
	public SpriteRenderer Icon;
	public ScaleAnimator IconScaleAnimator;
	public TextMesh Text;
	public ScaleAnimator TextScaleAnimator;
	public Color FullColor;
	public Color EmptyColor;
	public Color FullIconColor;
	public Color EmptyIconColor;

	private SpriteRenderer _renderer;
	public SpriteRenderer Renderer
	{
		get
		{
			if (_renderer != null)
			{
				return _renderer;
			}
			// The explicit cast throws if this object's Renderer is not a SpriteRenderer.
			_renderer = (SpriteRenderer)GetComponent<Renderer>();
			return _renderer;
		}
	}

	private ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator
	{
		get
		{
			return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>());
		}
	}

	public void SetFull()
	{
		Renderer.sprite = StarFull;
		Renderer.color = FullColor;
		Text.color = FullColor;
		Icon.color = FullIconColor;
		Renderer.GetComponent<Renderer>().enabled = true;
		Shadow.GetComponent<Renderer>().enabled = true;
		Text.GetComponent<Renderer>().enabled = true;
		Icon.GetComponent<Renderer>().enabled = true;
	}
	
	public void SetEmpty()
	{
		Renderer.sprite = StarEmpty;
		Renderer.color = EmptyColor;
		Text.color = EmptyColor;
		Icon.color = EmptyIconColor;
		Renderer.GetComponent<Renderer>().enabled = true;
		Shadow.GetComponent<Renderer>().enabled = false;
		Text.GetComponent<Renderer>().enabled = true;
		Icon.GetComponent<Renderer>().enabled = true;
	}

	public void Hide()
	{
		Renderer.GetComponent<Renderer>().enabled = false;
		Shadow.GetComponent<Renderer>().enabled = false;
		Text.GetComponent<Renderer>().enabled = false;
		Icon.GetComponent<Renderer>().enabled = false;
	}

}
