// Stand-in for Unity's assets and asset bundles: an AssetBundle is a folder under StreamingAssets;
// a TextAsset comes from name.json, a GameObject from the prefab file name.json (see PrefabLoader), and a
// Sprite, Texture2D or AudioClip is a blank placeholder of that name (the art and sound are blank).
// AudioSource keeps its state and prints a line for each play, pause and stop (there is no sound device).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string m_Folder;
		readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
		AssetBundle(string folder) { m_Folder = folder; name = Path.GetFileName(folder); }

		public static AssetBundle LoadFromFile(string path)
		{
			if (!Directory.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return new AssetBundle(path);
		}
		/// <summary>
		/// The bundle is loaded at once, inside this call. Unity loads it in the background
		/// instead.
		/// </summary>
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name, Type type)
		{
			string key = type.Name + ":" + name;
			if (m_Loaded.TryGetValue(key, out var cached)) return cached;
			Object asset = null;
			string file = Path.Combine(m_Folder, name + ".json");
			if (type == typeof(TextAsset))
			{
				if (File.Exists(file)) asset = new TextAsset(File.ReadAllText(file)) { name = name };
			}
			else if (type == typeof(GameObject))
			{
				if (File.Exists(file)) asset = PrefabLoader.Load(name, JObject.Parse(File.ReadAllText(file)), this);
			}
			else if (type == typeof(Sprite)) asset = Sprite.Blank(name);
			else if (type == typeof(Texture2D)) asset = new Texture2D(100, 100) { name = name };
			else if (type == typeof(AudioClip)) asset = new AudioClip { name = name };
			if (asset == null) return null;
			m_Loaded[key] = asset;
			return asset;
		}
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest { asset = LoadAsset<T>(name) };
	}

	public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
	public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() => text;
	}

	public enum TextureFormat { RGBA32 = 4 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>A texture of transparent pixels that keeps what is written to it.</summary>
	public class Texture2D : Texture
	{
		readonly Color[] m_Pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
		/// <summary>
		/// The format and mipChain arguments are ignored; Unity uses them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
		/// <summary>
		/// Apply does nothing here. In Unity it uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		internal static Sprite Blank(string name) => new Sprite { name = name, texture = new Texture2D(100, 100) { name = name }, rect = new Rect(0, 0, 100, 100) };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) => m_Textures[name] = value;
		public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var t) ? t : null;
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip reports one second, unlike Unity, which gives the clip's real length.
		/// </summary>
		public float length => 1f;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		static string Name(AudioClip c) => c == null ? "(no clip)" : c.name;
		public void Play() { isPlaying = clip != null; Console.WriteLine("sound: play " + Name(clip) + (loop ? " (loop)" : "")); }
		public void Pause() { isPlaying = false; Console.WriteLine("sound: pause " + Name(clip)); }
		public void Stop() { isPlaying = false; Console.WriteLine("sound: stop " + Name(clip)); }
		public void PlayOneShot(AudioClip c) => Console.WriteLine("sound: one shot " + Name(c));
		/// <summary>
		/// volumeScale is ignored, unlike in Unity, where it scales the shot's volume.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
	}
}
