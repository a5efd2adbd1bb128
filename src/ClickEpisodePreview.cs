/*
 * A hard-mode episode preview that plays an unlock animation. The frame and icon fade to white,
 * the lock icon shrinks to nothing and the button pulses, while its mesh flashes toward white and
 * then settles back on the episode color. Every color read uses the hard-mode slot, EpisodeIndex +
 * 4.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;

public class ClickEpisodePreview : MenuClickBehaviour {
	public ScaleAnimator LockScaleAnimator;
	public SpriteColorAnimator IconAnimator;
	public SpriteColorAnimator FrameColorAnimator;

	public SpriteRenderer LockIcon;

	public ScaleAnimator ScaleAnimator;
	
	public AnchorSized _anchored;
	public AnchorSized Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<AnchorSized>();
			return _anchored;
		}
	}

	public MeshColorAnimator _meshColorAnimator;
	public MeshColorAnimator MeshColorAnimator {
		get {
			if (_meshColorAnimator == null) _meshColorAnimator = GetComponent<MeshColorAnimator>();
			return _meshColorAnimator;
		}
	}

	public int EpisodeIndex;

	public void AnimateUnlock() {
		StateNormal ();

		FrameColorAnimator.Play (0.6f, Color.white);
		IconAnimator.Play (0.8f, Color.white);
		// The mesh goes 60% of the way to white first: a pure red (1, 0, 0) becomes (1, 0.6, 0.6).
		// The callback then fades it to the plain episode color in 0.3 s.
		MeshColorAnimator.Play(0.6f, Color.Lerp(ResourceManager.EpisodeColors[EpisodeIndex + 4], Color.white, 0.6f), _AnimateColor);
		LockScaleAnimator.Play (0.6f, Vector3.zero, Torvavan.Animators.Easings.RunningStart2);
		ScaleAnimator.Effect (0.3f, new Vector3 (0.5f, 0.5f, 1), Torvavan.Animators.Effects.BellCurve, 0.5f);

		Object star = Resources.Load ("Prefabs/PSingleStarburst");

	}
	
	public void _AnimateColor() {
		MeshColorAnimator.Play(0.3f, ResourceManager.EpisodeColors[EpisodeIndex + 4]);
	}
	
	public override void OnLeftClick() {
		// empty
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}

	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", ResourceManager.EpisodeDownColors[EpisodeIndex + 4]);
	}
}
