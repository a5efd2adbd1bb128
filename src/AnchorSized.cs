/*
 * Sizes and places an anchored object against its container. Resize works out a new Size for each
 * axis in one of two ways: as a fraction of the container's size, or as the size recorded on the
 * first pass times a given proportion. It can also rescale the transform to match. GetReposition
 * takes the base anchor point and moves the center by half of Size, so the object sits inside or
 * outside the anchored edge. Resize checks the Initalized flag that Anchored.Reposition sets, so a
 * Resize before any Reposition captures OriginalSize and OriginalGameObjectScale, and later calls
 * scale from those.
 */
using Torvavan;
using Seldelio = Torvavan.Seldelio;
using UnityEngine;

public class AnchorSized : Anchored {

	public bool AutoScaleGameObject = false;
	public AnchorManager.SizeType SizeTypeX;
	public AnchorManager.SizeType SizeTypeY;
	/// <summary>
	/// Holds the size set up in the editor until the first Resize, then the last computed size;
	/// Resize reads it as the old size for axis ratios before overwriting it.
	/// </summary>
	public Vector2 Size = Vector2.zero;
	public Vector2 OriginalSize = Vector2.zero;
	public Vector3 OriginalGameObjectScale = Vector3.zero;

	public Vector2 Scaling = new Vector2(1,1);
	public AnchorManager.ScalingType ScalingTypeX = AnchorManager.ScalingType.Proportional;
	public AnchorManager.ScalingType ScalingTypeY = AnchorManager.ScalingType.Proportional;

	// Screen Align
	public AnchorManager.AnchorAlign AnchorAlignX
	{
		get { return AnchorSettings[ActiveAnchorSetting].AnchorAlignX; }
		set { AnchorSettings[ActiveAnchorSetting].AnchorAlignX = value; }
	}
		
	// Screen Align
	public AnchorManager.AnchorAlign AnchorAlignY
	{
		get { return AnchorSettings[ActiveAnchorSetting].AnchorAlignY; }
		set { AnchorSettings[ActiveAnchorSetting].AnchorAlignY = value; }
	}

	/// <summary>
	/// Falls back to the manager from Seldelio.Get when no container is set in the inspector, then
	/// registers with it.
	/// </summary>
	private void Awake() {
		if (Container == null) Container = Seldelio.Get.AnchorManager();
		Container.RegisterAnchor(this);
	}
	
	private void Start() {
	}
	
	private void Update() {
	}

	public void OnGUI() {
	}

	public new void OnDrawGizmos() {
		base.OnDrawGizmos();
		Gizmos.DrawWireCube(transform.position, new Vector3(Size.x, Size.y, 1));
	}

	/// <summary>
	/// Each axis first tries the container-relative rule and otherwise the original-size rule; when
	/// the other axis is ProportionalToOtherAxis, that axis is rescaled by the same ratio. Example:
	/// Scaling.x 0.5 with a container 1024 wide gives size.x 512; with Size 256x128 and Y set to
	/// ProportionalToOtherAxis, size.y becomes 128*(512/256) = 256.
	/// </summary>
	public void Resize(Vector2 proportion) {
		var size = Size;

		// Proportional sizing
		if (ScalingTypeX == AnchorManager.ScalingType.Proportional ||
		    (ScalingTypeX == AnchorManager.ScalingType.ProportionalInitOnly && !Initalized)) {
			size.x = Scaling.x*Container.Size.x;
			if (ScalingTypeY == AnchorManager.ScalingType.ProportionalToOtherAxis) {
				size.y = Size.y*(size.x/Size.x);
			}
		} else if (SizeTypeX == AnchorManager.SizeType.Proportional && Initalized) {
			size.x = OriginalSize.x*proportion.x;
			if (ScalingTypeY == AnchorManager.ScalingType.ProportionalToOtherAxis) {
				size.y = OriginalSize.y*proportion.x;
			}
		}

		// The Y pass runs after X, so when both qualify, its ProportionalToOtherAxis value for x
		// replaces the one set above.
		if (ScalingTypeY == AnchorManager.ScalingType.Proportional ||
		    (ScalingTypeY == AnchorManager.ScalingType.ProportionalInitOnly && !Initalized)) {
			size.y = Scaling.y*Container.Size.y;
			if (ScalingTypeX == AnchorManager.ScalingType.ProportionalToOtherAxis) {
				size.x = Size.x*(size.y/Size.y);
			}
		} else if (SizeTypeY == AnchorManager.SizeType.Proportional && Initalized) {
			size.y = OriginalSize.y*proportion.y;
			if (ScalingTypeX == AnchorManager.ScalingType.ProportionalToOtherAxis) {
				size.x = OriginalSize.x*proportion.y;
			}
		}

		// On the first pass the result becomes the reference for later proportion-based sizing.
		if (!Initalized) {
			OriginalSize = size;

			// Auto-scale game object
			if (AutoScaleGameObject) {
				// scaleDiff is old size over new size, so dividing the scale by it multiplies by
				// new/old: Size.x 100 resized to 200 turns a scale of 1 into 2, and z is left
				// alone.
				var scaleDiff = Size;
				scaleDiff.x /= size.x;
				scaleDiff.y /= size.y;
				transform.localScale = new Vector3(transform.localScale.x/scaleDiff.x, transform.localScale.y/scaleDiff.y, transform.localScale.z);
			}

			// Recorded even when auto-scaling is off, so later passes scale from it.
			OriginalGameObjectScale = transform.localScale;
		} else if (AutoScaleGameObject) {
			// Later passes scale from the recorded scale, not the current one, so repeated resizes
			// don't compound: proportion (2,1) on a recorded (1,1) gives (2,1) every time.
			transform.localScale = new Vector3(OriginalGameObjectScale.x*proportion.x, OriginalGameObjectScale.y*proportion.y, OriginalGameObjectScale.z);
		}

		// Written last so the axis ratios above used the previous size.
		Size = size;
	}

	/// <summary>
	/// Inside moves the center half the size toward the container so the object's edge sits on the
	/// anchor, and Outside moves it half past the anchor. Example: anchor x 0, Size.x 200, Left and
	/// Inside give x 100. Left is tested before Right and Bottom before Top, so with both flags set
	/// the first one wins.
	/// </summary>
	public override Vector3 GetReposition() {
	    var reposition = base.GetReposition();

		// Screen Align
        if (AnchorAlignX == AnchorManager.AnchorAlign.Inside) {
			if ((Anchors & AnchorManager.Anchor.Left) == AnchorManager.Anchor.Left) {
				reposition.x += Size.x/2;
			} else if ((Anchors & AnchorManager.Anchor.Right) == AnchorManager.Anchor.Right) {
				reposition.x -= Size.x/2;
			}
		} else if (AnchorAlignX == AnchorManager.AnchorAlign.Outside) {
			if ((Anchors & AnchorManager.Anchor.Left) == AnchorManager.Anchor.Left) {
				reposition.x -= Size.x/2;
			} else if ((Anchors & AnchorManager.Anchor.Right) == AnchorManager.Anchor.Right) {
				reposition.x += Size.x/2;
			}
		}

		// Screen Align
        if (AnchorAlignY == AnchorManager.AnchorAlign.Inside) {
          	if ((Anchors & AnchorManager.Anchor.Bottom) == AnchorManager.Anchor.Bottom) {
				reposition.y += Size.y/2;
			} else if ((Anchors & AnchorManager.Anchor.Top) == AnchorManager.Anchor.Top) {
				reposition.y -= Size.y/2;
			}
        } else if (AnchorAlignY == AnchorManager.AnchorAlign.Outside) {
          	if ((Anchors & AnchorManager.Anchor.Bottom) == AnchorManager.Anchor.Bottom) {
				reposition.y -= Size.y/2;
			} else if ((Anchors & AnchorManager.Anchor.Top) == AnchorManager.Anchor.Top) {
				reposition.y += Size.y/2;
			}
        }

		return reposition;
	}
}
