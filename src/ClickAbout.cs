using UnityEngine;
using Torvavan;
using Torvavan.Animators;
using Torvavan.Seldelio;

public class ClickAbout : MenuClickBehaviour {

	public ScaleAnimator _scaleAnimator;
	/// <summary>
	/// The component is looked up on first read and cached. A value assigned to the public field in
	/// the inspector is used as is.
	/// </summary>
	public ScaleAnimator ScaleAnimator {
		get {
			if (_scaleAnimator == null) _scaleAnimator = GetComponent<ScaleAnimator>();
			return _scaleAnimator;
		}
	}

	private Delayer _delayer;
	public Delayer Delayer {
		get {
			if (_delayer == null) _delayer = GetComponent<Delayer>();
			return _delayer;
		}
	}

	private PositionAnimator _positionAnimator;
	public PositionAnimator PositionAnimator {
		get {
			if (_positionAnimator == null) _positionAnimator = GetComponent<PositionAnimator>();
			return _positionAnimator;
		}
	}
	
	private AnchorSized _anchored;
	public AnchorSized Anchored {
		get {
			if (_anchored == null) _anchored = GetComponent<AnchorSized>();
			return _anchored;
		}
	}
	Vector3 SizeBeforeAnim = Vector3.one;
	public override void OnLeftClick() {
		// The click toggles: the current menu state decides whether the close or the open
		// transition runs.
		if (Get.MM ().State == MenuState.AboutMenu) {
			Get.MM ().TrasitionAboutClose ();
		} else {
			Get.MM ().TrasitionAbout ();
		}
	}
	
	public override void OnMiddleClick() {
		// unused
	}
	
	public override void OnRightClick() {
		// unused
	}

	public override void StateDown() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIDown);
	}
	
	public override void StateHover() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnIOver);
	}
	
	public override void StateNormal() {
		GetComponent<Renderer>().material.SetColor("_Color", Get.BtnINorm);
	}

	public void AnimateToNewPos() {
		Button.Disable();
		// Only the 0.6 s move carries the DoneAnimating callback, so the button comes back when
		// the slide ends.
		PositionAnimator.Play(0.6f, Anchored.GetReposition(), Torvavan.Animators.Easings.OutQuintic, DoneAnimating);
		ScaleAnimator.Effect(0.4f, new Vector3(0.8f, 0.8f, 1), Torvavan.Animators.Effects.BellCurve);
	}

	public void DoneAnimating() {
		Button.Enable();
		// Forces a fixed 0.6 scale, whatever scale the pulse left behind.
		transform.localScale = new Vector3(0.6f, 0.6f, 1);
	}
}
