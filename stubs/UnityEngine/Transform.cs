// Stands in for the Unity engine's UnityEngine.Transform: the object tree and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				// Unity's parent setter keeps world position, rotation and scale; this stub
				// restores only position and rotation, so localScale stays unchanged under the new
				// parent.
				SetParentRaw(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = p;
			if (p != null)
			{
				p.m_children.Add(this);
			}
		}

		internal void Detach() { SetParentRaw(null); }

		internal List<Transform> Children() { return new List<Transform>(m_children); }

		/// <summary>This transform and everything under it, depth first.</summary>
		internal IEnumerable<Transform> Walk()
		{
			yield return this;
			foreach (Transform c in Children())
			{
				foreach (Transform t in c.Walk())
				{
					yield return t;
				}
			}
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_parent)
			{
				if (t == p) return true;
			}
			return false;
		}

		/// <summary>Finds a child by name or by path "a/b"; a placeholder makes a blank child on first look-up.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				// In Unity a name that matches no child gives null. Here, under a placeholder
				// object, the stub instead makes a blank child with that name and the parent's
				// layer. It adds that child to GameObject.s_all only when the parent is not an
				// asset.
				if (next == null && t.gameObject.m_placeholder)
				{
					GameObject blank = GameObject.Placeholder(part);
					if (!t.gameObject.m_asset)
					{
						blank.m_asset = false;
						GameObject.s_all.Add(blank);
					}
					blank.layer = t.gameObject.layer;
					blank.transform.SetParentRaw(t);
					next = blank.transform;
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_parent == null ? m : m_parent.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		internal override Component CloneFor(GameObject go) { return go.transform; }
	}
}
