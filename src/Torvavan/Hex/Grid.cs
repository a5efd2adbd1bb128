/*
 * Rectangular grid of GridObject references indexed [x, y], used with the hex neighbour tables in
 * Utils. Set, Pop, Replace and Swap keep each stored object's Parent and XY in step with its cell.
 * Get throws for coordinates outside Width × Height but returns null for an empty cell inside.
 * Row, column and neighbour queries return new collections holding the stored references.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Torvavan.Hex
{
	[Serializable]
	public class Grid : MonoBehaviour
	{
		public int Width;
		public int Height;
		[SerializeField]
		public GridObject[,] ObjectList;

		public Grid(int width = 0, int height = 0, bool autoFill = false)
		{
			Width = width;
			Height = height;
			if (width > 0 && height > 0)
			{
				Init(autoFill);
			}
		}
		
		
		
		public void Clear()
		{
			if (ObjectList != null)
			{
				for (var x = 0; x < Width; x++)
				{
					for (var y = 0; y < Height; y++)
					{
						if(ObjectList[x, y] != null)
						{
							// Only the GameObjects are destroyed; the array entries themselves are
							// left as they are.
							UnityEngine.Object.Destroy(ObjectList[x, y].gameObject);
						}
					}
				}
			}
		}
		
		
		
		
		
		public void Init(bool autoFill = false)
		{
			// Replaces any previous array; without autoFill every cell starts as null.
			ObjectList = new GridObject[Width,Height];
			if (autoFill)
			{
				for (var x = 0; x < Width; x++)
				{
					for (var y = 0; y < Height; y++)
					{
						ObjectList[x, y] = new GridObject(new XY(x, y), this);
					}
				}
			}
		}
		
		////
		////
		//// Accessors
		////
		////
		
		public bool Exists(XY xy)
		{
			return Exists(xy.X, xy.Y);
		}
		
		public bool Exists(int x, int y)
		{
			if(x > -1 && x < Width && y > -1 && y < Height)
			{
				return true;
			}
			return false;
		}
		
		public GridObject Get(XY xy)
		{
			return Get(xy.X, xy.Y);
		}
		
		public GridObject Get(int x, int y)
		{
			
			if(Exists(x, y))
			{	
		   		return ObjectList[x, y];
			}
			throw new System.IndexOutOfRangeException("Grid is smaller than given coords");
		}
		
		public bool IsEmpty(XY xy)
		{
			return IsEmpty(xy.X, xy.Y);
		}
		
		public bool IsEmpty(int x, int y)
		{
			// Throws like Get when the cell lies outside the grid.
			return (Get(x, y) == null);

		}
		
		
		public bool Set(int x, int y, GridObject obj)
		{
			return Set(new XY(x, y), obj);
		}
		
		
		public bool Set(XY xy, GridObject obj)
		{
			if(Exists(xy.X, xy.Y))
			{
				// obj.XY becomes the very XY instance passed in, not a copy. A null obj just
				// empties the cell, and the object's previous cell is not cleared here.
				ObjectList[xy.X, xy.Y] = obj;
				if (obj != null)
				{
					obj.Parent = this;
					obj.XY = xy;
				}
				return true;
			}
			return false;
		}
		
		////
		////
		//// Data function
		////
		////
		
		public GridObject Pop(XY xy)
		{
			return Pop(xy.X, xy.Y);
		}
		
		public GridObject Pop(int x, int y)
		{
			var result = Get(x, y);
			if (result != null)
			{
				// Detaches the object: its Parent and XY are cleared along with the cell.
				result.Parent = null;
				result.XY = null;
				ObjectList[x, y] = null;
			}
		   	return result;
		}
		
		public GridObject Replace(XY xy, GridObject withObj)
		{
			return Replace(xy.X, xy.Y, withObj);
		}
		
		public GridObject Replace(int x, int y, GridObject withObj)
		{
			var result = Pop(x, y);
			Set(x, y, withObj);
		   	return result;
		}
		
		public bool Swap(XY a, int xb, int yb)
		{
			return Swap(a.X, a.Y, xb, yb);
		}
		
		public bool Swap(int xa, int ya, XY b)
		{
			return Swap(xa, ya, b.X, b.Y);
		}
		
		public bool Swap(XY a, XY b)
		{
			return Swap(a.X, a.Y, b.X, b.Y);
		}
		
		public bool Swap(int xa, int ya, int xb, int yb)
		{
			// For example, with A at (0,0) and B at (1,0): Pop takes A, Replace puts A at (1,0)
			// and returns B, and Set puts B at (0,0). Empty cells move as null.
			var a = Pop(xa, ya);
			var b = Replace(xb, yb, a);
			return Set(xa, ya, b);
		}
		
		////
		////
		//// Functional methods
		////
		////
		
		public GridObject[] RowList(XY xy)
		{
			return RowList(xy.Y);
		}
		
		public GridObject[] RowList(int y)
		{
			var result = new GridObject[Width];
			for (var i = 0; i < Width; ++i)
			{
				result[i] = ObjectList[i, y];
			}
			return result;
		}
		
		public GridObject[] ColList(XY xy)
		{
			return ColList(xy.X);
		}
		
		public GridObject[] ColList(int x)
		{
			var result = new GridObject[Height];
			for (var i = 0; i < Height; ++i)
			{
				result[i] = ObjectList[x, i];
			}
			return result;
		}
		
		public List<GridObject> NeighborList(XY xy)
		{
			return NeighborList(xy.X, xy.Y);
		}
		
		public List<GridObject> NeighborList(int x, int y)
		{
			return NeighborList(x, y, false);
		}
		
		public List<GridObject> NeighborList(XY xy, bool excludeNulls)
		{
			return NeighborList(xy.X, xy.Y, excludeNulls);
		}
		
		
		public List<GridObject> NeighborList(int x, int y, bool excludeNulls)
		{
			var result = new List<GridObject>(6);
			// Neighbours come in Direction order. Cells off the grid are skipped, so an edge cell
			// yields fewer than six, and empty cells add null unless excludeNulls is set.
			foreach (var neighbor in Utils.GetNeighborXYMap(x, y))
			{
				if (Exists(neighbor))
				{
					if (!excludeNulls || ObjectList[neighbor.X, neighbor.Y] != null)
					{
						result.Add(ObjectList[neighbor.X, neighbor.Y]);
					}
				}
			}
			return result;
		}
	}
}
