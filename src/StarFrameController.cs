/*
 * Switches a star frame, its inner star and shadow between four inspector-configured looks, either
 * instantly or by animating scale first and applying the rest on completion. The win animations
 * reveal the star only when GotStar is true, timing its bounce, sound, particle burst and fade to
 * white from one delay.
 */
using Torvavan;
using Assets.Torvavan.Seldelio;
using UnityEngine;
using Torvavan.Animators;
using Torvavan.Seldelio;
using Torvavan.Seldelio.Models;

public class StarFrameController : MonoBehaviour
{

	/// <summary>
	/// Values double as indices into Settings, so the array must hold PreScramble, InPlay, Win and
	/// Hidden at 0 to 3.
	/// </summary>
	public enum Setting
	{
		PreScramble,
		InPlay,
		Win,
		Hidden
	}
	
	private SpriteRenderer			_spriteRenderer;
	public SpriteRenderer			SpriteRenderer
	{
		get { return _spriteRenderer ?? (_spriteRenderer = GetComponent<SpriteRenderer>()); }
	}
	
	public SpriteRenderer			Shadow;
	
	private ScaleAnimator			_scaleAnimator;
	public ScaleAnimator			ScaleAnimator
	{
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
	}
	
	private SpriteColorAnimator		_spriteColorAnimator;
	public SpriteColorAnimator		SpriteColorAnimator
	{
		get { return _spriteColorAnimator ?? (_spriteColorAnimator = GetComponent<SpriteColorAnimator>()); }
	}
	
	private Star 					_star;
	public Star						Star
	{
		get { return _star ?? (_star = GetComponentInChildren<Star>()); }
	}
	
	private ParticleSystem			_starburst;
	public ParticleSystem			Starburst
	{
		get { return _starburst ?? (_starburst = GetComponentInChildren<ParticleSystem>()); }
	}
	
	public StarFrameSettings[] 		Settings;
	
	public bool						GotStar = false;
	
	private Delayer	_delayer;
	public Delayer	Delayer
	{
		get { return _delayer ?? (_delayer = GetComponent<Delayer>()); }
	}
	/// <summary>
	/// Applies the first entry whose Name matches; an unknown name changes nothing.
	/// </summary>
	public void ApplySetting(string settingsName)
	{
		foreach (StarFrameSettings item in Settings)
		{
			if (item.Name == settingsName)
			{
				ApplySetting(item);
				return;
			}
		}
	}

	public void ApplySetting(int index)
	{
		ApplySetting(Settings[index]);
	}
	
	/// <summary>
	/// Each Set flag gates its own property, so a setting can leave any part untouched.
	/// </summary>
	public void ApplySetting(StarFrameSettings settings)
	{
		if (settings.SetFrameRendered)
			SpriteRenderer.enabled = settings.IsFrameRenderedEnabled;
		
		if (settings.SetFrameColor)
			SpriteRenderer.color = settings.FrameColor;
		
		if (settings.SetScale)
			this.transform.localScale = settings.Scale;
		
		
		if (settings.SetStarRendered)
			Star.GetComponent<Renderer>().enabled = settings.IsStarRenderedEnabled;
		
		if (settings.SetShadowRendered)
			Shadow.enabled = settings.IsShadowRenderedEnabled;
		
		if (settings.SetStarColor)	
			Star.ColorAnimator.Renderer.color = settings.StarColor;
		
		if (settings.SetStarScale)
			Star.transform.localScale = settings.StarScale;
	}
	
	
	public void SetHidden()
	{
		ApplySetting((int)Setting.Hidden);
	}
	
	public void AnimateHidden(float delay = 0)
	{
		// Scales down to the Hidden scale, then applies the full Hidden setting when the animation
		// ends.
		ScaleAnimator.Play(0.4f, Settings[(int)Setting.Hidden].Scale, new Easing(Easings.RunningStart2), delay, SetHidden);
	}
	
	public void SetPreScramble()
	{
		ApplySetting((int)Setting.PreScramble);
	}
	
	/// <summary>
	/// Only turns the renderer on, hides the shadow and bounces to the PreScramble scale; the other
	/// PreScramble fields are not applied.
	/// </summary>
	public void AnimatePreScramble(float delay = 0)
	{
		this.GetComponent<Renderer>().enabled = true;
		
		Shadow.enabled = false;
		
		ScaleAnimator.Play(0.4f, Settings[(int)Setting.PreScramble].Scale, new Easing(Easings.Bounce), delay);
	}
	
	public void SetInPlay()
	{
		ApplySetting((int)Setting.InPlay);
	}
	
	/// <summary>
	/// Animates to the InPlay scale and applies the rest of InPlay on completion.
	/// </summary>
	public void AnimateInPlay()
	{
		ScaleAnimator.Play(0.3f, Settings[(int)Setting.InPlay].Scale, new Easing(Easings.RunningStart2), SetInPlay);
	}

	public void SetWin()
	{
		ApplySetting((int)Setting.Win);
	}
	
	/// <summary>
	/// Snaps to the Win scale and fades the frame in from the Win frame colour at zero alpha.
	/// </summary>
	public void AnimShowStarFrame(float speed = 0.4f, float delay = 0)
	{
		this.GetComponent<Renderer>().enabled = true;
		
		this.transform.localScale = Settings[(int)Setting.Win].Scale;
		
		SpriteColorAnimator.Renderer.color = new Color(Settings[(int)Setting.Win].FrameColor.r, Settings[(int)Setting.Win].FrameColor.g,  Settings[(int)Setting.Win].FrameColor.b, 0);
		SpriteColorAnimator.Play(speed, Settings[(int)Setting.Win].FrameColor, delay);
	}
	
	public void AnimShowStar(float speed = 0.6f, float delay = 0, float pitch = 1)
	{
		if (GotStar)
		{
			Star.ColorAnimator.Renderer.color = Settings[(int)Setting.Win].StarColor;
			Star.GetComponent<Renderer>().enabled = true;
			
			Shadow.enabled = true;
			
			Star.ScaleAnimator.Play(speed, Settings[(int)Setting.Win].StarScale, new Easing(Easings.Bounce), delay);

			if(!Globals.IsSoundMute)
			{
				Star.AudioSource.pitch = pitch;
				// Sound and burst start 0.3 before the bounce ends, e.g. speed 0.6 and delay 0.5
				// give 0.8; the white fade starts 1 after it ends, at 2.1.
				Star.AudioSource.PlayDelayed(delay + speed - 0.3f);
			}
			
			Delayer.DelayedCall(delay + speed - 0.3f, Starburst.Play);
			
			Star.ColorAnimator.Play(2, Color.white, new Easing(Easings.Linear), delay + speed + 1);
		}
	}

	public void AnimateWin(float delay = 0, float starDelay = 0)
	{
		this.GetComponent<Renderer>().enabled = true;

		ScaleAnimator.Play(0.4f, Settings[(int)Setting.Win].Scale, new Easing(Easings.Bounce), delay);

		if (GotStar)
		{
			Star.ColorAnimator.Renderer.color = Settings[(int)Setting.Win].StarColor;
			Star.GetComponent<Renderer>().enabled = true;
			
			Shadow.enabled = true;
			
			// The star waits 2 past delay plus starDelay, the burst 2.1 and the white fade 3.
			Star.ScaleAnimator.Play(0.6f, Settings[(int)Setting.Win].StarScale, new Easing(Easings.Bounce), delay + starDelay + 2);

			if(!Globals.IsSoundMute)
			{
				// Pitch rises with the stagger, e.g. delay 0 and starDelay 0.4 give 1.1, so later
				// stars sound higher.
				Star.AudioSource.pitch = 1f +  (delay + starDelay) / 4f;
				Star.AudioSource.PlayDelayed(delay + starDelay + 2);
			}
			
			Star.ColorAnimator.Play(2, Color.white, new Easing(Easings.Linear), delay + starDelay + 3);
			
			Delayer.DelayedCall(delay+starDelay+2.1f, Starburst.Play);

		}
	}
}
