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
		internal static bool s_quit;

		/// <summary>Application.Quit was called.</summary>
		public static bool QuitRequested { get { return s_quit; } }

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
				Call(b, "OnDestroy", null);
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
				Call(b, "Awake", null);
			}
		}

		internal static void DestroyLater(Object obj, float t)
		{
			s_destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>Calls a message method (any visibility, declared here or in a base class) if the behaviour has one.</summary>
		internal static object Call(MonoBehaviour b, string method, object value)
		{
			for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					try
					{
						return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value });
					}
					catch (TargetInvocationException ex)
					{
						Debug.LogException(ex.InnerException);
						return null;
					}
				}
			}
			return null;
		}

		static bool Live(MonoBehaviour b) { return !b.m_destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Makes the first scene.</summary>
		public static void StartScene(string level)
		{
			Application.loadedLevelName = level;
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
					IEnumerator start = Call(b, "Start", null) as IEnumerator;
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
					Call(b, "Update", null);
				}
			}
			ResumeCoroutines(false);
			foreach (MonoBehaviour b in list)
			{
				if (Live(b) && b.m_started)
				{
					Call(b, "LateUpdate", null);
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

		/// <summary>Destroys every object but those kept by DontDestroyOnLoad.</summary>
		public static void UnloadScene()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.m_destroyed && go.transform.parent == null && !go.m_keepOnLoad)
				{
					go.DestroyNow();
				}
			}
		}
	}
}
