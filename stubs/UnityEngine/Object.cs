// Stands in for the Unity engine's UnityEngine.Object: names, destruction (at the end of the frame),
// Instantiate (clones a GameObject tree with its components) and the "destroyed equals null" test.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		DontSave = 4
	}

	public class Object
	{
		static int s_nextId = 1;
		readonly int m_id = s_nextId++;
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public HideFlags hideFlags { get; set; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				PlayerLoop.DestroyLater(obj, t);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				obj.DestroyNow();
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null)
			{
				go.transform.root.gameObject.m_keepOnLoad = true;
			}
		}

		internal virtual void DestroyNow() { m_destroyed = true; }

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				// Only GameObjects in the scene list and their components are searched, so asking
				// for Material, Texture or another non-scene type always gives an empty array;
				// Unity returns every loaded object of that type.
				if (type.IsInstanceOfType(go))
				{
					list.Add(go);
				}
				foreach (Component c in go.m_components)
				{
					if (type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			// An array of the asked type, as callers cast it to that.
			Array found = Array.CreateInstance(type, list.Count);
			Array.Copy(list.ToArray(), found, list.Count);
			return (Object[])found;
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original, null);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : clone is Component ? ((Component)clone).transform : null;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static Object Instantiate(Object original, Transform parent)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is Component)
			{
				Component c = (Component)original;
				GameObject copy = GameObject.Clone(c.gameObject, null);
				return copy.GetComponent(c.GetType());
			}
			if (original is GameObject)
			{
				return GameObject.Clone((GameObject)original, null);
			}
			// MemberwiseClone shares reference fields, so a cloned Material keeps the original's
			// property dictionary and SetColor on either changes both; Unity's copy is
			// independent.
			Object other = (Object)original.MemberwiseClone();
			other.name = original.name + "(Clone)";
			return other;
		}

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
