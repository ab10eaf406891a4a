// Stands in for the Unity engine's UnityEngine.GameObject: components, active state, layer, Find by name or path.
// A placeholder (made for missing art) answers transform.Find(name) with a blank child made on first look-up.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_keepOnLoad;
		internal bool m_placeholder;
		internal bool m_asset;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			s_all.Add(this);
			AddComponent(typeof(Transform));
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		/// <summary>A blank quad, an asset outside the scene until instantiated, that stands for missing art.</summary>
		internal static GameObject Placeholder(string name)
		{
			GameObject go = new GameObject(name, typeof(MeshRenderer));
			go.m_placeholder = true;
			go.m_asset = true;
			s_all.Remove(go);
			return go;
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		/// <summary>
		/// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for others.
		/// </summary>
		public int layer { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return m_activeSelf && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
			{
				return;
			}
			m_activeSelf = value;
			if (value && activeInHierarchy)
			{
				PlayerLoop.Awaken(this);
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			c.name = name;
			m_components.Add(c);
			if (c is TextMesh && GetComponent<Renderer>() == null)
			{
				AddComponent(typeof(MeshRenderer));
			}
			if (c is MonoBehaviour && !m_asset)
			{
				PlayerLoop.Added((MonoBehaviour)c);
			}
			return c;
		}

		internal static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
			{
				if (!c.m_destroyed && c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive))
			{
				list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		/// <summary>As Unity: includeInactive decides which children are searched; this object itself always is.</summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (Transform t in transform.Walk())
			{
				if (!includeInactive && t != transform && !ActiveBelow(t))
				{
					continue;
				}
				foreach (Component c in t.gameObject.m_components)
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>Whether t and its parents up to (not counting) this object are active themselves.</summary>
		bool ActiveBelow(Transform t)
		{
			for (; t != transform; t = t.parent)
			{
				if (!t.gameObject.m_activeSelf)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Finds an active object by name, or by path "a/b" from a root object.</summary>
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in s_all.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (slash < 0)
				{
					if (go.name == path)
					{
						return go;
					}
				}
				else if (go.transform.parent == null && go.name == path.Substring(0, slash))
				{
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (m_destroyed)
			{
				return;
			}
			foreach (Transform child in transform.Children())
			{
				child.gameObject.DestroyNow();
			}
			foreach (Component c in m_components.ToArray())
			{
				c.DestroyNow();
			}
			transform.Detach();
			m_destroyed = true;
			s_all.Remove(this);
		}

		/// <summary>Copies the tree under original with copies of its components (fields copied shallowly).</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			go.m_placeholder = original.m_placeholder;
			go.layer = original.layer;
			go.m_activeSelf = original.m_activeSelf;
			Transform src = original.transform, dst = go.transform;
			if (parent != null)
			{
				dst.SetParentRaw(parent);
			}
			dst.localPosition = src.localPosition;
			dst.localRotation = src.localRotation;
			dst.localScale = src.localScale;
			foreach (Component c in original.m_components)
			{
				if (c is Transform || c.m_destroyed)
				{
					continue;
				}
				Component copy = c.CloneFor(go);
				go.m_components.Add(copy);
			}
			foreach (Transform child in src.Children())
			{
				Clone(child.gameObject, dst);
			}
			if (parent == null)
			{
				Remap(original, go);
				foreach (Transform t in new List<Transform>(dst.Walk()))
				{
					foreach (Component c in t.gameObject.m_components.ToArray())
					{
						if (c is MonoBehaviour)
						{
							PlayerLoop.Added((MonoBehaviour)c);
						}
					}
				}
			}
			return go;
		}

		/// <summary>As Unity does, the copies' public fields that pointed into the original tree point into the copy.</summary>
		static void Remap(GameObject original, GameObject copy)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Transform> src = new List<Transform>(original.transform.Walk()), dst = new List<Transform>(copy.transform.Walk());
			for (int i = 0; i < src.Count; i++)
			{
				map[src[i].gameObject] = dst[i].gameObject;
				for (int j = 0; j < src[i].gameObject.m_components.Count; j++)
				{
					map[src[i].gameObject.m_components[j]] = dst[i].gameObject.m_components[j];
				}
			}
			foreach (Transform t in dst)
			{
				foreach (Component c in t.gameObject.m_components)
				{
					// Only public fields that point straight at an object in the tree are
					// remapped. Unity also remaps private fields marked SerializeField and the
					// elements of serialized arrays and lists, which here keep pointing into the
					// original.
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						object v = f.FieldType.IsValueType ? null : f.GetValue(c);
						if (v != null && map.ContainsKey(v))
						{
							f.SetValue(c, map[v]);
						}
					}
				}
			}
		}
	}
}
