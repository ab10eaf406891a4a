// Stands in for the Unity engine's UnityEngine.Camera: keeps its settings and maps between world and screen
// (screen origin bottom left, pixels of Screen); it draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		Depth = 3
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

		/// <summary>Viewport, normalized to the screen.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// Read-only here, while Unity's pixelRect can also be set.
		/// </summary>
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		/// <summary>
		/// Always computed from pixelRect here; Unity's aspect can also be set, and then keeps that
		/// value until ResetAspect.
		/// </summary>
		public float aspect { get { return pixelRect.width / pixelRect.height; } }

		/// <summary>The enabled cameras of active objects, by depth.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					if (((Camera)o).enabled) list.Add((Camera)o);
				}
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		// Half extents of the view at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfView(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 half = HalfView(l.z);
			return new Vector3((l.x / half.x + 1f) * 0.5f, (l.y / half.y + 1f) * 0.5f, l.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 half = HalfView(v.z);
			Vector3 l = new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 v = ScreenToViewportPoint(s);
			v.z = nearClipPlane;
			Vector3 start = ViewportToWorldPoint(v);
			return new Ray(start, orthographic ? transform.forward : start - transform.position);
		}
	}
}
