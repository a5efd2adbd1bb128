/*
 * Serializable named preset for an expandable hex widget. Each value sits beside a Set boolean, so
 * one preset can mark which body, frame and shadow colours, render switches, width, position and
 * collider states it carries.
 */
using UnityEngine;

[System.Serializable]
public struct HexpandableSettings {
	public string Name;
	public bool SetBodyColor;
	public Color BodyColor;
	public bool SetFrameColor;
	public Color FrameColor;
	public bool SetShadowColor;
	public Color ShadowColor;
	public bool SetScale;
	public Vector3 Scale;
	public bool SetBodyRendered;
	public bool IsBodyRenderedEnabled;
	public bool SetFrameRendered;
	public bool IsFrameRenderedEnabled;
	public bool SetShadowRendered;
	public bool IsShadowRenderedEnabled;
	public bool SetExpandedWidth;
	public float ExpandedWidth;
	public bool SetPosition;
	public Vector3 Postition;
	public bool IsPositionLocal;
	public bool SetContractedCollider;
	public bool IsContractedColliderEnabled;
	public bool SetExpandedCollider;
	public bool IsExpandedColliderEnabled;
}
