// Stands in for the Unity player's frame loop: calls Awake/Start/Update/LateUpdate/OnDestroy on behaviours,
// resumes coroutines, runs delayed destruction, and hands Application.LoadLevel over to the host.
// The host (stubs/Player) calls Frame once a frame and sets LoadScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroy = new List<KeyValuePair<Object, float>>();

		/// <summary>Set by the host: makes the named scene's root object.</summary>
		public static Action<string> LoadScene;

		internal static string s_pendingLevel;
		internal static bool s_endOfFrame;

		internal static void Added(MonoBehaviour b)
		{
			s_behaviours.Add(b);
			if (b.gameObject.activeInHierarchy)
			{
				Awake(b);
			}
		}

		internal static void Removed(MonoBehaviour b)
		{
			b.StopAllCoroutines();
			s_behaviours.Remove(b);
			if (b.m_awoken)
			{
				Call(b, "OnDestroy");
			}
		}

		/// <summary>Wakes the behaviours under an object that has just become active.</summary>
		internal static void Awaken(GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
			{
				Awake(b);
			}
		}

		static void Awake(MonoBehaviour b)
		{
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Call(b, "Awake");
			}
		}

		internal static void DestroyLater(Object obj, float t)
		{
			s_destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Calls a message method (any visibility, declared here or in a base class) if the behaviour has one.</summary>
		static object Call(MonoBehaviour b, string method)
		{
			MethodInfo m = Find(b.GetType(), method);
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(b, null);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
				return null;
			}
		}

		static MethodInfo Find(Type type, string method)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, method);
			MethodInfo m;
			if (!s_methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				s_methods[key] = m;
			}
			return m;
		}

		static bool Live(MonoBehaviour b) { return !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Starts afresh with the given scene: no object from before is kept.</summary>
		public static void StartScene(string level)
		{
			UnloadScene(true);
			Application.loadedLevelName = level;
			Resources.SceneObjects(level);
			LoadScene(level);
		}

		/// <summary>Runs one frame of dt seconds (before Time.timeScale).</summary>
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.NextFrame();
			MonoBehaviour[] list = s_behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && !b.m_started)
				{
					b.m_started = true;
					IEnumerator start = Call(b, "Start") as IEnumerator;
					if (start != null)
					{
						b.StartCoroutine(start);
					}
				}
			}
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && b.m_started)
				{
					Call(b, "Update");
				}
			}
			ResumeCoroutines(false);
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && b.m_started)
				{
					Call(b, "LateUpdate");
				}
			}
			s_endOfFrame = true;
			ResumeCoroutines(true);
			s_endOfFrame = false;
			foreach (KeyValuePair<Object, float> d in s_destroy.ToArray())
			{
				if (d.Value <= Time.time)
				{
					s_destroy.Remove(d);
					d.Key.DestroyNow();
				}
			}
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				UnloadScene();
				Application.loadedLevelName = level;
				Resources.SceneObjects(level);
				if (LoadScene != null)
				{
					LoadScene(level);
				}
			}
		}

		// Passes repeat so that a coroutine waiting for one that has just ended goes on in the same frame;
		// one that has resumed waits at least for the next frame (Coroutine.Ready).
		static void ResumeCoroutines(bool endOfFrame)
		{
			bool resumed = true;
			while (resumed)
			{
				resumed = false;
				foreach (Coroutine co in s_coroutines.ToArray())
				{
					if (co.m_done || co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy)
					{
						co.Stop();
						s_coroutines.Remove(co);
					}
					else if (co.Ready(endOfFrame))
					{
						co.Resume();
						resumed = true;
					}
				}
			}
		}

		/// <summary>Destroys every object but those kept by DontDestroyOnLoad or HideFlags.DontSave (all: every object).</summary>
		public static void UnloadScene(bool all = false)
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.m_destroyed && go.transform.parent == null && (all || !go.m_keepOnLoad && (go.hideFlags & HideFlags.DontSave) == 0))
				{
					go.DestroyNow();
				}
			}
		}
	}
}
