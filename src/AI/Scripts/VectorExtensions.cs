/*
 * Small extension helpers for vectors, rotations and transforms. The methods that take parts of a
 * Vector3 return a new vector built from some of its components, replacing the rest with a given
 * value or zero. RandomizeXZ jitters a position on the ground plane, and Vector3FromString reads
 * back the text that Vector3.ToString produces.
 */
using System.Globalization;
using UnityEngine;

public static class VectorExtensions {

	public static Vector3 XY (this Vector3 v, float z = 0)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Vector3 YZ (this Vector3 v, float x = 0)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 XZ (this Vector3 v, Vector3 other)
	{
		// Keeps x and z from this vector but takes y from other, e.g. (1,5,2).XZ((9,0,9)) gives
		// (1,0,2).
		return new Vector3(v.x, other.y, v.z);
	}

	public static Vector3 RandomizeXZ (this Vector3 v, float range)
	{
		return new Vector3(v.x + Random.Range(-range, range), v.y, v.z + Random.Range(-range, range));
	}

	// Reads Vector3.ToString(): "(1.0, 2.0, 3.0)"
	public static Vector3 Vector3FromString (string s)
	{
		// Trim strips only the outer brackets and Split cuts at commas; invariant culture makes
		// "1.5" parse whatever the device locale is, and input with fewer than three parts throws
		// IndexOutOfRangeException.
		string[] parts = s.Trim('(', ')').Split(',');
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
			float.Parse(parts[1], CultureInfo.InvariantCulture),
			float.Parse(parts[2], CultureInfo.InvariantCulture));
	}
}

public static class QuaternionExtensions {

	public static Quaternion RandomYRotation ()
	{
		return Quaternion.Euler(0, Random.Range(0f, 360f), 0);
	}
}

public static class TransformExtensions {

	public static void Set (this Transform t, Transform target, bool setScale, bool setParent)
	{
		if(setParent)
		{
			// Reparenting comes first, so the world position and rotation copied next stay exact
			// under the new parent.
			t.parent = target;
		}
		t.position = target.position;
		t.rotation = target.rotation;
		if(setScale)
		{
			t.localScale = target.localScale;
		}
	}
}

namespace ExtensionMethods
{
	public static class VectorExtensionMethods {

		public static Vector3 Y (this Vector3 v)
		{
			return new Vector3(0, v.y, 0);
		}
	}
}
