// Stands in for the Unity engine's UnityEngine.MonoBehaviour: coroutines and Invoke; the life cycle
// messages (Awake, Start, Update, LateUpdate, OnDestroy) are called by PlayerLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Runs a new coroutine to its first yield at once and registers it with PlayerLoop only if
	/// unfinished; clones start unawoken, unstarted, without coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal List<Coroutine> m_coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			m_coroutines.Add(co);
			co.Resume();
			if (!co.m_done)
			{
				PlayerLoop.s_coroutines.Add(co);
			}
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in m_coroutines.ToArray())
			{
				if (co.m_routine == routine)
				{
					co.Stop();
				}
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_coroutines.ToArray())
			{
				co.Stop();
			}
		}

		internal override Component CloneFor(GameObject go)
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneFor(go);
			c.m_awoken = false;
			c.m_started = false;
			c.m_coroutines = new List<Coroutine>();
			return c;
		}
	}
}
