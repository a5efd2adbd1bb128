/*
 * Hex-grid helpers for columns of offset height: neighbour delta tables chosen by column parity,
 * neighbour coordinates and directions, direction rotation and list shuffling. It also defines XY,
 * a mutable integer coordinate with value equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Torvavan.Hex {
		
	public static class Utils
	{
		public const float OMEGA = 0.86602540378f; 			// = sin(60)
		public const float HEIGHT_RATIO = 1.73205080757f;	// = sqrt(2 - 2*cos(120)) 
		
		public static XY[] NEIGHBOR_DELTA_EVEN = {
			new XY(0, 1),       new XY(1, 0),     // [0]T   [1]TR
			new XY(1, -1),    new XY(0, -1),      // [2]BR  [3]B
			new XY(-1, -1),    new XY(-1, 0)      // [4]BL  [5]TL
		};
		public static XY[] NEIGHBOR_DELTA_ODD = {
			new XY(0, 1),       new XY(1, 1),      // [0]T   [1]TR
			new XY(1, 0),    new XY(0, -1),        // [2]BR  [3]B
			new XY(-1, 0),    new XY(-1, 1)        // [4]BL  [5]TL
		};
		
		public static XY[] GetNeighborDeltaMap(XY xy)
		{
			// C# % keeps the sign, so -1 % 2 is -1 and negative odd columns also get the odd
			// table. For example, from (2,3) TR is (3,3), and from (1,3) TR is (2,4).
			if (xy.X % 2 == 0)
				return NEIGHBOR_DELTA_EVEN;
			
			return NEIGHBOR_DELTA_ODD;
		}
		
		public static XY GetNeighborDelta(XY xy, Direction dir)
		{
			// Direction is cast to an index into the six-entry table, so its values follow the [0]
			// to [5] order above.
			return GetNeighborDeltaMap(xy)[(int)dir];
		}
		
		public static XY[] GetNeighborXYMap(int x, int y)
		{
			return GetNeighborXYMap(new XY(x, y));
		}

		public static XY[] GetNeighborXYMap(XY xy)
		{
			var result = new XY[6];
			
			var i = 0;
			foreach (var delta in GetNeighborDeltaMap(xy))
			{
				// Shift works on a copy, so the input XY is not changed.
				result[i++] = Shift(xy, delta);
			}
			return result;
			
		}
		
		public static XY GetNeighborXY(XY xy, Direction dir)
		{
			return GetNeighborXYMap(xy)[(int)dir];
		}
		
		public static XY Shift(XY xy, XY delta)
		{
			var result = xy.GetCopy();
			result.Add(delta);
			return result;
		}
		
		public static XY Shift(XY xy, Direction dir)
		{
			var result = xy.GetCopy();
			result.Add(GetNeighborDelta(xy, dir));
			return result;
		}
		
		////
		////
		//// Board Utilities
		////
		////
		// One generator for every call, so calls in quick succession don't share a seed.
		static System.Random rng = new System.Random();

		public static void ShuffleList(IList list)
		{
            int n = list.Count;
            // Fisher–Yates: each step swaps position n with a random index from 0 to n. Lists of
            // zero or one item are left unchanged.
            while (n > 1) {
                n--;
                int k = rng.Next(n+1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
          	}
		}
		////
		////
		//// Graph Theory Utilities
		////
		////
		public static Direction RotateDirection(Direction dir, int steps)
		{
			var result = ((int)dir + steps) % 6;
			if (result < 0)
			{
				// C# % can be negative, so this wraps the result: dir 1 with steps -3 gives -2,
				// then 4, and dir 5 with steps 2 gives 1.
				result = 6 + result;
			}
			return (Direction) result; 
		}
		
		
		public static Direction GetNeighborDirection(XY origin, XY neighbor)
		{
			var delta = neighbor - origin;
			var dMap = GetNeighborDeltaMap(origin);
			
			for (var i = 0; i < 6; ++i)
			{
				// Compared with the overloaded ==, so coordinates match by value: origin (2,3) and
				// neighbor (3,2) give delta (1,-1), index 2.
				if (dMap[i] == delta)
				{
					return (Direction)i;
				}
			}
			
			throw new System.ArgumentException(string.Format("origin={0} and neighbor={1} don't appear to be neighbors!", origin, neighbor));
		}
	}
	
	[Serializable]
	public class XY
	{
		[SerializeField]
		public int X;
		[SerializeField]
		public int Y;
		
		public XY(int x, int y)
		{
			X = x;
			Y = y;
		}
		
		public void Shift(Direction dir)
		{
			// Moves this instance in place, using the delta for its own current column.
			this.Add(Utils.GetNeighborDelta(this, dir));
		}
		
		public void Subtract(XY other)
		{
			X -= other.X;
			Y -= other.Y;
		}
		
		public void Add(XY other)
		{
			X += other.X;
			Y += other.Y;
		}

		public override string ToString ()
		{
			return string.Format("<XY {0}, {1}>", X, Y);
		}
		
		public override bool Equals(object other)
		{
			return this.Equals((XY) other);
		}
		
		public bool Equals(XY other)
		{

			if (((object)other) == null) {
				return false;
			}
			
	        return X == other.X && Y == other.Y;
		}
		
		public XY GetCopy()
		{
			return new XY(this.X, this.Y); 
		}

		
		public override int GetHashCode ()
		{
			// Equal coordinates get equal hashes; (1,2) and (2,1) both hash to 3.
			return X ^ Y;
		}
		
		public static bool operator == (XY a, XY b)
		{
			// A null left operand equals only null.
			if (((object)a) == null) 
			{
				return ((object)b) == null;
			}
	        return a.Equals(b);
		}
		
		public static bool operator != (XY a, XY b)
		{
			return !(a == b);
		}
		
		public static XY operator + (XY a, XY b)
		{
			// Both arithmetic operators return a new XY and leave their operands untouched.
			var result = a.GetCopy();
			result.Add(b);
			return result;
		}
		
		public static XY operator - (XY a, XY b)
		{
			var result = a.GetCopy();
			result.Subtract(b);
			return result;
		}
	}
	
}
