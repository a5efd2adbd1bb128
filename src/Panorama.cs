/*
 * Moves an upper and a lower panel together. Show selects anchor setting 1 and eases both with
 * OutQuintic; Hide selects setting 0 and eases both with InQuadric. Both run over speed seconds
 * after delay.
 */
using UnityEngine;
using Torvavan.Animators;

public class Panorama : MonoBehaviour
{
	
	public AnchorSized UpperAnchor;
	public AnchorSized LowerAnchor;
	public PositionAnimator UpperAnimator;
	public PositionAnimator LowerAnimator;

	public void Show(float speed = 0.6f, float delay = 0f)
	{
		// The setting is switched before GetReposition is read, so each animator receives the
		// target read after the switch.
		UpperAnchor.SetActiveAnchorSettings(1);
		LowerAnchor.SetActiveAnchorSettings(1);
        
		UpperAnimator.Play(speed, UpperAnchor.GetReposition(), new Easing(Easings.OutQuintic), delay);
		LowerAnimator.Play(speed, LowerAnchor.GetReposition(), new Easing(Easings.OutQuintic), delay);
	}
    
	public void Hide(float speed = 0.6f, float delay = 0f)
	{
		UpperAnchor.SetActiveAnchorSettings(0);
		LowerAnchor.SetActiveAnchorSettings(0);
        
		UpperAnimator.Play(speed, UpperAnchor.GetReposition(), new Easing(Easings.InQuadric), delay);
		LowerAnimator.Play(speed, LowerAnchor.GetReposition(), new Easing(Easings.InQuadric), delay);
	}
}
