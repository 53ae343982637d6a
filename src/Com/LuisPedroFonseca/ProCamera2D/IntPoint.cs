/*
 * Integer 2D point value type with value equality, so it can serve as a dictionary or hash-set key
 * through IEquatable and its combined hash of X and Y.
 */
using UnityEngine;
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	struct IntPoint : IEquatable<IntPoint>
	{
		public int X;
		public int Y;
		public static IntPoint MaxValue = new IntPoint { X = int.MaxValue, Y = int.MaxValue };

		public IntPoint(int x, int y)
		{
			X = x;
			Y = y;
		}
			
		public bool IsEqual(IntPoint other)
		{
			return other.X == X && other.Y == Y;
		}

		public override string ToString()
		{
			return "X: " + X + " - Y: " + Y;
		}

		public bool Equals (IntPoint other)
		{ 
			return other.X == X && other.Y == Y;
		}



		/// <summary>
		/// Starting from 0, the first step reduces to X, so the result is (X * 397) ^ Y, wrapping
		/// on overflow; for X = 1, Y = 2 that is 397 ^ 2 = 399.
		/// </summary>
		public override int GetHashCode ()
		{
			unchecked {
				var hashCode = 0;
				hashCode = (hashCode * 397) ^ X;
				return (hashCode * 397) ^ Y;
			}
		}
	}
}
