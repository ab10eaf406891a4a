/*
 * Geometry helpers, mostly in the XZ plane: trig wrappers, distances, line intersection, segment
 * crossing, point-in-quad and circle-versus-quad tests, vector blending and quaternion-to-matrix
 * conversion. SquareHitCheck chains DistanceSquare, CrossProductCheck4 and line_hit_check and
 * stops at the first hit.
 */
using UnityEngine;

public class math : mm4
{
	/// <summary>
	/// X is passed as Atan2's y argument, so the angle runs from +Z toward +X; (1, 0) gives π/2.
	/// </summary>
	public static float Atan2Rad(float X, float Z)
	{
		return Mathf.Atan2(X, Z);
	}

	public static float CosRad(float N)
	{
		return Mathf.Cos(N);
	}

	public static float SinRad(float Q)
	{
		return Mathf.Sin(Q);
	}

	public static float DistanceSquare(Vector3 o, Vector3 v)
	{
		o -= v;
		return o.sqrMagnitude;
	}

	public static float Length(Vector3 v1, Vector3 v2)
	{
		v1 -= v2;
		return v1.magnitude;
	}

	public static Vector3 ScreenToScale(Vector3 pos)
	{
		return new Vector3(pos.x / (float)Screen.width, pos.y / (float)Screen.height, pos.z);
	}

	/// <summary>
	/// Writes the XZ intersection of the infinite lines p1–p2 and p4–p5 into p3, leaving p3.y
	/// unchanged. If the first line is nearly parallel to Z, x is fixed to x1 and z is taken at the
	/// fraction |x1 - x3| / |x4 - x3| along the second line; the axes swap in the same way for the
	/// next test.
	/// </summary>
	public static void line_intersectional(ref Vector3 p3, Vector3 p1, Vector3 p2, Vector3 p4, Vector3 p5)
	{
		float x1 = p1.x;
		float z1 = p1.z;
		float x2 = p2.x;
		float z2 = p2.z;
		float x3 = p4.x;
		float z3 = p4.z;
		float x4 = p5.x;
		float z4 = p5.z;
		if (Mathf.Abs(x2 -= x1) < 0.0001f)
		{
			p3.z = z3 + (z4 - z3) * Mathf.Abs(x1 - x3) / Mathf.Abs(x4 - x3);
			p3.x = x1;
			return;
		}
		if (Mathf.Abs(z2 -= z1) < 0.0001f)
		{
			p3.x = x3 + (x4 - x3) * Mathf.Abs(z1 - z3) / Mathf.Abs(z4 - z3);
			p3.z = z1;
			return;
		}
		// Otherwise slope-intercept form is used, with zero spans nudged to 1e-6. For example,
		// lines (0,0)–(2,2) and (0,2)–(2,0) give slopes 1 and -1 and intercepts 0 and 2, so z = 1
		// and x = 1.
		x4 -= x3;
		z4 -= z3;
		if (x4 == 0f)
		{
			x4 = 1E-06f;
		}
		if (z4 == 0f)
		{
			z4 = 1E-06f;
		}
		float slope1 = z2 / x2;
		float intercept1 = z1 - slope1 * x1;
		float slope2 = z4 / x4;
		float intercept2 = z3 - slope2 * x3;
		z1 = (intercept1 * slope2 - intercept2 * slope1) / (slope2 - slope1);
		x1 = ((!(slope1 == 0f)) ? ((z1 - intercept1) / slope1) : ((z1 - intercept2) / slope2));
		p3.x = x1;
		p3.z = z1;
	}

	/// <summary>
	/// After shifting to first1, the first cross products reject the case where both ends of the
	/// second segment lie strictly on one side of the first. Then x / z is the fraction along the
	/// first segment where the two meet, accepted from 0 up to, but not including, 1. Parallel
	/// segments give z = 0 and return false.
	/// </summary>
	public static bool line_hit_check(Vector3 first1, Vector3 first2, Vector3 second1, Vector3 second2)
	{
		float x = first1.x;
		float z = first1.z;
		float x1 = first2.x;
		float z2 = first2.z;
		float x2 = second1.x;
		float z3 = second1.z;
		float x3 = second2.x;
		float z4 = second2.z;
		x1 -= x;
		x2 -= x;
		x3 -= x;
		z2 -= z;
		z3 -= z;
		z4 -= z;
		x = x2 * z2 - z3 * x1;
		z = x3 * z2 - z4 * x1;
		if (x * z > 0f)
		{
			return false;
		}
		x3 -= x2;
		z4 -= z3;
		x = z3 * x3 - x2 * z4;
		z = z2 * x3 - x1 * z4;
		if (z > 0f)
		{
			return x < z && x >= 0f;
		}
		return x > z && x <= 0f;
	}

	/// <summary>
	/// pos counts as inside when each consecutive corner pair gives a cross-product y of 0 or less,
	/// so corners must follow that winding; points on an edge count as inside.
	/// </summary>
	public static bool CrossProductCheck4(Vector3 pos, Vector3 vec1, Vector3 vec2, Vector3 vec3, Vector3 vec4)
	{
		Vector3 cross;
		Vector3 a = vec1 - pos;
		Vector3 vec5 = vec2 - pos;
		VEC3Cross(out cross, a, vec5);
		if (cross.y > 0f)
		{
			return false;
		}
		Vector3 vec6 = vec3 - pos;
		VEC3Cross(out cross, vec5, vec6);
		if (cross.y > 0f)
		{
			return false;
		}
		Vector3 a2 = vec4 - pos;
		VEC3Cross(out cross, vec6, a2);
		if (cross.y > 0f)
		{
			return false;
		}
		VEC3Cross(out cross, a2, a);
		if (cross.y > 0f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A circle at pos1 with radius r1 hits the quad if a corner lies within r1, if the centre is
	/// inside, or if a diameter perpendicular to some edge crosses that edge.
	/// </summary>
	public static bool SquareHitCheck(Vector3 pos1, float r1, Vector3 pos2, Vector3 pos3, Vector3 pos4, Vector3 pos5)
	{
		float radiusSquare = r1 * r1;
		if (DistanceSquare(pos1, pos2) <= radiusSquare || DistanceSquare(pos1, pos3) <= radiusSquare || DistanceSquare(pos1, pos4) <= radiusSquare || DistanceSquare(pos1, pos5) <= radiusSquare)
		{
			return true;
		}
		if (CrossProductCheck4(pos1, pos2, pos3, pos4, pos5))
		{
			return true;
		}
		Vector3 lineStart;
		// Setting y fully assigns the struct before it is passed by value; the tests read only x
		// and z.
		lineStart.y = 0f;
		Vector3 lineEnd;
		lineEnd.y = 0f;
		Vector3 v = pos2 - pos3;
		v.Normalize();
		v *= r1;
		lineStart.x = pos1.x - v.z;
		lineStart.z = pos1.z + v.x;
		lineEnd.x = pos1.x + v.z;
		lineEnd.z = pos1.z - v.x;
		if (line_hit_check(pos2, pos3, lineStart, lineEnd))
		{
			return true;
		}
		v = pos3 - pos4;
		v.Normalize();
		v *= r1;
		lineStart.x = pos1.x - v.z;
		lineStart.z = pos1.z + v.x;
		lineEnd.x = pos1.x + v.z;
		lineEnd.z = pos1.z - v.x;
		if (line_hit_check(pos3, pos4, lineStart, lineEnd))
		{
			return true;
		}
		v = pos4 - pos5;
		v.Normalize();
		v *= r1;
		lineStart.x = pos1.x - v.z;
		lineStart.z = pos1.z + v.x;
		lineEnd.x = pos1.x + v.z;
		lineEnd.z = pos1.z - v.x;
		if (line_hit_check(pos4, pos5, lineStart, lineEnd))
		{
			return true;
		}
		v = pos5 - pos2;
		v.Normalize();
		v *= r1;
		lineStart.x = pos1.x - v.z;
		lineStart.z = pos1.z + v.x;
		lineEnd.x = pos1.x + v.z;
		lineEnd.z = pos1.z - v.x;
		if (line_hit_check(pos5, pos2, lineStart, lineEnd))
		{
			return true;
		}
		return false;
	}

	public static void VEC3Cross(out Vector3 d, Vector3 s1, Vector3 s2)
	{
		d = Vector3.Cross(s1, s2);
	}

	/// <summary>
	/// Linear blend: rate 0 gives s1 and rate 1 gives s2; x values 0 and 8 at rate 0.25 give 2.
	/// </summary>
	public static void SmoothVector(out Vector3 d, Vector3 s1, Vector3 s2, float rate)
	{
		float inverse = 1f - rate;
		d.x = s1.x * inverse + s2.x * rate;
		d.y = s1.y * inverse + s2.y * rate;
		d.z = s1.z * inverse + s2.z * rate;
	}

	/// <summary>
	/// The 3x3 block is the transpose of the usual rotation matrix for q, so for a unit quaternion
	/// it applies the inverse rotation.
	/// </summary>
	public static Matrix4x4 QuaternionToRotMatrix(Quaternion q)
	{
		Matrix4x4 identity = Matrix4x4.identity;
		identity.m00 = 1f - 2f * q.y * q.y - 2f * q.z * q.z;
		identity.m01 = 2f * q.x * q.y + 2f * q.w * q.z;
		identity.m02 = 2f * q.x * q.z - 2f * q.w * q.y;
		identity.m10 = 2f * q.x * q.y - 2f * q.w * q.z;
		identity.m11 = 1f - 2f * q.x * q.x - 2f * q.z * q.z;
		identity.m12 = 2f * q.y * q.z + 2f * q.w * q.x;
		identity.m20 = 2f * q.x * q.z + 2f * q.w * q.y;
		identity.m21 = 2f * q.y * q.z - 2f * q.w * q.x;
		identity.m22 = 1f - 2f * q.x * q.x - 2f * q.y * q.y;
		return identity;
	}
}
