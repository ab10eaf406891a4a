// The host's part: what the Unity player does around the game. It makes each scene's root object with its root
// component, runs frames, feeds input and tells what the screen would show. Tests drive it in-process.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace PlayerHost
{
	public class Host
	{
		// Scene name -> root component class in the Game assembly, and whether the root sits on a camera.
		static readonly Dictionary<string, string> s_roots = new Dictionary<string, string>
		{
			{ "Title", "Title" }, { "Game", "Game" }, { "Menu", "Menu" }, { "Map", "Map" }, { "Battle", "BattleMMS" },
		};
		static readonly string[] s_onCamera = { "Game", "Menu" };

		readonly Assembly m_game = Assembly.Load("Game");

		/// <summary>Errors and exceptions the game logged.</summary>
		public readonly List<string> Errors = new List<string>();

		public Host()
		{
			PlayerLoop.LoadScene = MakeRoot;
			Application.RegisterLogCallback((message, stack, type) =>
			{
				if (type == LogType.Error || type == LogType.Exception)
				{
					Errors.Add(message);
				}
			});
		}

		public string Scene { get { return Application.loadedLevelName; } }

		/// <summary>Seconds a frame lasts at the game's frame rate (30 when it sets none).</summary>
		public float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

		/// <summary>Why the scene can't start (its root class is not in the build), or null when it can.</summary>
		public string Missing(string scene)
		{
			string cls;
			if (!s_roots.TryGetValue(scene, out cls))
			{
				return "no scene " + scene;
			}
			return m_game.GetType(cls) == null ? cls + ".cs is still off the build" : null;
		}

		public void Start(string scene) { PlayerLoop.StartScene(scene); }

		void MakeRoot(string scene)
		{
			string problem = Missing(scene);
			if (problem != null)
			{
				throw new InvalidOperationException(problem);
			}
			GameObject root = Array.IndexOf(s_onCamera, scene) >= 0 ? new GameObject(scene, typeof(Camera)) : new GameObject(scene);
			root.AddComponent(m_game.GetType(s_roots[scene]));
		}

		/// <summary>Runs frames without waiting between them.</summary>
		public void Step(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				PlayerLoop.Frame(FrameTime);
			}
		}

		/// <summary>A tap at a screen point (pixels, origin bottom left).</summary>
		public void Tap(float x, float y) { Input.QueueTap(new Vector2(x, y)); }

		/// <summary>Taps where the named active object is on screen (the nth of that name, from 0, as `show` lists
		/// copies of one part); false when there is no such object.</summary>
		public bool TapObject(string name, int nth = 0) { return SlideObject(name, 0, 0, nth); }

		/// <summary>A quick slide (a flick) from where the named object is, by dx, dy pixels; 0, 0 is a tap.</summary>
		public bool SlideObject(string name, float dx, float dy, int nth = 0)
		{
			GameObject go = nth == 0 ? GameObject.Find(name) : null;
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				if (go == null && o.name == name && nth-- == 0)
				{
					go = (GameObject)o;
				}
			}
			Camera cam = go == null ? null : CameraOf(go);
			if (cam == null)
			{
				return false;
			}
			Collider c = go.GetComponent<Collider>();
			Vector3 p = cam.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
			if (dx == 0 && dy == 0)
			{
				Input.QueueTap(new Vector2(p.x, p.y), go);
			}
			else
			{
				Input.QueueSlide(new Vector2(p.x, p.y), new Vector2(p.x + dx, p.y + dy), go);
			}
			return true;
		}

		/// <summary>The keyboard's answer: the text typed and done pressed.</summary>
		public void Text(string text) { TouchScreenKeyboard.Answer(text); }

		/// <summary>The topmost camera that draws the object's layer and has it in its view (a camera may draw a
		/// small part of the screen), else the topmost that draws its layer.</summary>
		static Camera CameraOf(GameObject go)
		{
			Camera[] cams = Camera.allCameras;
			Camera top = null;
			for (int i = cams.Length - 1; i >= 0; i--)
			{
				if ((cams[i].cullingMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				if (cams[i].pixelRect.Contains(cams[i].WorldToScreenPoint(go.transform.position)))
				{
					return cams[i];
				}
				top = top ?? cams[i];
			}
			return top;
		}

		/// <summary>The active objects each camera draws: name, screen position and any text.</summary>
		public string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene " + Scene + ", frame " + Time.frameCount);
			UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
			foreach (Camera cam in Camera.allCameras)
			{
				sb.AppendLine("camera " + cam.name + " (depth " + cam.depth + ")");
				foreach (UnityEngine.Object o in all)
				{
					GameObject go = (GameObject)o;
					if (go.GetComponent<Camera>() != null || CameraOf(go) != cam)
					{
						continue;
					}
					Vector3 p = cam.WorldToScreenPoint(go.transform.position);
					// Rich text as the screen draws it: its colour tags are not seen.
					string text = TextOf(go) == null ? null : System.Text.RegularExpressions.Regex.Replace(TextOf(go), "</?color[^>]*>", "");
					sb.AppendLine(string.Format("  {0} ({1:F0}, {2:F0}){3}", go.name, p.x, p.y, text == null ? "" : " \"" + text + "\""));
				}
			}
			TouchScreenKeyboard k = TouchScreenKeyboard.current;
			if (k != null)
			{
				sb.AppendLine("keyboard open: \"" + k.text + "\"");
			}
			return sb.ToString();
		}

		/// <summary>The text of a TextMesh, of the game's own Text component (its m_str) or its number in digit textures (TextureNum's m_num).</summary>
		static string TextOf(GameObject go)
		{
			TextMesh tm = go.GetComponent<TextMesh>();
			if (tm != null && tm.text != "")
			{
				return tm.text;
			}
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
			{
				FieldInfo f = b.GetType().Name == "Text" ? b.GetType().GetField("m_str") : b.GetType().Name == "TextureNum" ? b.GetType().GetField("m_num") : null;
				if (f != null)
				{
					return Convert.ToString(f.GetValue(b));
				}
			}
			return null;
		}
	}
}
