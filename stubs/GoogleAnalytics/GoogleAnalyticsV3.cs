// Stand-in for the Google Analytics V3 plug-in: each call prints a line.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) { Console.WriteLine("[analytics] screen " + title); }

	public void LogEvent(string category, string action, string label, long value) {
		Console.WriteLine("[analytics] event {0}/{1}/{2}/{3}", category, action, label, value);
	}
}
