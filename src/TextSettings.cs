/*
 * Named text preset with Set-flagged colour, scale, position (local or not), font size and render
 * switch.
 */
using UnityEngine;

[System.Serializable]
public struct TextSettings {
	public string Name;
	public bool SetColor;
	public Color Color;
	public bool SetScale;
	public Vector3 Scale;
	public bool SetPosition;
	public Vector3 Postition;
	public bool IsPositionLocal;
	public bool SetFontSize;
	public int FontSize;
	public bool SetRenderedEnabled;
	public bool IsRenderedEnabled;
}
