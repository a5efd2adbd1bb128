/*
 * Named icon preset; each Set flag marks whether its paired value is used.
 */
using UnityEngine;

[System.Serializable]
public struct IconSettings {
	public string Name;
	public bool SetColor;
	public Color Color;
	public bool SetScale;
	public Vector3 Scale;
	public bool SetRenderedEnabled;
	public bool IsRenderedEnabled;
}
