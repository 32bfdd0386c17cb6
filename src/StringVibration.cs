/*
 * Shakes the six strings for visual feedback. Start wraps each udStrings transform in a
 * VibrationS, shake(id) restarts that string's shake, and stopAll halts every one. Each VibrationS
 * keeps its tween id so it can stop the previous shake.
 */
using UnityEngine;

using Prime31.GoKitLite;

public class StringVibration : MonoBehaviour {

	public Transform[] udStrings = new Transform[6];
	private VibRec[] stringsEnum = new VibRec[6];
	public VibrationS[] vibrations = new VibrationS[6];
	public struct VibRec{
		public Vector3 orjPos;
		public float shakeIns;
		public int shakeWay;
	}

	void Start () {
		for(int i=0;i<stringsEnum.Length;i++){
			vibrations[i] = new VibrationS(udStrings[i]);
			stringsEnum[i].orjPos = Vector3.zero;
			stringsEnum[i].shakeIns = 0;
			stringsEnum[i].shakeWay = 1;
		}
	}
	public void shake(int id){
		vibrations[id].vibrate();
	}
	
	public void stopAll(){
		foreach(VibrationS vib in vibrations){
			vib.stop();
		}
	}
}

public class VibrationS{
	public int shakeWay = 1;
	public Vector3 orjPos;
	public float shakeIns;
	public Transform udString;
	private int vibTweenId;
	
	public VibrationS(Transform udstr){
		udString = udstr;
		orjPos = udString.localPosition;
	}
	public void vibrate(){
		// Stopping first keeps at most one shake tween per string; each shake lasts 0.8 s with
		// amount 0.15.
		stop();
		vibTweenId = GoKitLite.instance.customAction(udString.gameObject.transform, 0.8f, GoKitLiteActions.shakePosition(udString.gameObject.transform,0.15f),0,GoKitLiteEasing.Linear.EaseNone).getId();
	}

	public void stop(){
		
		GoKitLite.instance.stopTween(vibTweenId,true);
	}
}
