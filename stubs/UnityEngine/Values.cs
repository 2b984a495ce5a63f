// Stand-in for the Unity engine's value types and maths (Vector3, Color, Bounds, Mathf): the members
// that the scripts use.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f) {
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString () => FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// An axis-aligned box given by its centre and size.
	/// </summary>
	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		/// <summary>
		/// True when the boxes overlap or touch on every axis.
		/// </summary>
		public bool Intersects (Bounds other) =>
			Math.Abs (center.x - other.center.x) <= (size.x + other.size.x) / 2
			&& Math.Abs (center.y - other.center.y) <= (size.y + other.size.y) / 2
			&& Math.Abs (center.z - other.center.z) <= (size.z + other.size.z) / 2;
	}

	public static class Mathf {
		public static int FloorToInt (float f) => (int)Math.Floor (f);
	}
}
