// Stand-in for the NGUI 3 user interface library: widgets that hold their values, buttons, toggles,
// sliders and popups that run their delegates, tweens that jump to their ends, a grid laid out as a
// column, NGUITools, EventDelegate and the localization table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace AnimationOrTween {
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public class EventDelegate {
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute() {
		if (mCallback != null) mCallback();
		else if (target != null) return Engine.Call(target, methodName, null);
		return mCallback != null;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate d in list.ToList()) d.Execute();
	}

	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}

public class UIRect : MonoBehaviour {
	public class AnchorPoint {
		public int absolute;
	}
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int width = 100, height = 100;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget {
	public Texture mainTexture;

	public void MakePixelPerfect() {
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UIButton : MonoBehaviour {
	public static UIButton current;
	public bool isEnabled = true;
	public string normalSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() {
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

/// <summary>A widget whose onChange delegates run when its value changes, and once when it starts.</summary>
public class UIValueWidget<T> : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	protected T mValue;
	bool mStarted;

	public T value {
		get { return mValue; }
		set {
			bool changed = !EqualityComparer<T>.Default.Equals(mValue, value);
			mValue = value;
			if (changed && mStarted) Notify();
		}
	}

	void Start() {
		mStarted = true;
		Notify();
	}

	protected virtual void Notify() { EventDelegate.Execute(onChange); }
}

public class UIToggle : UIValueWidget<bool> {
	void OnClick() { value = !value; }
}

public class UISlider : UIValueWidget<float> { }

public class UIPopupList : UIValueWidget<string> {
	public static UIPopupList current;
	public List<string> items = new List<string>();

	protected override void Notify() {
		current = this;
		base.Notify();
		current = null;
	}
}

/// <summary>Lays the active children out in a column, cellHeight apart.</summary>
public class UIGrid : MonoBehaviour {
	public float cellHeight = 1f;

	/// <summary>
	/// This always makes one column in child order. NGUI's UIGrid also uses cellWidth, arrangement,
	/// maxPerLine and sorting.
	/// </summary>
	public void Reposition() {
		int i = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0, -cellHeight * i++, 0);
		}
	}
}

public class UIScrollView : MonoBehaviour {
	/// <summary>
	/// NGUI places the content by its bounds against the panel, but this only sets the view's own
	/// position to zero.
	/// </summary>
	public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

/// <summary>Jumps to its end: PlayForward to "to", PlayReverse to "from"; it keeps the direction.</summary>
public abstract class UITweener : MonoBehaviour {
	public float delay;
	public float duration = 1f;
	public AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;

	protected abstract void Sample(bool atEnd);

	/// <summary>
	/// The end value is set at once, with no wait for delay or duration and no onFinished
	/// delegates, unlike NGUI's tweens, which animate over time.
	/// </summary>
	public void PlayForward() {
		direction = AnimationOrTween.Direction.Forward;
		Sample(true);
	}

	public void PlayReverse() {
		direction = AnimationOrTween.Direction.Reverse;
		Sample(false);
	}

	public void ResetToBeginning() { Sample(direction == AnimationOrTween.Direction.Reverse); }
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample(bool atEnd) { transform.localPosition = atEnd ? to : from; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(bool atEnd) { transform.localScale = atEnd ? to : from; }
}

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f, value = 1f;
	/// <summary>
	/// Only this field changes. NGUI's TweenAlpha also applies the alpha to its widget or panel.
	/// </summary>
	protected override void Sample(bool atEnd) { value = atEnd ? to : from; }
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		// Unlike NGUI's AddChild, this does not give the copy its parent's layer.
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

/// <summary>Reads Resources/Localization.txt: a header "KEY,Language,..." and one row a key.</summary>
public static class Localization {
	static string[] mLanguages;
	static Dictionary<string, string[]> mTable;
	static int mIndex;

	static void Load() {
		if (mTable != null) return;
		mTable = new Dictionary<string, string[]>();
		// The table is read from a file beside the program, not through Resources.Load as in NGUI,
		// and a missing file throws.
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
		mLanguages = Split(lines[0]).Skip(1).ToArray();
		foreach (string line in lines.Skip(1).Where(l => l.Trim().Length > 0)) {
			List<string> cells = Split(line);
			mTable[cells[0]] = cells.Skip(1).ToArray();
		}
	}

	static List<string> Split(string line) {
		List<string> cells = new List<string>();
		string cell = string.Empty;
		bool quoted = false;
		for (int i = 0; i < line.Length; i++) {
			char c = line[i];
			if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"') { cell += '"'; i++; }
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted) { cells.Add(cell); cell = string.Empty; }
			else cell += c;
		}
		cells.Add(cell);
		return cells;
	}

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	public static string language {
		get { Load(); return mLanguages[mIndex]; }
		set { Load(); int i = Array.IndexOf(mLanguages, value); if (i >= 0) mIndex = i; }
	}

	public static string Get(string key) {
		Load();
		string[] row;
		if (mTable.TryGetValue(key, out row) && mIndex < row.Length && row[mIndex].Length > 0) return row[mIndex];
		return key;
	}

	public static string Format(string key, params object[] parameters) { return string.Format(Get(key), parameters); }
}
