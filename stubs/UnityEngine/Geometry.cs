// Stands in for the Unity engine's UnityEngine.Ray, RaycastHit and Bounds.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_origin;
		Vector3 m_direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_origin = origin;
			m_direction = direction.normalized;
		}

		public Vector3 origin { get { return m_origin; } }
		public Vector3 direction { get { return m_direction; } }
	}

	public struct RaycastHit
	{
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>Slab test; distance is along the ray to the entry point.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 lo = min, hi = max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1E-08f)
				{
					if (o < lo[i] || o > hi[i])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				if (t1 > t2)
				{
					float t = t1; t1 = t2; t2 = t;
				}
				near = Mathf.Max(near, t1);
				far = Mathf.Min(far, t2);
			}
			// A ray starting inside the box gives a distance of 0 in this stub, where Unity gives
			// a negative distance.
			distance = near < 0f ? 0f : near;
			return near <= far && far >= 0f;
		}
	}
}
