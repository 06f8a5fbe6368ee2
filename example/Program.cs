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
		string[] plain = Array.FindAll(args, a => !a.Contains('='));
		string scene = plain.Length > 0 ? plain[0] : "Splash";
		string[] size = (plain.Length > 1 ? plain[1] : "800x480").Split('x');
		Start(scene, int.Parse(size[0]), int.Parse(size[1]), () => Saved(Array.FindAll(args, a => a.Contains('='))));
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Do(line);
		return 0;
	}

	/// <summary>Values saved by an earlier session of the game: an int, a float or a string by the value's form.</summary>
	static void Saved(string[] values)
	{
		foreach (string pair in values)
		{
			string key = pair.Substring(0, pair.IndexOf('=')), value = pair.Substring(pair.IndexOf('=') + 1);
			int i;
			float f;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
			else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, value);
		}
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
			case "get":
				string[] path = w[2].Split('.');
				object value = Component(target, path[0]);
				foreach (string member in path[1..])
					if (value != null) value = Read(value, member);
				if (value != null) Console.WriteLine(Format(value));
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: tap NAME, tap X Y, key NAME, wait SECONDS, enter NAME, exit NAME, hit NAME, move NAME X Y Z, set NAME COMPONENT.MEMBER VALUE, get NAME COMPONENT.MEMBER, break NAME, show");
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>The host's physics standing in: sets a field or property of a component, e.g. Drivetrain.velo 10.</summary>
	static void Set(GameObject target, string member, string value)
	{
		string[] parts = member.Split('.');
		Component c = Component(target, parts[0]);
		if (c == null) return;
		FieldInfo f = c.GetType().GetField(parts[1]);
		PropertyInfo p = f == null ? c.GetType().GetProperty(parts[1]) : null;
		Type type = f != null ? f.FieldType : p.PropertyType;
		object v;
		if (type == typeof(Vector3))
		{
			string[] xyz = value.Split(',');
			v = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
		}
		else if (type.IsEnum) v = Enum.Parse(type, value, true);
		else v = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (f != null) f.SetValue(c, v);
		else p.SetValue(c, v);
	}

	static Component Component(GameObject target, string type)
	{
		Component c = null;
		foreach (Component each in target.GetComponents<Component>())
			if (each.GetType().Name == type) c = each;
		if (c == null) Console.WriteLine(target.name + " has no " + type);
		return c;
	}

	static object Read(object owner, string member)
	{
		FieldInfo f = owner.GetType().GetField(member);
		PropertyInfo p = f == null ? owner.GetType().GetProperty(member) : null;
		object value = f != null ? f.GetValue(owner) : p != null ? p.GetValue(owner) : null;
		if (f == null && p == null) Console.WriteLine(owner.GetType().Name + " has no " + member);
		else if (value == null) Console.WriteLine("null");
		return value;
	}

	/// <summary>A value as set writes one: numbers of vectors, rotations and colours joined by commas.</summary>
	static string Format(object value)
	{
		if (value is float n) return n.ToString("0.###", CultureInfo.InvariantCulture);
		FieldInfo[] fields = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
		if (value.GetType().IsValueType && fields.Length > 0 && Array.TrueForAll(fields, f => f.FieldType == typeof(float)))
			return string.Join(",", Array.ConvertAll(fields, f => Format(f.GetValue(value))));
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>Every enabled GUI element: textures by name with their screen rectangle and colour, texts with their
	/// text, place on screen, colour and font; every enabled camera with its pose and field of view.</summary>
	static void Show()
	{
		Console.WriteLine("-- " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s, quality " + QualitySettings.GetQualityLevel() + ", listener volume " + Format(AudioListener.volume));
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.active) continue;
			foreach (GUITexture t in go.GetComponents<GUITexture>())
				if (t.enabled) Console.WriteLine("texture " + go.name + " " + t.screenRect + " [colour " + Format(t.color) + "]");
			foreach (GUIText t in go.GetComponents<GUIText>())
			{
				if (!t.enabled) continue;
				Vector3 p = go.transform.position;
				Vector2 at = new Vector2(p.x * Screen.width + t.pixelOffset.x, p.y * Screen.height + t.pixelOffset.y);
				Console.WriteLine("text " + go.name + ": " + t.text.Replace("\n", "\\n") + " [at " + Format(at) + "; colour " + Format(t.material.color) + (t.font != null ? "; font " + t.font.name : "") + "]");
			}
			foreach (Camera c in go.GetComponents<Camera>())
				if (c.enabled) Console.WriteLine("camera " + go.name + " [at " + Format(go.transform.position) + "; rotation " + Format(go.transform.eulerAngles) + "; fov " + Format(c.fov) + "]");
		}
	}
}
