/*
 * Places a goal text label in two layouts: a large white pre-scramble layout, moved left more as
 * the text gets longer, and a smaller normal layout reached by animating scale, colour and
 * position. TransitionToHidden shrinks the label, then turns its renderer off.
 */
using UnityEngine;

using Torvavan.Animators;

public class GoalControler : MonoBehaviour
{
	private ScaleAnimator _scaleAnimator; public ScaleAnimator ScaleAnimator{get{return this._scaleAnimator??(this._scaleAnimator=GetComponent<ScaleAnimator>());}}
	private PositionAnimator _positionAnimator; public PositionAnimator PositionAnimator{get{return this._positionAnimator??(this._positionAnimator=GetComponent<PositionAnimator>());}}
	private MeshColorAnimator _colorAnimator; public MeshColorAnimator ColorAnimator{get{return this._colorAnimator??(this._colorAnimator=GetComponent<MeshColorAnimator>());}}
	private TextMesh _textMesh; public TextMesh TextMesh{get{return this._textMesh??(this._textMesh=GetComponent<TextMesh>());}}

	public Vector3 PrescrambleScale = new Vector3(18f, 18f, 1f);
	public Vector3 NormalScale = new Vector3(10f, 10f, 1f);
	public Vector3 PrescramblePosBase = new Vector3(110f, 1f, 0f);
	public Vector3 NormalPosBase = new Vector3(154f, 8f, 0f);
	/// <summary>
	/// Indexed by text length minus one, so texts of 1 to 9 characters map to entries 0 to 8.
	/// </summary>
	public float[] PrescrambleXShift = new float[]{0f, -10f, -20f, -25f, -30f, -35f, -40f, -45f, -50f};

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetPreScrambleMode()
	{
		int textLength = this.TextMesh.text.Length-1;
		this.transform.localScale = this.PrescrambleScale;
		// Example: the text "12" gives index 1 and a shift of -10, so x becomes 100.
		this.transform.localPosition = this.PrescramblePosBase + new Vector3(this.PrescrambleXShift[textLength], 0f, 0f);
		this.TextMesh.color = Color.white;
		this.ColorAnimator.Renderer.material.color = Color.white;
	}

	public void TransitionToNormal(float speed = 0.6f)
	{
		this.ScaleAnimator.Play(speed, NormalScale, new Easing(Easings.Smooth));
		this.ColorAnimator.Play(speed, ResourceManager.LighterBlue);
		this.PositionAnimator.PlayLocal(speed, NormalPosBase, new Easing(Easings.Smooth), this._DoneNormal);
	}

	public void _DoneNormal()
	{
	}

	public void TransitionToHidden(float speed = 0.6f)
	{
		this.ScaleAnimator.Play(speed, new Vector3(0.0001f, 0.0001f, 1f), new Easing(Easings.RunningStart2), this._DoneHidden);
	}
	
	/// <summary>
	/// Runs after the shrink animation, so the label disappears only once it is nearly invisible.
	/// </summary>
	public void _DoneHidden()
	{
		this.GetComponent<Renderer>().enabled = false;
	}
}
