// Stands in for the Unity engine's UnityEngine.WWW: a real HTTP request. As a hosts file would, every request
// goes to GAME_SERVER (default http://127.0.0.1:8400) keeping the URL's path and query.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly Task m_task;
		readonly int m_frame = Time.frameCount;
		byte[] m_bytes;
		string m_error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			m_task = Run(postData);
		}

		static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server))
			{
				server = "http://127.0.0.1:8400";
			}
			Uri u = new Uri(url);
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Run(byte[] postData)
		{
			try
			{
				HttpResponseMessage res = postData == null
					? await s_http.GetAsync(Redirect(url))
					: await s_http.PostAsync(Redirect(url), new ByteArrayContent(postData));
				byte[] body = await res.Content.ReadAsByteArrayAsync();
				if (res.IsSuccessStatusCode)
				{
					m_bytes = body;
				}
				else
				{
					m_bytes = new byte[0];
					m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception ex)
			{
				m_bytes = new byte[0];
				m_error = ex.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public string url { get; private set; }
		/// <summary>As in the engine, a download is seen done from the next frame on, never in the frame that started it.</summary>
		public bool isDone { get { return m_task.IsCompleted && Time.frameCount != m_frame; } }
		public ThreadPriority threadPriority { get; set; }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { m_task.Wait(); return m_bytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>Art is missing: a bundle that did download gives a blank placeholder.</summary>
		public AssetBundle assetBundle
		{
			get { return error == null ? new AssetBundle(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)) : null; }
		}

		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		internal AssetBundle(string name) { this.name = name; }

		public Object mainAsset { get { return Resources.Blank(name, null); } }

		public Object Load(string name, Type type) { return Resources.Blank(name, type); }

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources
	{
		/// <summary>The game's data files (text assets) are read from the Resources folder beside the program.</summary>
		static string DataFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".txt", ".bytes", ".json", ".csv", ".tsv" })
			{
				if (File.Exists(Path.Combine(dir, path + ext)))
				{
					return Path.Combine(dir, path + ext);
				}
			}
			return null;
		}

		/// <summary>A text asset from its file (null when there is none); art is missing, so anything else is blank.</summary>
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset))
			{
				string file = DataFile(path);
				if (file == null)
				{
					return null;
				}
				TextAsset t = new TextAsset();
				t.name = Path.GetFileName(path);
				t.bytes = File.ReadAllBytes(file);
				return t;
			}
			return Blank(Path.GetFileName(path), type);
		}

		/// <summary>
		/// The art is missing, but a screen needs its prefab's parts and what they carry: `prefab/<name>.prefab`
		/// beside the data files lists them, a part a line: its path under the root, then component names, each followed
		/// by its fields or properties as name=value (a number, a text, an x,y,z vector, an array's length, or the
		/// name of a component on the same part, or a blank asset's name); fields before any component are the part's own
		/// (layer=N); the path `.` is the root itself. A component the part has already is set, not added again.
		/// </summary>
		static void Parts(GameObject root, string[] lines)
		{
			foreach (string line in lines)
			{
				string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#"))
				{
					continue;
				}
				GameObject part = root == null ? new GameObject(w[0]) : w[0] == "." ? root : root.transform.Find(w[0]).gameObject;
				Component c = null;
				for (int i = 1; i < w.Length; i++)
				{
					int eq = w[i].IndexOf('=');
					if (eq < 0)
					{
						Type t = GameObject.FindType(w[i]);
						c = part.GetComponent(t) ?? part.AddComponent(t);
						continue;
					}
					string name = w[i].Substring(0, eq), v = w[i].Substring(eq + 1);
					object o = (object)c ?? part;
					System.Reflection.FieldInfo f = o.GetType().GetField(name);
					System.Reflection.PropertyInfo p = f == null ? o.GetType().GetProperty(name) : null;
					Type type = f != null ? f.FieldType : p.PropertyType;
					string[] xyz = v.Split(',');
					object value = typeof(Component).IsAssignableFrom(type) ? part.GetComponent(type)
						: typeof(Object).IsAssignableFrom(type) ? Blank(v, type)
						: type.IsArray ? Array.CreateInstance(type.GetElementType(), int.Parse(v))
						: type == typeof(Vector3) ? new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]))
						: type.IsEnum ? Enum.Parse(type, v) : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
					if (f != null)
					{
						f.SetValue(o, value);
					}
					else
					{
						p.SetValue(o, value);
					}
				}
			}
		}

		/// <summary>The scene's objects besides its root (the scene file is missing): from `<scene>.unity`, as a prefab's parts.</summary>
		internal static void SceneObjects(string scene)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", scene + ".unity");
			if (File.Exists(file))
			{
				Parts(null, File.ReadAllLines(file));
			}
		}

		internal static Object Blank(string name, Type type)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject go = GameObject.Placeholder(name);
				string parts = Path.Combine(AppContext.BaseDirectory, "Resources", "prefab", name + ".prefab");
				if (File.Exists(parts))
				{
					Parts(go, File.ReadAllLines(parts));
				}
				return go;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				return GameObject.Placeholder(name).AddComponent(type);
			}
			Object o = typeof(Texture).IsAssignableFrom(type) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public byte[] bytes { get; internal set; } = new byte[0];
	}
}
