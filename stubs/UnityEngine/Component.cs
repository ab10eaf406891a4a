// Stands in for the Unity engine's UnityEngine.Component and Behaviour.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

		/// <summary>A copy of this component for another object; fields are copied as they are.</summary>
		internal virtual Component CloneFor(GameObject go)
		{
			// Every field is copied, non-serialized ones too, and arrays and lists stay shared
			// with the original; Unity's Instantiate copies only serialized fields and gives
			// arrays and lists their own copies.
			Component c = (Component)MemberwiseClone();
			c.m_gameObject = go;
			return c;
		}

		internal override void DestroyNow()
		{
			if (m_destroyed)
			{
				return;
			}
			if (this is MonoBehaviour)
			{
				PlayerLoop.Removed((MonoBehaviour)this);
			}
			m_destroyed = true;
			if (m_gameObject != null && !(this is Transform))
			{
				m_gameObject.m_components.Remove(this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
