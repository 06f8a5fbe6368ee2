// Stand-in for the game engine's static services (Time, Input, PlayerPrefs, Application, Screen,
// Debug, Random, QualitySettings, LayerMask, Physics): the members the scripts call; the host sets input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeAsDouble;
		internal static bool inFixedStep;
		internal static float frameDelta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get { return (float)timeAsDouble; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, C, P, R, Escape }

	/// <summary>Input for one frame, as the host set it.</summary>
	public static class Input
	{
		internal static readonly List<Touch> frameTouches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static int touchCount { get { return frameTouches.Count; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		/// <summary>
		/// Only button 0 is ever reported here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float f ? f : 0f; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string s ? s : ""; }
	}

	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return pendingLevel != null; } }

		/// <summary>At the end of the frame the scene is replaced by the one registered under that name.</summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.levels.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}

		/// <summary>No browser is started: the address is printed.</summary>
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		/// <summary>
		/// The size changes at once and the fullscreen flag is ignored, whereas Unity switches
		/// resolution when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(Convert.ToString(message)); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "chassie" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	/// <summary>The game's physics settings: which layers are kept apart. No physics is simulated.</summary>
	public static class Physics
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.UnionWith(new[] { (layer1, layer2), (layer2, layer1) });
			else ignored.ExceptWith(new[] { (layer1, layer2), (layer2, layer1) });
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains((layer1, layer2)); }
	}
}
