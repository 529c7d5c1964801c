// Stand-ins for UnityEngine's asset types (engine stand-in): art is a blank placeholder that keeps the values set; textures hold real pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
		/// <summary> The pixels, bottom row first as in Unity; the GPU copy is the same array here. </summary>
		internal Color32[] pixels;
		internal Color32[] Pixels { get { if (pixels == null || pixels.Length != width * height) pixels = new Color32[width * height]; return pixels; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipChain arguments are ignored here; Unity honours both.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		static Color32 To32(Color c) { return new Color32(B(c.r), B(c.g), B(c.b), B(c.a)); }
		static byte B(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = To32(color); }
		public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
		/// <summary>
		/// Does nothing here, unlike Unity, which uploads the pixels to the GPU; SetPixel already
		/// wrote the one shared array.
		/// </summary>
		public void Apply() { }

		/// <summary> Copies a block of the active RenderTexture (Unity's y runs up from the bottom) to (destX, destY). </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			if (rt == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx < rt.width && sy < rt.height && dx < width && dy < height) Pixels[dy * width + dx] = rt.Pixels[sy * rt.width + sx];
				}
		}

		/// <summary> Decodes PNG or JPEG bytes into this texture, as Unity does: false, and an 8x8 question-mark size, when they are no image. </summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { width = height = 8; pixels = null; return false; }
			width = img.Width; height = img.Height;
			Color32[] p = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = ((height - 1 - y) * width + x) * 4;
					p[y * width + x] = new Color32(img.Data[i], img.Data[i + 1], img.Data[i + 2], img.Data[i + 3]);
				}
			pixels = p;
			return true;
		}

		byte[] TopDownRgba()
		{
			byte[] b = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = Pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					b[i] = c.r; b[i + 1] = c.g; b[i + 2] = c.b; b[i + 3] = c.a;
				}
			return b;
		}

		public byte[] EncodeToPNG()
		{
			using MemoryStream ms = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(TopDownRgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
			return ms.ToArray();
		}

		public byte[] EncodeToJPG(int quality = 75)
		{
			using MemoryStream ms = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WriteJpg(TopDownRgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
			return ms.ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		/// <summary>
		/// Always makes a new texture, unlike Unity, which may hand back one from its pool.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture { width = width, height = height }; }
		/// <summary>
		/// Empty here; Unity returns the texture to its pool.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Cubemap : Texture { }

	public static class Graphics
	{
		/// <summary> Copies the source's pixels into the destination, scaled to its size (nearest pixel). </summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (source == null || dest == null) return;
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					dest.Pixels[y * dest.width + x] = source.Pixels[y * source.height / dest.height * source.width + x * source.width / dest.width];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
	}

	public class Font : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Shader : Object
	{
		Shader(string name) { this.name = name; }
		Shader() : this("Standard") { }
		static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
		/// <summary> The shader of that name: the same object each time, as Unity finds one in its build. </summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			// Any name gives a shader here, unlike Unity, which returns null for a shader not in
			// the build.
			if (!loaded.TryGetValue(name, out Shader s)) loaded[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Renderer owner;
		Shader shaderRef;

		Material() : this(Shader.Find("Standard")) { name = "Default-Material"; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shaderRef = source.shaderRef; name = source.name;
			foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value;
		}
		internal override Object CloneObject() { return new Material(this); }

		/// <summary> A shader brings its main properties with their defaults: particle shaders a tint colour, others _Color. </summary>
		public Shader shader
		{
			get { return shaderRef; }
			set
			{
				shaderRef = value;
				string n = value == null ? "" : value.name;
				if (n.Contains("Particles")) { if (!props.ContainsKey("_TintColor")) props["_TintColor"] = new Color(0.5f, 0.5f, 0.5f, 0.5f); }
				else if (!n.StartsWith("Skybox") && !props.ContainsKey("_Color")) props["_Color"] = Color.white;
				if (!props.ContainsKey("_MainTex")) props["_MainTex"] = null;
			}
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public bool HasProperty(string name) { return props.ContainsKey(name); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetInt(string name, int value) { props[name] = (float)value; }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST.offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { props[name + "_ST.scale"] = value; }
		public Vector2 GetTextureScale(string name) { return Get(name + "_ST.scale", Vector2.one); }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}
}

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
