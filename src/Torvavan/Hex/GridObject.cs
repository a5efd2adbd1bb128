/*
 * Component that records which Grid holds it and at which cell; Grid.Set and Grid.Pop keep both
 * fields updated.
 */
using System;
using UnityEngine;

namespace Torvavan.Hex
{
	[Serializable]
	public class GridObject : MonoBehaviour
	{
		public Grid Parent;
		[SerializeField]
		public XY XY;
		
		public GridObject() : this (new XY(0,0), null) {}
		
		public GridObject(XY xy, Grid parent)
		{
			this.XY = xy;
			this.Parent = parent;
		}
	}
}
