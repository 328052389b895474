// Stand-in for the Unity engine's services and small components (UnityEngine.Time, Debug, Screen, Application,
// PlayerPrefs, Input, SystemInfo, JsonUtility, audio, Camera, ParticleSystem, TrailRenderer, textures, and the
// SceneManagement / UI namespaces): headless, with state set by the host (UnityHost.Host) and nothing drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// A fixed 1/60 second in this stub, unlike Unity, which reports the measured time of the
		/// last frame.
		/// </summary>
		public static float deltaTime { get { return World.Step; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString())); }
	}

	public static class Screen
	{
		internal static int w = 640, h = 1136;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public static class Application
	{
		internal static readonly List<string> openedUrls = new List<string>();
		internal static bool quitCalled;
		/// <summary>
		/// A fixed string in this stub, unlike Unity, which returns the application's bundle
		/// identifier.
		/// </summary>
		public static string identifier { get { return "com.example.app"; } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		/// <summary>
		/// Only records and prints the URL; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); Console.WriteLine("[Application.OpenURL] " + url); }
		/// <summary>
		/// Only sets a flag and prints; unlike Unity, the program keeps running and frames go on.
		/// </summary>
		public static void Quit() { quitCalled = true; Console.WriteLine("[Application.Quit]"); }
	}

	// Kept in <folder>/playerprefs.json; the folder is STUB_DATA_DIR (or a temporary one), or the host's choice.
	public static class PlayerPrefs
	{
		static string folder;
		static Dictionary<string, int> ints;
		static Dictionary<string, string> strings;

		internal static string Folder
		{
			get
			{
				if (folder == null)
				{
					string env = Environment.GetEnvironmentVariable("STUB_DATA_DIR");
					folder = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "unity-stub-data") : env;
				}
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		internal static void SetFolder(string f) { folder = f; ints = null; strings = null; }

		static string FilePath { get { return Path.Combine(Folder, "playerprefs.json"); } }

		class Stored { public Dictionary<string, int> ints { get; set; } public Dictionary<string, string> strings { get; set; } }

		static void Load()
		{
			if (ints != null) return;
			ints = new Dictionary<string, int>();
			strings = new Dictionary<string, string>();
			if (!File.Exists(FilePath)) return;
			Stored s = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
			if (s != null && s.ints != null) ints = s.ints;
			if (s != null && s.strings != null) strings = s.strings;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { Load(); int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Load(); strings.Remove(key); ints[key] = value; }
		public static string GetString(string key, string defaultValue) { Load(); string v; return strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Load(); ints.Remove(key); strings[key] = value ?? ""; }
		public static void Save()
		{
			Load();
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new Stored { ints = ints, strings = strings }));
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		internal static bool touching;
		internal static Vector2 touchPos;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

		/// <summary>
		/// At most one touch in this stub, unlike Unity, which reports every finger on the screen.
		/// </summary>
		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Vector3 mousePosition { get { return touchPos; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touching) throw new ArgumentException("Index out of bounds.");
			Touch t = new Touch();
			t.position = touchPos;
			return t;
		}
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown) nextDown.Add(key);
			else nextUp.Add(key);
		}
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(nextDown); up.UnionWith(nextUp);
			nextDown.Clear(); nextUp.Clear();
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { touching = false; down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { string env = Environment.GetEnvironmentVariable("STUB_DEVICE_ID"); return string.IsNullOrEmpty(env) ? "stub-device-0001" : env; }
		}
	}

	// Public fields only, as Unity's serializer reads them (properties are left alone).
	public static class JsonUtility
	{
		/// <summary>
		/// Only public fields are read and written here, since IncludeFields takes no account of
		/// SerializeField, unlike Unity's JsonUtility, which also handles private fields marked
		/// [SerializeField].
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver
			{
				Modifiers =
				{
					ti =>
					{
						if (ti.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object) return;
						for (int i = ti.Properties.Count - 1; i >= 0; i--)
							if (ti.Properties[i].AttributeProvider is System.Reflection.PropertyInfo) ti.Properties.RemoveAt(i);
					}
				}
			}
		};
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only a flag is set and nothing plays; unlike Unity, isPlaying stays true after a
		/// non-looping clip would have ended, until Stop is called.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public sealed class AudioListener : Behaviour { }

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		/// <summary>
		/// Returns the first enabled Camera found in the scene, unlike Unity, which looks only for
		/// a camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return (Camera)World.FindObjectOfType(typeof(Camera)); } }
	}

	public sealed class ParticleSystem : Component { }

	public sealed class TrailRenderer : Component
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public int width { get { return m_width; } }
		public int height { get { return m_height; } }
		public TextureWrapMode wrapMode { get; set; }
	}

	// Keeps the picture's bytes and reads its size from a PNG or JPEG header; draws nothing.
	public sealed class Texture2D : Texture
	{
		byte[] png;

		internal Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { m_width = width; m_height = height; }

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_width = BigEndian(data, 16);
				m_height = BigEndian(data, 20);
				png = (byte[])data.Clone();
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte marker = data[i + 1];
					int len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						m_height = (data[i + 5] << 8) | data[i + 6];
						m_width = (data[i + 7] << 8) | data[i + 8];
						png = null;
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		public byte[] EncodeToPNG() { return png != null ? (byte[])png.Clone() : BlankPng(m_width, m_height); }

		static int BigEndian(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }

		// A transparent picture of the texture's size.
		static byte[] BlankPng(int w, int h)
		{
			w = Math.Max(1, w); h = Math.Max(1, h);
			var raw = new MemoryStream();
			byte[] row = new byte[1 + w * 4];
			for (int y = 0; y < h; y++) raw.Write(row, 0, row.Length);
			var z = new MemoryStream();
			using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
				raw.WriteTo(zs);
			var o = new MemoryStream();
			o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new MemoryStream();
			WriteInt(ihdr, w); WriteInt(ihdr, h);
			ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(o, "IHDR", ihdr.ToArray());
			Chunk(o, "IDAT", z.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(t, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { t, data })
				foreach (byte b in part)
				{
					crc ^= b;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			WriteInt(s, (int)~crc);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.UI
{
	// Only so that `using UnityEngine.UI;` compiles; the game uses no type from it.
	internal static class UsingPlaceholder { }
}
