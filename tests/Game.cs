using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example player as a user does: a fresh world, a scene, the player's commands.</summary>
static class Game
{
	/// <summary>PlayerPrefs cleared, the screen class worked out anew, setup before the scene loads.</summary>
	public static void Start(string scene, Action setup = null, int width = 800, int height = 480)
	{
		Engine.Out = TextWriter.Null;
		typeof(LevelProps).GetField("isHD", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.Start(scene, width, height, setup);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Do(c);
	}

	public static GameObject Obj(string name) { return GameObject.Find(name); }
	public static GUITexture Tex(string name) { return GameObject.Find(name).guiTexture; }
	public static string Text(string name) { return GameObject.Find(name).guiText.text; }
	public static bool Shown(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && (go.guiTexture != null ? go.guiTexture.enabled : go.guiText.enabled);
	}
	public static int Count(string line) { return Engine.Printed.FindAll(l => l.Contains(line)).Count; }
	public static string Scene { get { return Application.loadedLevelName; } }
}
