/*
 * Loops an animated tutorial sprite over a board object until it is hidden. Display anchors the
 * sprite, starts the Animator and stamps three times. FixedUpdate then moves State from Pausing to
 * Fading after 6 s and to Waiting after 7.2 s with the animation stopped, then runs Display again
 * at 8 s.
 */
using Torvavan.Seldelio;
using Torvavan.Seldelio.Tutorials.Elements;
using UnityEngine;

public class TutorialSprite0101 : TutorialElement
{
	public enum TutorialState {
		Disabled,
		Hidden,
		Playing,
		Pausing,
		Fading,
		Waiting
	}

	public TutorialState State = TutorialState.Hidden;

	private SpriteRenderer _spriteRenderer;
	private SpriteRenderer spriteRenderer {
		get { return _spriteRenderer ?? (_spriteRenderer = (SpriteRenderer) GetComponent<Renderer>()); }
	}

	private Animator _animator;
	private Animator animator {
		get { return _animator ?? (_animator = GetComponent<Animator>()); }
	}

	public Vector2 Center;

	public GameObject AnchoredToObject;

	public float FadeOutAt;
	public float ResetAt;
	public float RestartAt;

	void Start() {
		animator.StopPlayback();
		animator.SetBool("Running", false);
	}

	void FixedUpdate() {
		// The Waiting check runs first, so a state set by a later check in the same step is acted
		// on in a later step at the earliest.
		if (State == TutorialState.Waiting && Time.time > RestartAt) {
			Display();
		}

		if (State == TutorialState.Fading && Time.time > ResetAt) {
			animator.SetBool("Running", false);
			State = TutorialState.Waiting;
		}

		if (State == TutorialState.Pausing && Time.time > FadeOutAt) {
			State = TutorialState.Fading;
			Torvavan.Common.P("I HOPE THIS IS NOT BEING USED ANYWHERE!!!!!!!!!");
		}
	}

	public override void Display() {
		spriteRenderer.color = new Color(1, 1, 1, 1);

		Position(AnchoredToObject);
		GetComponent<Renderer>().enabled = true;

		animator.SetBool("Running", true);
		FadeOutAt = Time.time + 6f;
		ResetAt = FadeOutAt + 1.2f;
		RestartAt = Time.time + 8f;
		State = TutorialState.Pausing;
	}

	public override void Position(GameObject obj) {
		AnchoredToObject = obj;

		//Scale the square to match the board.
		transform.localScale = Get.GM().CurrentBoard.transform.localScale;

		//Position the square to the correct spot.
		Vector3 extents = spriteRenderer.sprite.bounds.extents;

		// The offset is extents times (1 - Center) times scale: Center (1, 1) gives none, while
		// (0, 0) with extents (2, 1) at scale 0.5 gives (1, 0.5). Scale here is copied from the
		// board, not multiplied.
		Vector3 pos = obj.transform.position + new Vector3(
			(extents.x - Center.x * extents.x) * transform.localScale.x,
			(extents.y - Center.y * extents.y) * transform.localScale.y,
				0);

		pos.z = transform.position.z;

		transform.position = pos;
	}

	public override void Hide() {
		GetComponent<Renderer>().enabled = false;
		animator.SetBool("Running", false);
		State = TutorialState.Hidden;
	}
}
