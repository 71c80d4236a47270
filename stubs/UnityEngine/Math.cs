/*
 * Stand-in for the Unity engine: vectors, rotations, numbers, chance and time, as the game's
 * scripts use them.
 */
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public static Vector3 forward => new Vector3 (0f, 0f, 1f);
		public static Vector3 up => new Vector3 (0f, 1f, 0f);
		public static Vector3 left => new Vector3 (-1f, 0f, 0f);
		
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : this;
		
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}
	
	/// <summary>
	/// A rotation, held here as the directions that the object's right, up and forward axes point
	/// to.
	/// </summary>
	public struct Quaternion
	{
		private Vector3 right, up, forward;
		
		public static readonly Quaternion identity = new Quaternion { right = new Vector3 (1f, 0f, 0f), up = Vector3.up, forward = Vector3.forward };
		
		/// <summary>
		/// Turns the forward axis to the direction, keeping the up axis upright.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			return new Quaternion { right = r, up = Vector3.Cross (f, r), forward = f };
		}
		
		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			return rotation.right * point.x + rotation.up * point.y + rotation.forward * point.z;
		}
	}
	
	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp (value, 0f, 1f);
		public static int CeilToInt (float f) => (int) MathF.Ceiling (f);
		public static int Abs (int value) => Math.Abs (value);
	}
	
	public static class Random
	{
		private static readonly System.Random generator = new System.Random ();
		
		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range (int min, int max) => min < max ? generator.Next (min, max) : min;
		public static float Range (float min, float max) => min + (float) generator.NextDouble () * (max - min);
	}
	
	public static class Time
	{
		/// <summary>
		/// Every frame here lasts the same game time.
		/// </summary>
		public static float deltaTime => 0.02f;
	}
}
