using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The example player: starts a scene on a screen of a size and plays the engine's part, taking
/// the player's commands one a line.
/// </summary>
public static class Host
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "Splash";
		string[] size = (args.Length > 1 ? args[1] : "800x480").Split('x');
		Start(scene, int.Parse(size[0]), int.Parse(size[1]));
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Do(line);
		return 0;
	}

	/// <summary>A fresh world on a screen of that size; setup runs before the scene loads; then the first frame.</summary>
	public static void Start(string scene, int width = 800, int height = 480, Action setup = null)
	{
		Engine.Reset();
		Screen.SetResolution(width, height, true);
		Scenes.Register();
		if (setup != null) setup();
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>Runs one command; a scene it loaded gets its first frame, as at the start.</summary>
	public static void Do(string line)
	{
		int printed = Engine.Printed.Count;
		Run(line);
		if (Engine.Printed.FindLastIndex(l => l.StartsWith("[scene] ")) >= printed) Engine.Frame();
	}

	static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x;
		bool at = w.Length == 3 && w[0] == "tap" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
		GameObject target = w.Length > 1 && !at ? GameObject.Find(w[1]) : null;
		if (w.Length > 1 && target == null && !at && w[0] != "key" && w[0] != "wait")
		{
			Console.WriteLine("no active object named " + w[1]);
			return;
		}
		switch (w[0])
		{
			case "tap":
				if (!at && target.guiTexture == null) { Console.WriteLine(w[1] + " is no GUI texture"); return; }
				Vector2 point = at ? new Vector2(Number(w[1]), Number(w[2])) : target.guiTexture.screenRect.center;
				Engine.SetMouse(point, true, false);
				Engine.AddTouch(point, TouchPhase.Began);
				Engine.Frame();
				Engine.SetMouse(point, false, true);
				Engine.AddTouch(point, TouchPhase.Ended);
				Engine.Frame();
				break;
			case "key":
				Engine.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(Number(w[1]));
				break;
			case "enter":
			case "exit":
				Engine.Trigger(target, GameObject.Find("Player").collider, w[0] == "enter");
				Engine.Frame();
				break;
			case "hit":
				Engine.Collide(target, GameObject.Find("Chassis").collider);
				Engine.Frame();
				break;
			case "break":
				UnityEngine.Object.Destroy(target.hingeJoint);
				Engine.Frame();
				break;
			case "move":
				target.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				break;
			case "set":
				Set(target, w[2], w[3]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: tap NAME, tap X Y, key NAME, wait SECONDS, enter NAME, exit NAME, hit NAME, move NAME X Y Z, set NAME COMPONENT.MEMBER VALUE, break NAME, show");
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The host's physics standing in: sets a field or property of a component, e.g. Drivetrain.velo 10.</summary>
	static void Set(GameObject target, string member, string value)
	{
		string[] parts = member.Split('.');
		Component c = null;
		foreach (Component each in target.GetComponents<Component>())
			if (each.GetType().Name == parts[0]) c = each;
		if (c == null) { Console.WriteLine(target.name + " has no " + parts[0]); return; }
		FieldInfo f = c.GetType().GetField(parts[1]);
		PropertyInfo p = f == null ? c.GetType().GetProperty(parts[1]) : null;
		Type type = f != null ? f.FieldType : p.PropertyType;
		object v;
		if (type == typeof(Vector3))
		{
			string[] xyz = value.Split(',');
			v = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
		}
		else v = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(c, v);
		else p.SetValue(c, v);
	}

	/// <summary>Every enabled GUI element: textures by name with their screen rectangle, texts with their text.</summary>
	static void Show()
	{
		Console.WriteLine("-- " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.active) continue;
			foreach (GUITexture t in go.GetComponents<GUITexture>())
				if (t.enabled) Console.WriteLine("texture " + go.name + " " + t.screenRect);
			foreach (GUIText t in go.GetComponents<GUIText>())
				if (t.enabled) Console.WriteLine("text " + go.name + ": " + t.text.Replace("\n", "\\n"));
		}
	}
}
