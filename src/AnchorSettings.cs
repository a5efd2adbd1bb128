/*
 * A serializable named preset of anchoring options: anchor flags, per-axis margin type and
 * alignment, and margins in both units and pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class AnchorSettings
{
    public string Name = "Default";
    public AnchorManager.Anchor Anchors;
    public AnchorManager.MarginType MarginTypeY;
    public AnchorManager.MarginType MarginTypeX;
    public AnchorManager.AnchorAlign AnchorAlignX;
    public AnchorManager.AnchorAlign AnchorAlignY;
    public Vector2 Margin = Vector2.zero;
    public Vector2 PixleMargin = Vector2.zero;
}
