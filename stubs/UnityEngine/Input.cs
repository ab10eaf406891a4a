// Stands in for the Unity engine's input, touch, keyboard and ray casting: Input (fed by the host a frame at a
// time), Touch, TouchPhase, TouchScreenKeyboard, Collider, BoxCollider and Physics.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		struct Step
		{
			public Vector2 position;
			public TouchPhase phase;
			public GameObject target;
		}

		// One entry a frame for the one finger; no entry, nothing touches the screen.
		static readonly Queue<Step> s_queue = new Queue<Step>();

		/// <summary>The object a tap was aimed at by name: with art missing, parts may overlap, so ray casts prefer it.</summary>
		internal static GameObject s_target;
		static Touch[] s_touches = new Touch[0];

		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		/// <summary>Queues a tap at a screen point (origin bottom left): down one frame, up the next.</summary>
		public static void QueueTap(Vector2 position) { QueueTap(position, null); }

		/// <summary>Queues a tap aimed at an object.</summary>
		public static void QueueTap(Vector2 position, GameObject target)
		{
			s_queue.Enqueue(new Step { position = position, phase = TouchPhase.Began, target = target });
			s_queue.Enqueue(new Step { position = position, phase = TouchPhase.Ended, target = target });
		}

		/// <summary>Queues a slide: down at one point, moved to the other the next frame, up there the frame after;
		/// with a target, it starts on that object.</summary>
		public static void QueueSlide(Vector2 from, Vector2 to, GameObject target = null)
		{
			s_queue.Enqueue(new Step { position = from, phase = TouchPhase.Began, target = target });
			s_queue.Enqueue(new Step { position = to, phase = TouchPhase.Moved });
			s_queue.Enqueue(new Step { position = to, phase = TouchPhase.Ended });
		}

		internal static void NextFrame()
		{
			if (s_queue.Count == 0)
			{
				s_touches = new Touch[0];
				s_target = null;
				return;
			}
			Step e = s_queue.Dequeue();
			Touch t = new Touch();
			t.position = e.position;
			t.phase = e.phase;
			s_target = e.target;
			s_touches = new Touch[] { t };
		}
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumberPad = 4
	}

	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard that is open now, if any; the host's text command answers it.</summary>
		public static TouchScreenKeyboard current { get; private set; }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text ?? "";
			k.active = true;
			current = k;
			return k;
		}

		/// <summary>The user types text and presses done (null cancels).</summary>
		public static void Answer(string text)
		{
			if (current == null)
			{
				return;
			}
			if (text == null)
			{
				current.wasCanceled = true;
			}
			else
			{
				current.text = text;
			}
			current.done = true;
			current.active = false;
			current = null;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!enabled || !bounds.IntersectRay(ray, out d) || d > maxDistance)
			{
				return false;
			}
			hitInfo.distance = d;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>World box around the collider's corners.</summary>
		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 lo = m.MultiplyPoint3x4(center), hi = lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
					Vector3 w = m.MultiplyPoint3x4(corner);
					lo = Vector3.Min(lo, w);
					hi = Vector3.Max(hi, w);
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public static class Physics
	{
		/// <summary>Every hit; when a tap is aimed at an object (art is missing, so parts may overlap, also parts another
		/// camera draws), only the hits on it.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, distance))
				{
					hits.Add(h);
				}
			}
			List<RaycastHit> aimed = hits.FindAll(h => Input.s_target != null && h.collider.transform.IsChildOf(Input.s_target.transform));
			return (Input.s_target != null ? aimed : hits).ToArray();
		}
	}
}
