// Stands in for the Unity engine's rendering types: Renderer, MeshRenderer, LineRenderer, Material, Shader,
// Texture, Texture2D, Mesh, MeshFilter, TextMesh, Font, GUI, GUIUtility. They keep their state and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		MiddleCenter = 4
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material(Shader.Find("Diffuse")) };

		public bool enabled { get; set; } = true;
		/// <summary>
		/// This returns the shared entry in the array; Unity's material getter first makes a copy
		/// for this renderer.
		/// </summary>
		public Material material { get { return m_materials[0]; } set { m_materials[0] = value; } }
		public Material[] materials { get { return m_materials; } set { m_materials = value; } }

		internal override Component CloneFor(GameObject go)
		{
			Renderer r = (Renderer)base.CloneFor(go);
			r.m_materials = (Material[])m_materials.Clone();
			return r;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
		public void SetWidth(float start, float end) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// A new shader comes back for any name; Unity returns null for a name it cannot find.
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
			color = Color.white;
		}

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public bool HasProperty(string name) { return m_props.ContainsKey(name); }
		public Color GetColor(string name) { return m_props.ContainsKey(name) ? (Color)m_props[name] : Color.white; }
		public void SetColor(string name, Color c) { m_props[name] = c; }
		public Texture GetTexture(string name) { return m_props.ContainsKey(name) ? (Texture)m_props[name] : null; }
		public void SetTexture(string name, Texture t) { m_props[name] = t; }
		public void SetTextureOffset(string name, Vector2 offset) { m_props[name + "_ST"] = offset; }
		public void SetVector(string name, Vector4 v) { m_props[name] = v; }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			m_pixels = new Color[w * h];
		}

		public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		/// <summary>
		/// A wrong-sized array is cut or partly copied without complaint; Unity reports an error.
		/// </summary>
		public void SetPixels(Color[] colors) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
		/// <summary>
		/// Out-of-range coordinates are always clamped here; Unity clamps or repeats them by the
		/// texture's wrap mode, which repeats by default.
		/// </summary>
		public Color GetPixel(int x, int y) { return m_pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(bottom, top, fy);
		}

		/// <summary>Nothing is drawn, so the screen reads back black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
			{
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
				{
					m_pixels[(destY + y) * width + destX + x] = Color.black;
				}
			}
		}

		public void Apply() { }

		/// <summary>Reads the size of a PNG; its pixels stay blank (art is not shown).</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted; Unity's LoadImage also reads JPG.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return false;
			}
			Resize(BigEndian(data, 16), BigEndian(data, 20));
			return true;
		}

		static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

		/// <summary>A real PNG (8-bit RGBA) of the pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = m_pixels[y * width + x];
					raw.Write(new byte[] { c.r, c.g, c.b, c.a }, 0, 4);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
			{
				raw.WriteTo(zs);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			PutBigEndian(ihdr, 0, width);
			PutBigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void PutBigEndian(byte[] d, int i, int v)
		{
			d[i] = (byte)(v >> 24);
			d[i + 1] = (byte)(v >> 16);
			d[i + 2] = (byte)(v >> 8);
			d[i + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			PutBigEndian(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];

		/// <summary>The box around the vertices.</summary>
		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0)
				{
					return new Bounds(Vector3.zero, Vector3.zero);
				}
				Vector3 lo = vertices[0], hi = vertices[0];
				foreach (Vector3 v in vertices)
				{
					lo = Vector3.Min(lo, v);
					hi = Vector3.Max(hi, v);
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; } = new Mesh();
		/// <summary>
		/// This returns the shared mesh itself; Unity's mesh getter makes a copy for this filter on
		/// first use.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Font : Object
	{
		public Material material { get; set; } = new Material(Shader.Find("Diffuse"));
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	/// <summary>
	/// The text is only kept in memory and never reaches the system clipboard that Unity's property
	/// reads and writes.
	/// </summary>
	public static class GUIUtility
	{
		// The clipboard; the game reaches it by reflection as the engine keeps it non-public.
		static string systemCopyBuffer { get; set; } = "";
	}
}
