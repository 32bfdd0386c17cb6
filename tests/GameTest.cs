using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh process would: the static state of the game and of the
/// stand-ins goes back to what it was before any scene, and the output is captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	static Dictionary<FieldInfo, object> initial;
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		if (initial == null) {
			initial = Statics ().ToDictionary (f => f, f => Copy (f.GetValue (null)));
		}
		foreach (var field in initial) {
			if (Container (field.Value)) {
				Refill (field.Key.GetValue (null), field.Value);
			} else if (!field.Key.IsInitOnly) {
				field.Key.SetValue (null, field.Value);
			}
		}
		Environment.SetEnvironmentVariable ("WWW_ROOT", null);
		Environment.SetEnvironmentVariable ("EVERYPLAY_SUPPORTED", null);
		Console.SetOut (output);
	}

	static IEnumerable<FieldInfo> Statics ()
	{
		foreach (Type t in typeof(Sap).Assembly.GetTypes ().Concat (typeof(GameObject).Assembly.GetTypes ())) {
			if (t.IsGenericTypeDefinition) {
				continue;
			}
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (t.TypeHandle);
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsLiteral) {
					yield return f;
				}
			}
		}
	}

	static bool Container (object v)
	{
		return (v is IList && !(v is Array)) || v is IDictionary;
	}

	static object Copy (object v)
	{
		if (!Container (v)) {
			return v;
		}
		if (v is IList) {
			return ((IList)v).Cast<object> ().ToList ();
		}
		return ((IDictionary)v).Cast<DictionaryEntry> ().ToList ();
	}

	static void Refill (object target, object saved)
	{
		if (target is IList) {
			((IList)target).Clear ();
			foreach (object o in (IList)saved) {
				((IList)target).Add (o);
			}
		} else {
			((IDictionary)target).Clear ();
			foreach (DictionaryEntry e in (IList)saved) {
				((IDictionary)target).Add (e.Key, e.Value);
			}
		}
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		SceneManager.isPro = false;
	}

	/// <summary>
	/// Runs the commands and gives what they printed.
	/// </summary>
	protected string Run (params string[] commands)
	{
		return Said (() => {
			foreach (string c in commands) {
				Commands.Run (c);
			}
		});
	}

	protected string Start ()
	{
		return Said (Scene.Build);
	}

	/// <summary>
	/// From the start screen to playing, the first-time info closed.
	/// </summary>
	protected void Play ()
	{
		Start ();
		Run ("click startButton", "wait 4", "click InfoClose", "wait 1");
	}

	protected static T Get<T> (string name)
	{
		return Commands.Find (name).GetComponent<T> ();
	}

	protected static Vector3 ScreenOf (string name, string camera = "Main Camera")
	{
		return Get<Camera> (camera).WorldToScreenPoint (Commands.Find (name).transform.position);
	}

	protected static Note Marker (int value)
	{
		FieldInfo f = typeof(Note).GetField ("value", BindingFlags.Instance | BindingFlags.NonPublic);
		return Markers ().First (n => (int)f.GetValue (n) == value);
	}

	protected static Note[] Markers ()
	{
		return Commands.Find ("Notalar").transform.Cast<Transform> ().Select (t => t.GetComponent<Note> ()).ToArray ();
	}

	/// <summary>
	/// A command with a screen position, such as "touch X Y".
	/// </summary>
	protected static string At (string command, Vector3 p, float dx = 0)
	{
		return FormattableString.Invariant ($"{command} {p.x + dx} {p.y}");
	}

	/// <summary>
	/// What the game prints while the action runs.
	/// </summary>
	protected string Said (Action action)
	{
		int from = output.GetStringBuilder ().Length;
		action ();
		return output.ToString ().Substring (from);
	}

	/// <summary>
	/// A folder for WWW_ROOT holding only the given files, paths under it with their text.
	/// </summary>
	protected static void Serve (params string[] pathsAndTexts)
	{
		string root = Path.Combine (Path.GetTempPath (), "www-" + Guid.NewGuid ().ToString ("N"));
		for (int i = 0; i < pathsAndTexts.Length; i += 2) {
			string file = Path.Combine (root, pathsAndTexts [i]);
			Directory.CreateDirectory (Path.GetDirectoryName (file));
			File.WriteAllText (file, pathsAndTexts [i + 1]);
		}
		Directory.CreateDirectory (root);
		Environment.SetEnvironmentVariable ("WWW_ROOT", root);
	}
}
