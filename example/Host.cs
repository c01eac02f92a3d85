// The host's part, which Unity and the phone play: it registers and builds the room scene, runs the
// frames, reports focus, and takes a player's input (or the Android side's replies) as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Holds the object pressed between press, drag and release; most other commands act and then run
/// one frame.
/// </summary>
public class Host
{
	/// <summary>
	/// Drag and release message it only while it is set, so a drag with no press only moves the
	/// pointer.
	/// </summary>
	private GameObject _pressed;

	// What the phone's store lists for each product the game sells.
	static readonly Dictionary<string, string> StorePrices = new Dictionary<string, string>
	{
		["art_1"] = "0.99 €", ["art_2"] = "1.99 €", ["art_3"] = "2.99 €", ["art_4"] = "3.99 €", ["art_5"] = "1.49 €",
	};

	/// <summary>Builds the room scene, runs the first frame and reports focus, as a phone's launch does.</summary>
	public Host()
	{
		StandInStore.Prices = StorePrices;
		// Index 0 lets a later load of level 0 rebuild the room; the next call builds it for the
		// launch.
		Engine.Scenes[0] = RoomScene.Build;
		RoomScene.Build();
		Engine.Frame();
		Engine.Focus(true);
	}

	/// <summary>
	/// Matches the exact name among Engine.All(), inactive objects too; when a name is shared, the
	/// first in that list wins.
	/// </summary>
	public static GameObject Find(string name) => Engine.All().FirstOrDefault(g => g.name == name);

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Execute(string line)
	{
		// These are what bad input gives: a missing word, an unparsable number or bool, a missing
		// component, an unconvertible argument; the line is reported and reading goes on.
		try { return Run(line); }
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException || e is InvalidCastException)
		{
			Console.WriteLine("cannot run: " + line);
			return true;
		}
	}

	bool Run(string line)
	{
		// A null separator array splits on any whitespace; a blank line gives no words and does
		// nothing.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		GameObject go = w.Length > 1 ? Find(w[1]) : null;
		// For focus, wait, drag and key the second word is a value, not an object name.
		if (w.Length > 1 && go == null && w[0] != "focus" && w[0] != "wait" && w[0] != "drag" && w[0] != "key")
		{
			Console.WriteLine("unknown object: " + w[1]);
			return true;
		}
		switch (w[0])
		{
			case "tap":
				Input.mousePosition = go.transform.position;
				Engine.Message(go, "OnMouseDown");
				Engine.Message(go, "OnMouseUp");
				break;
			case "press":
				_pressed = go;
				Input.mousePosition = go.transform.position;
				Engine.Message(go, "OnMouseDown");
				break;
			case "drag":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				Engine.PointerTarget = w.Length > 3 ? Find(w[3]) : null;
				if (_pressed != null) Engine.Message(_pressed, "OnMouseDrag");
				break;
			case "release":
				if (_pressed != null) Engine.Message(_pressed, "OnMouseUp");
				_pressed = null;
				Engine.PointerTarget = null;
				break;
			case "send":
				Send(go, w[2], w.Skip(3).ToArray());
				break;
			case "toggle":
				go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
				break;
			case "key":
				if (!Enum.TryParse(w[1], out KeyCode key)) { Console.WriteLine("unknown key: " + w[1]); return true; }
				// The key is held for exactly one frame; returning here skips the extra frame that
				// most commands run.
				Engine.Keys.Add(key);
				Engine.Frame();
				Engine.Keys.Clear();
				return true;
			case "trigger":
			case "untrigger":
				GameObject other = Find(w[2]);
				string message = w[0] == "trigger" ? "OnTriggerEnter" : "OnTriggerExit";
				// Each side gets the message with the other's collider, as a contact between them
				// would report it.
				Engine.Message(go, message, other.GetComponent<Collider>());
				Engine.Message(other, message, go.GetComponent<Collider>());
				break;
			case "focus":
				Engine.Focus(w[1] == "on");
				break;
			case "wait":
				// Frames are 1/30 s, so wait 1.5 runs 45 frames (1.5 × 30, rounded); it stops
				// early once a script quits, and zero or less runs none.
				for (int i = (int)Math.Round(Number(w[1]) * 30); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
				return !Engine.QuitRequested;
			case "show":
				Show(go);
				return true;
			case "prefs":
				foreach (var p in Engine.Prefs.OrderBy(p => p.Key)) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				return true;
			case "quit":
				Application.Quit();
				return false;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				return true;
		}
		// This frame lets Update and coroutines answer the action, unless a script asked to quit
		// during it.
		if (!Engine.QuitRequested) Engine.Frame();
		return !Engine.QuitRequested;
	}

	// One argument goes through SendMessage, read as the method's parameter type; more are a
	// caller's direct call.
	static void Send(GameObject go, string method, string[] args)
	{
		MethodInfo m = Engine.Components(go).Select(c => Engine.Method(c.GetType(), method, args.Length)).FirstOrDefault(x => x != null);
		// A UI button's OnClick can also call GameObject.SetActive directly.
		if (m == null && method == "SetActive" && args.Length == 1) { go.SetActive(bool.Parse(args[0])); return; }
		// For example, "2.5" becomes the float 2.5 for a float parameter; with no method found the
		// strings pass unconverted.
		object[] values = m == null ? args : args.Select((a, i) => Convert.ChangeType(a, m.GetParameters()[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
		// SendMessage carries one value, so two or more go by Invoke on the first component of the
		// declaring type; otherwise SendMessage gets the first value, or null when there is none.
		if (values.Length > 1 && m != null)
			m.Invoke(m.IsStatic ? null : Engine.Components(go).First(c => m.DeclaringType.IsInstanceOfType(c)), values);
		else
			go.SendMessage(method, values.FirstOrDefault());
	}

	static void Show(GameObject go)
	{
		Transform t = go.transform;
		Console.WriteLine(go.name + ": active " + go.activeSelf + ", tag " + go.tag + ", position " + t.position + ", rotation " + Euler(t.rotation) + ", scale " + t.localScale);
		foreach (Component c in Engine.Components(go))
		{
			string s = c is Text x ? "text: " + x.text
				: c is TextMesh m ? "text: " + m.text
				: c is Toggle o ? "toggle: " + o.isOn
				: c is Renderer r ? "renderer: enabled " + r.enabled + ", texture " + r.material.mainTexture + ", color " + r.material.color
				: c is Animator a ? "animator: state " + a.state + string.Concat(a.parameters.Select(p => ", " + p.Key + " " + p.Value))
				: c is AudioSource u ? "audio: clip " + u.clip + ", playing " + u.isPlaying
				: c is Rigidbody b ? "velocity: " + b.velocity
				: null;
			if (s != null) Console.WriteLine("  " + s);
		}
		// Drawn holds what any OnGUI drew in the last frame, so it is listed under every object
		// with an OnGUI method, not only under the one that drew it.
		if (Engine.Components(go).Any(c => Engine.Method(c.GetType(), "OnGUI", 0) != null))
			foreach (string drawn in Engine.Drawn) Console.WriteLine("  drawn: " + drawn);
		if (t.Cast<Transform>().Any()) Console.WriteLine("  children: " + string.Join(", ", t.Cast<Transform>().Select(k => k.name)));
	}

	// The rotation as Unity's Euler angles (around z, then x, then y), each 0 to 360.
	static Vector3 Euler(Quaternion q)
	{
		// Adding 360 before the remainder brings negatives into range: -90 becomes 270.
		double Deg(double radians) => (radians * 180 / Math.PI + 360) % 360;
		// The identity (0, 0, 0, 1) gives (0, 0, 0); the clamp keeps rounding just past ±1 from
		// making asin return NaN.
		return new Vector3((float)Deg(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
			(float)Deg(Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y))),
			(float)Deg(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z))));
	}
}
