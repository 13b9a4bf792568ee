// Stand-in for Unity's runtime services: Time (a virtual, deterministic clock), Application (data and
// StreamingAssets folders, URLs, log event), Debug, PlayerPrefs (a JSON file in the data folder), Screen,
// Input, Camera, the yield instructions and the attributes the game's scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static int FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;

		/// <summary>
		/// Each frame is a fixed step of 1/FrameRate seconds, for example 1/30 s while
		/// targetFrameRate keeps its default of -1, unlike Unity, which measures the real time
		/// between frames; realtimeSinceStartup here also only adds up these steps.
		/// </summary>
		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = 1f / FrameRate;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}
		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High = 4 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = 18
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; }
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		/// <summary>The host sets it (tests and the example); English by default.</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		static string s_DataPath;
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null) SetDataPath(null);
				return s_DataPath;
			}
		}
		internal static void SetDataPath(string path)
		{
			path = path ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "wakeup-game");
			Directory.CreateDirectory(path);
			s_DataPath = path;
			PlayerPrefs.Load();
		}
		/// <summary>
		/// Only prints the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index) => Debug.Log("LoadLevel " + index + " (the stand-in has one scene)");
		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
	}

	public static class Debug
	{
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.RaiseLog(text, "", type);
		}
		public static void Log(object message) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogException(Exception e) => Write(e, LogType.Exception);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		internal static void Load()
		{
			s_Values = File.Exists(FilePath)
				? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
				: new Dictionary<string, object>();
		}
		public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_Values));
		/// <summary>
		/// Every set writes the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		static void Set(string key, object value) { _ = Application.persistentDataPath; s_Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue)
		{
			_ = Application.persistentDataPath;
			return s_Values.TryGetValue(key, out var v) ? (T)Convert.ChangeType(v, typeof(T)) : defaultValue;
		}
		public static void SetInt(string key, int value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static void SetString(string key, string value) => Set(key, value);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) { _ = Application.persistentDataPath; return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (s_Values.Remove(key)) Save(); }
		public static void DeleteAll() { _ = Application.persistentDataPath; s_Values.Clear(); Save(); }
	}

	public static class Screen
	{
		/// <summary>
		/// Writable and fixed at 640 by 1136 here, whereas Unity's Screen.width and height are
		/// read-only and report the real window size.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class Input
	{
		internal static bool s_ButtonDown, s_ButtonUp, s_ButtonHeld;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever read as pressed; every other button gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && s_ButtonDown;
		public static bool GetMouseButton(int button) => button == 0 && (s_ButtonDown || s_ButtonHeld);
	}

	/// <summary>Screen points and world points are the same in the stand-in.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first active, enabled camera in the scene without checking the MainCamera
		/// tag, which Unity requires.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var go in EngineHost.AllSceneObjects())
				{
					var cam = go.GetComponent<Camera>();
					if (cam != null && cam.isActiveAndEnabled) return cam;
				}
				return null;
			}
		}
		/// <summary>
		/// Returns the point unchanged, where Unity projects it through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		internal float m_Until;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal int m_DoneFrame;
		public bool isDone => Time.frameCount >= m_DoneFrame;
		internal AsyncOperation() { m_DoneFrame = Time.frameCount + 1; }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}
