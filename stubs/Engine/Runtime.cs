// Stand-in for Unity's player services: time, application, saved preferences, input, log and device.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum KeyCode { None, Escape }

	public static class Time
	{
		private static readonly Stopwatch relogio = Stopwatch.StartNew();

		public static float time { get { return (float)relogio.Elapsed.TotalSeconds; } }
		public static float realtimeSinceStartup { get { return time; } }

		// One frame of a 60 fps player.
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Application
	{
		// Set by the host or a test.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// No scenes are written: loading a level records its name.
		public static string loadedLevelName;

		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

		public static bool HasKey(string key) { return valores.ContainsKey(key); }
		public static void SetInt(string key, int value) { valores[key] = value; }
		public static void SetFloat(string key, float value) { valores[key] = value; }
		public static void SetString(string key, string value) { valores[key] = value; }
		public static int GetInt(string key) { return Convert.ToInt32(Le(key, 0)); }
		public static float GetFloat(string key) { return Convert.ToSingle(Le(key, 0f)); }
		public static string GetString(string key) { return Convert.ToString(Le(key, ""), CultureInfo.InvariantCulture); }

		private static object Le(string key, object padrao)
		{
			object v;
			return valores.TryGetValue(key, out v) ? v : padrao;
		}
	}

	public static class Input
	{
		// The key that the host presses for this frame.
		public static KeyCode keyDown = KeyCode.None;

		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == keyDown;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public static class SystemInfo
	{
		// One stable identifier of this machine.
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class iPhoneSettings
	{
		public static string uniqueIdentifier { get { return SystemInfo.deviceUniqueIdentifier; } }
	}
}
