/*
 * Named preset for a star frame, pairing frame and star colours, scales and render switches with
 * Set flags; the shadow has only a render switch.
 */
using UnityEngine;

[System.Serializable]
public struct StarFrameSettings {
	public string Name;
	public bool SetFrameColor;
	public Color FrameColor;
	public bool SetStarColor;
	public Color StarColor;
	public bool SetScale;
	public Vector3 Scale;
	public bool SetStarScale;
	public Vector3 StarScale;
	public bool SetFrameRendered;
	public bool IsFrameRenderedEnabled;
	public bool SetStarRendered;
	public bool IsStarRenderedEnabled;
	public bool SetShadowRendered;
	public bool IsShadowRenderedEnabled;

}
