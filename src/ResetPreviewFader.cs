/*
 * Turns a level preview into its locked look. FadeToLocked greys the mesh colour, fades the number
 * out, fades the lock in and shrinks the preview. When the shrink ends, _FadeToLocked2 switches to
 * the grey shader and bounces the preview back to 0.8 scale.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class ResetPreviewFader : MonoBehaviour
{
	public MeshColorAnimator ColorAnimator;
	public ScaleAnimator PreviewScaleAnimator;
	public SpriteColorAnimator NumColorAnimator;
	public SpriteColorAnimator LockColorAnimator;
	public SpriteRenderer LevelPreview;
	public Shader ColorShader;
	public Shader GreyShader;

	public static readonly Color GreyNorm = new Color(0.6941f, 0.6941f, 0.6941f, 0.5f);

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void FadeToLocked()
	{
		ColorAnimator.Play(1.4f, GreyNorm);
		PreviewScaleAnimator.Play(0.8f, new Vector3(0.00001f, 0.00001f, 1), new Easing(Easings.RunningStart2), _FadeToLocked2);
		NumColorAnimator.Play(0.7f, new Color(1f, 1f, 1f, 0f));
		LockColorAnimator.Play(0.7f, new Color(1f, 1f, 1f, 0.656f), 0.7f);
	}

	public void _FadeToLocked2()
	{
        // Runs as the shrink callback while the preview is at near-zero scale, so the shader and
        // colour change happens while it is hidden. Reading .material creates a per-renderer
        // instance.
        LevelPreview.material.shader = GreyShader;
		LevelPreview.material.color = new Color(1f, 1f, 1f, 0.6f);
		PreviewScaleAnimator.Play(0.6f, new Vector3(0.8f, 0.8f, 1f), new Easing(Easings.Bounce), 0.2f);
	}
}
