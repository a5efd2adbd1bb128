/*
 * Positions a GameObject at a point supplied by its container, using one of several named settings
 * that hold the anchor flags, margins and margin types. The forwarding properties read and write
 * the entry at ActiveAnchorSetting, so changing the index switches every one of those values at
 * once. GetReposition computes the target, and Reposition applies it and sets Initalized, which
 * subclasses check to tell the first layout pass from later ones.
 */
using System;
using Torvavan;
using Seldelio = Torvavan.Seldelio;
using UnityEngine;

public class Anchored : MonoBehaviour {
	public AnchorSettings[] AnchorSettings;
	/// <summary>
	/// Not checked against the array; an out-of-range value makes the forwarding properties throw
	/// IndexOutOfRangeException.
	/// </summary>
	public int ActiveAnchorSetting;
	public AnchorContainer Container;

	public AnchorManager.Anchor Anchors
	{
		get { return AnchorSettings[ActiveAnchorSetting].Anchors; }
		set { AnchorSettings[ActiveAnchorSetting].Anchors = value; }
	}
	public Vector2 Margin
	{
		get { return AnchorSettings[ActiveAnchorSetting].Margin; }
		set { AnchorSettings[ActiveAnchorSetting].Margin = value; }
	}
	public AnchorManager.MarginType MarginTypeY
	{
		get { return AnchorSettings[ActiveAnchorSetting].MarginTypeY; }
		set { AnchorSettings[ActiveAnchorSetting].MarginTypeY = value; }
	}
	public AnchorManager.MarginType MarginTypeX
	{
		get { return AnchorSettings[ActiveAnchorSetting].MarginTypeX; }
		set { AnchorSettings[ActiveAnchorSetting].MarginTypeX = value; }
	}
	public Vector2 PixleMargin
	{
		get { return AnchorSettings[ActiveAnchorSetting].PixleMargin; }
		set { AnchorSettings[ActiveAnchorSetting].PixleMargin = value; }
	}

	protected bool Initalized = false;

	public Color DebugColor = Color.yellow;

	private void Awake() {
		if (Container == null) Container = Seldelio.Get.AnchorManager();
		Container.RegisterAnchor(this);
	}

	public void OnDrawGizmosSelected() {
		Gizmos.color = DebugColor;
		Gizmos.DrawWireSphere(transform.position, 20);
		Gizmos.DrawWireSphere(transform.position, 40);
	}
	public void OnDrawGizmos() {
		Gizmos.color = DebugColor;
		Gizmos.DrawWireSphere(transform.position, 20);
	}

	/// <summary>
	/// Starts at the container's point for the anchor flags, keeps this object's own z, then adds
	/// margins. A Percentage margin scales by the container size: Margin.x 0.1 with width 800 adds
	/// 80. Pixel margins are turned into a world offset by the anchor manager and added on top.
	/// </summary>
	public virtual Vector3 GetReposition() {
		var reposition = Container.GetAnchor(Anchors);
		reposition.z = transform.position.z;

		// Margin
		if (Margin != Vector2.zero) {
			// Margin type values other than Absolute and Percentage add nothing on that axis.
			if (MarginTypeX == AnchorManager.MarginType.Absolute) {
				reposition.x += Margin.x;
			} else if (MarginTypeX == AnchorManager.MarginType.Percentage) {
				reposition.x += Margin.x*Container.Size.x;
			}
			
			if (MarginTypeY == AnchorManager.MarginType.Absolute) {
				reposition.y += Margin.y;
			} else if (MarginTypeY == AnchorManager.MarginType.Percentage) {
				reposition.y += Margin.y*Container.Size.y;
			}
		}
		
		// Pixle Margin
		if (PixleMargin != Vector2.zero) {
			reposition += Seldelio.Get.AnchorManager().GetWorldShiftByPixels(PixleMargin);
		}
		
		return reposition;
	}

	public void Reposition() {
		transform.position = GetReposition();
		Initalized = true;
	}

	public void SetActiveAnchorSettings(int index) {
		ActiveAnchorSetting = index;
	}

	/// <summary>
	/// Linear search by name; the first matching entry wins, and no match throws rather than
	/// leaving the old setting active.
	/// </summary>
	public void SetActiveAnchorSettings(string name) {
		for (var i = 0; i < AnchorSettings.Length; i++) {
			if (AnchorSettings[i].Name == name) {
				SetActiveAnchorSettings(i);
				return;
			}
		}
		throw new IndexOutOfRangeException(string.Format("Anchor Setting with name '{0}' not found!", name));
	}
}
