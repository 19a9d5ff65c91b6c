// Stand-ins for Unity's Application, Time, Debug, PlayerPrefs (in memory), Input, Screen,
// SystemInfo and Social (never signed in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>What OpenURL was asked to open, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static bool quitRequested { get; private set; }

		internal static void ResetRecords()
		{
			openedURLs.Clear();
			quitRequested = false;
			logMessageReceived = null;
		}

		internal static void Log(string message, LogType type)
		{
			Console.WriteLine(message);
			if (logMessageReceived != null) {
				// Handlers always receive an empty stack trace here, where Unity passes one.
				logMessageReceived(message, string.Empty, type);
			}
		}

		public static int loadedLevel {
			get { return Host.loadedLevel; }
		}

		public static string loadedLevelName {
			get { return Host.SceneName(Host.loadedLevel); }
		}

		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Host.pendingLoad = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Host.SceneIndex(name));
		}

		/// <summary>Activates at the end of a frame once allowSceneActivation is true.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			Host.pendingAsync = new AsyncOperation { sceneIndex = index };
			return Host.pendingAsync;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return LoadLevelAsync(Host.SceneIndex(name));
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Time
	{
		public static float time {
			get { return Host.time; }
		}

		public static float deltaTime {
			get { return Host.deltaTime; }
		}

		public static float timeScale {
			get { return Host.timeScale; }
			set { Host.timeScale = value; }
		}

		/// <summary>Unscaled simulated seconds since the start.</summary>
		public static float realtimeSinceStartup {
			get { return Host.realTime; }
		}

		public static float timeSinceLevelLoad {
			get { return Host.time - Host.levelLoadTime; }
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed at false here; Unity reports true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild {
			get { return false; }
		}

		public static void Log(object message)
		{
			Application.Log(message == null ? "Null" : message.ToString(), LogType.Log);
		}

		public static void LogWarning(object message)
		{
			// The prefix reaches logMessageReceived handlers too, as does LogError's; Unity passes
			// the message unprefixed.
			Application.Log("Warning: " + message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Application.Log("Error: " + message, LogType.Error);
		}

		public static void LogException(Exception e)
		{
			// The stack trace is joined into the message here, not passed separately as Unity
			// does.
			Application.Log(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace, LogType.Exception);
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key)
		{
			return Host.keysDown.Contains(key);
		}
	}

	/// <summary>Fixed values the host may set.</summary>
	public static class Screen
	{
		public static int width, height, sleepTimeout;
		public static float dpi;

		internal static void Reset()
		{
			width = 960;
			height = 640;
			dpi = 160f;
			sleepTimeout = 0;
		}

		static Screen()
		{
			Reset();
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "stand-in-device";
		public static string operatingSystem = "Stand-in OS";
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
	}

	/// <summary>Never signed in: progress reports answer false.</summary>
	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated {
				get { return false; }
			}
		}

		public static ILocalUser localUser {
			get { return new LocalUser(); }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) {
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			// Always reports failure here without contacting Game Center.
			if (callback != null) {
				callback(false);
			}
		}
	}
}
