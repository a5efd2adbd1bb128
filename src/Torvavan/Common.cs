/*
 * Static debugging and geometry helpers: formatted printing, a one-line dump of a list, and
 * squared 2D distance.
 */
using System.Collections;
using System;
using UnityEngine;
using Component = UnityEngine.Component;
using Object = UnityEngine.Object;

namespace Torvavan
{
	public static class Common
	{
		////////////////////////////////////////////////////////////
		//
		//
		//  Utilties
		//
		//
		////////////////////////////////////////////////////////////
		public static void P(string message, params object[] objects)
		{
			MonoBehaviour.print(string.Format(message, objects));
		}
		
		public static void DumpList(IList list)
		{
			// Produces DumpList(0=a, 1=b) for a two-item list and DumpList() for an empty one.
			var Output = "DumpList(";
			var i = 0;
			foreach (var item in list)
			{
				if (i != 0)
					Output += ", ";
				
				Output += string.Format("{0}={1}", i, item.ToString());
				
				i++;
			}
			Output += ")";
			P("{0}", Output);
		}
		
		/// <summary>
		/// Only x and y are used; z is ignored.
		/// </summary>
		public static float Distance2DNoSqrt(Vector3 pointA, Vector3 pointB)
		{
			return Distance2DNoSqrt(pointA.x, pointA.y, pointB.x, pointB.y);
		}
		
		public static float Distance2DNoSqrt(Vector2 pointA, Vector2 pointB)
		{
			return Distance2DNoSqrt(pointA.x, pointA.y, pointB.x, pointB.y);
		}
		
		public static float Distance2DNoSqrt(float aX, float aY, float bX, float bY)
		{
			var xDiff = Math.Abs(aX - bX);
			var yDiff = Math.Abs(aY - bY);
			
			// Returns the squared distance, so (0,0) to (3,4) gives 25; compare it against a
			// squared radius.
			return xDiff * xDiff + yDiff * yDiff;
		}
	}
}
