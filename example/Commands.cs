/*
 * Drives the game from typed lines: Run splits a line into words, picks a command by the first
 * word, and then either finds an object and prints or changes it, or sets the static Input fields
 * and steps the engine. Input commands go through Frame, which runs one Engine.Frame and then
 * clears the touches, mouse down, mouse up and key. Those last one frame, while mouseHeld and
 * mousePosition keep their values. Wait turns seconds into frames at 60 per second. Show, Values,
 * Plain and Format print an object and its components through reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's typed commands: each one sets the input of some frames and runs them, or prints
/// what the scene holds. Screen positions are pixels from the bottom left.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Frames per second used to turn seconds into frames, so Wait(0.5f) runs 30 frames.
	/// </summary>
	const float fps = 60f;

	/// <summary>
	/// Runs one command line; false once the game has quit.
	/// </summary>
	public static bool Run (string line)
	{
		// Runs of spaces are dropped, so rest holds the words after the command joined by single
		// spaces.
		string[] a = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) {
			return true;
		}
		string rest = string.Join (" ", a.Skip (1));
		// A command with too few words indexes past the end of a, and a number or toggle value
		// that can't be parsed throws FormatException; both are reported below.
		try {
			switch (a [0]) {
			case "click":
				GameObject clicked = Find (rest);
				if (clicked == null || !clicked.activeInHierarchy) {
					Console.WriteLine (clicked == null ? "no object named " + rest : rest + " is not active");
				} else {
					clicked.SendMessage ("OnClick", null, SendMessageOptions.DontRequireReceiver);
					// 1/fps times fps rounds to one, so a click is followed by exactly one frame.
					Wait (1 / fps);
				}
				break;
			case "set":
				Set (a [1], string.Join (" ", a.Skip (2)));
				break;
			case "touch":
				// touch is a drag with no steps: a Began frame at the point, then an Ended frame
				// there, two frames in all.
				Drag (F (a [1]), F (a [2]), F (a [1]), F (a [2]), 0);
				break;
			case "drag":
				// Ten steps make 12 frames: Began, ten Moved, then Ended.
				Drag (F (a [1]), F (a [2]), F (a [3]), F (a [4]), 10);
				break;
			case "pinch":
				Pinch (F (a [1]));
				break;
			case "mouse":
				Input.mouseDown = a [1] == "down";
				Input.mouseUp = a [1] == "up";
				// Any word but up leaves the button held, and Frame clears only mouseDown and
				// mouseUp, so the hold carries into later commands.
				Input.mouseHeld = a [1] != "up";
				Input.mousePosition = new Vector3 (F (a [2]), F (a [3]));
				Frame ();
				Input.mouseHeld = a [1] != "up";
				break;
			case "key":
				if (a [1] != "escape") {
					Console.WriteLine ("unknown key " + a [1]);
					break;
				}
				Input.keyDown = KeyCode.Escape;
				Frame ();
				break;
			case "wait":
				Wait (F (a [1]));
				break;
			case "gui":
				// gui with no name runs the GUI pass with nothing pressed.
				GUILayout.pressed = rest.Length > 0 ? rest : null;
				Engine.Gui ();
				GUILayout.pressed = null;
				break;
			case "show":
				Show (rest);
				break;
			case "prefs":
				foreach (var entry in PlayerPrefs.entries) {
					Console.WriteLine ("{0} = {1}", entry.Key, Format (entry.Value));
				}
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine ("unknown command " + a [0]);
				break;
			}
		} catch (IndexOutOfRangeException) {
			Console.WriteLine ("missing value: " + line);
		} catch (FormatException) {
			Console.WriteLine ("not a number: " + line);
		}
		// Any command whose frames make the game request quitting also ends the loop, not only
		// quit.
		return !Application.quitRequested;
	}

	public static GameObject Find (string name)
	{
		return Engine.FindAny (name);
	}

	public static void Wait (float seconds)
	{
		// Rounds to whole frames with at least one: 0.01 seconds gives 1 frame, 0 gives 1 frame, 2
		// gives 120.
		for (int i = 0; i < Math.Max (1, (int)Math.Round (seconds * fps)); i++) {
			Engine.Frame ();
		}
	}

	static float F (string s)
	{
		// Invariant culture reads a dot as the decimal point whatever the machine's locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	// One frame with the input set, which is then let go.
	static void Frame ()
	{
		Engine.Frame ();
		// Touches are cleared so each touch phase is seen in one frame only.
		Input.touches = new Touch[0];
		Input.mouseDown = Input.mouseUp = false;
		Input.keyDown = KeyCode.None;
	}

	static Touch Finger (int id, Vector2 at, Vector2 from, TouchPhase phase)
	{
		return new Touch { fingerId = id, position = at, deltaPosition = at - from, phase = phase };
	}

	// A finger down at the start, moved in steps to the end and lifted; the mouse follows it.
	static void Drag (float x1, float y1, float x2, float y2, int steps)
	{
		Vector2 from = new Vector2 (x1, y1), to = new Vector2 (x2, y2), last = from;
		Input.mousePosition = from;
		Input.mouseDown = Input.mouseHeld = true;
		Input.touches = new[] { Finger (0, from, from, TouchPhase.Began) };
		Frame ();
		for (int i = 1; i <= steps; i++) {
			// Step i of n lies i/n of the way: dragging 0 0 to 100 50 in 10 steps puts step 3 at
			// (30, 15). With steps 0 the loop is skipped.
			Vector2 at = from + new Vector2 ((x2 - x1) * i / steps, (y2 - y1) * i / steps);
			Input.mousePosition = at;
			Input.touches = new[] { Finger (0, at, last, TouchPhase.Moved) };
			Frame ();
			last = at;
		}
		Input.mouseHeld = false;
		Input.mouseUp = true;
		// After the full loop last already equals to, so the Ended touch has zero delta.
		Input.touches = new[] { Finger (0, to, last, TouchPhase.Ended) };
		Frame ();
	}

	// Two fingers about the screen's centre, moved apart by distance pixels (together when negative).
	static void Pinch (float distance)
	{
		Vector2 center = new Vector2 (Screen.width / 2f, Screen.height / 2f);
		float gap = 200f;
		Vector2 a = center - new Vector2 (gap / 2, 0), b = center + new Vector2 (gap / 2, 0);
		Input.touches = new[] { Finger (0, a, a, TouchPhase.Began), Finger (1, b, b, TouchPhase.Began) };
		Frame ();
		for (int i = 1; i <= 10; i++) {
			// Each of the ten frames moves each finger distance/20 outward, so the 200 pixel gap
			// changes by distance in all: pinch 100 ends 300 apart, pinch -100 ends 100 apart.
			Vector2 step = new Vector2 (distance / 20, 0);
			Input.touches = new[] { Finger (0, a - step, a, TouchPhase.Moved), Finger (1, b + step, b, TouchPhase.Moved) };
			a = a - step;
			b = b + step;
			Frame ();
		}
		Input.touches = new[] { Finger (0, a, a, TouchPhase.Ended), Finger (1, b, b, TouchPhase.Ended) };
		Frame ();
	}

	static void Set (string name, string value)
	{
		GameObject go = Find (name);
		if (go == null) {
			Console.WriteLine ("no object named " + name);
			return;
		}
		// Checked in this order, so an object with several of these widgets gets only the first
		// one set.
		if (go.GetComponent<UIToggle> () != null) {
			go.GetComponent<UIToggle> ().value = bool.Parse (value);
		} else if (go.GetComponent<UISlider> () != null) {
			go.GetComponent<UISlider> ().value = F (value);
		} else if (go.GetComponent<UIPopupList> () != null) {
			go.GetComponent<UIPopupList> ().value = value;
		} else {
			Console.WriteLine (name + " has no toggle, slider or popup");
			return;
		}
		// One frame lets the scripts react to the new value.
		Wait (1 / fps);
	}

	/// <summary>
	/// Prints the object, its children, its world and screen position and each component's plain
	/// values: widgets' values, scripts' public and static fields.
	/// </summary>
	static void Show (string name)
	{
		GameObject go = Find (name);
		if (go == null) {
			Console.WriteLine ("no object named " + name);
			return;
		}
		// The screen position is the one that the camera of the object's own tree sees.
		Transform root = go.transform;
		// Climbs to the top of the hierarchy so a UI object finds the camera under UI Root.
		while (root.parent != null) {
			root = root.parent;
		}
		// The search includes the root itself; with no camera in the tree, Camera.main is used.
		Camera cam = root.gameObject.GetComponentInChildren<Camera> () ?? Camera.main;
		// With no camera the position is zero, and a z of zero or less, at or behind the camera,
		// prints as -.
		Vector3 screen = cam == null ? Vector3.zero : cam.WorldToScreenPoint (go.transform.position);
		Console.WriteLine ("{0}{1} at {2} screen {3}", name, go.activeInHierarchy ? "" : " (inactive)", go.transform.position,
			screen.z > 0 ? screen.ToString () : "-");
		// Children show their own active flag, while the object itself shows whether it is active
		// in the hierarchy.
		Console.WriteLine ("  children: " + string.Join (", ", go.transform.Cast<Transform> ().Select (t => t.name + (t.gameObject.activeSelf ? "" : " (inactive)"))));
		foreach (Component c in go.GetComponents<Component> ()) {
			Console.WriteLine ("  {0}: {1}", c.GetType ().Name, string.Join (", ", Values (c)));
		}
	}

	static System.Collections.Generic.IEnumerable<string> Values (Component c)
	{
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		// Only the component's own class and its direct base class are read.
		foreach (Type t in new[] { c.GetType (), c.GetType ().BaseType }) {
			foreach (FieldInfo f in t.GetFields (flags | BindingFlags.DeclaredOnly)) {
				// Public fields and static fields of any access are listed; constants and names
				// containing '<' are skipped.
				if ((f.IsPublic || f.IsStatic) && !f.IsLiteral && !f.Name.Contains ("<") && Plain (f.FieldType)) {
					// Static fields are read with a null target.
					yield return f.Name + "=" + Format (f.GetValue (f.IsStatic ? null : c));
				}
			}
			foreach (PropertyInfo p in t.GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				// Indexers are skipped, and so are properties declared by types in the UnityEngine
				// namespace.
				if (p.GetIndexParameters ().Length == 0 && Plain (p.PropertyType) && t.Namespace != "UnityEngine") {
					yield return p.Name + "=" + Format (p.GetValue (c));
				}
			}
		}
	}

	static bool Plain (Type t)
	{
		// Arrays count only when their elements are primitive, so an int[] is printed but a
		// string[] is not.
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Rect)
			|| (t.IsArray && t.GetElementType ().IsPrimitive);
	}

	static string Format (object v)
	{
		// IFormattable values print with invariant culture, so 0.5 prints with a dot on any
		// locale.
		if (v is IFormattable) {
			return ((IFormattable)v).ToString (null, CultureInfo.InvariantCulture);
		}
		if (v is Array) {
			// Arrays print element by element: an int[] holding 1 and 2 prints as [1, 2].
			return "[" + string.Join (", ", ((IEnumerable)v).Cast<object> ().Select (Format)) + "]";
		}
		return v == null ? "null" : v.ToString ();
	}
}
