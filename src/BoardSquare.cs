/*
 * A grid cell component whose ScaleAnimator property finds the attached ScaleAnimator on first use
 * and caches it.
 */
using UnityEngine;
using Torvavan.Hex;
using Torvavan.Animators;

public class BoardSquare : GridObject
{
	private ScaleAnimator _scaleAnimator;

	public ScaleAnimator ScaleAnimator {
		get {
			if (this._scaleAnimator == null) {
				this._scaleAnimator = GetComponent<ScaleAnimator> ();
			}
			return this._scaleAnimator;
		}
	}

    public BoardSquare()
    {

    }
}
