// Stand-in for the game engine's rendering types (renderers, materials, shaders, textures, meshes, cameras,
// lights, text meshes): the engine can't be had here. Nothing is drawn; each holds what the code sets and
// gives it back. The camera's point conversions are real math from its transform and lens settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here. Unity's Shader.Find returns null when no shader has
		/// that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureFormat
	{
		RGB24 = 3,
	}

	public class Texture2D : Texture
	{
		readonly TextureFormat format;
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		// Reads from the screen, which is blank here: the read area turns black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}

		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

		public void SetPixel(int x, int y, Color c)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			pixels[y * width + x] = c;
		}

		public Color[] GetPixels(int miplevel) => (Color[])pixels.Clone();

		public void SetPixels(Color[] colors, int miplevel) { System.Array.Copy(colors, pixels, pixels.Length); }

		// Bilinear sample at u, v in 0..1 over the pixel centres, clamped at the edges.
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
			float tx = fx - x0, ty = fy - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		// A PNG file of the pixels (8-bit RGB, rows top first).
		public byte[] EncodeToPNG()
		{
			var raw = new System.IO.MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b);
				}
			}
			var packed = new System.IO.MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; header[9] = 2;
			PngChunk(png, "IHDR", header);
			PngChunk(png, "IDAT", packed.ToArray());
			PngChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return ~crc;
		}

		static void PngChunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4], crc = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(len, data.Length);
			s.Write(len);
			byte[] body = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
			data.CopyTo(body, 4);
			s.Write(body);
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(crc, Crc32(body));
			s.Write(crc);
		}

		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Shader shader;
		public Vector2 mainTextureOffset;

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			mainTextureOffset = source.mainTextureOffset;
			foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
		}
		public Material() { }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var f) ? f : 0f;
	}

	public class Renderer : Component
	{
		Material shared;
		bool instanced;

		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// The engine gives each renderer its own copy of the shared material the first time `material` is read.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					shared = shared == null ? new Material() : new Material(shared);
					instanced = true;
				}
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		public Material sharedMaterial
		{
			get => shared;
			set { shared = value; instanced = false; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3>();

		public void SetPosition(int index, Vector3 position)
		{
			while (positions.Count <= index) positions.Add(Vector3.zero);
			positions[index] = position;
		}

		public Vector3 GetPosition(int index) => positions[index];
	}

	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];

		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get => m_vertices;
			set { m_vertices = value; RecalculateBounds(); }
		}

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_vertices[0], Vector3.zero);
			foreach (var v in m_vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>
		/// Does nothing here, because this mesh keeps no normals. Unity computes normals from the
		/// triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh mesh
		{
			get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; }
			set => m_mesh = value;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor;

		// The enabled camera tagged "MainCamera"; in a placeholder scene that has none, its "Main Camera" child,
		// made as a placeholder makes what is asked for.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				if (EngineHost.PlaceholderScene == null) return null;
				GameObject go = EngineHost.PlaceholderScene.transform.Find("Main Camera").gameObject;
				go.tag = "MainCamera";
				return go.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Here this is always the full screen size. In Unity a camera's pixel size follows its
		/// viewport rect.
		/// </summary>
		static float pixelWidth => Screen.width;
		static float pixelHeight => Screen.height;
		static float aspect => pixelWidth / pixelHeight;

		// Half sizes of the view at distance 1 (perspective) or of the view box (orthographic).
		float HalfHeight(float distance) => orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeight(position.z), hw = hh * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeight(local.z), hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / hw * 0.5f + 0.5f, local.y / hh * 0.5f + 0.5f, local.z);
		}

		Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(o, transform.rotation * Vector3.forward);
			}
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position)
			=> ViewportPointToRay(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
	}
}
