/*
 * Burgu turns a handle about its local z axis, negating the amount when isTers is set, and keeps
 * the running total in newz; reset tweens that total back off and clears it.
 */
using UnityEngine;
using Prime31.GoKitLite;
using Prime31;

[System.Serializable]
public class Burgu {
	public GameObject handle;
	public bool isTers;
	
	private int resetTweenId;
	private float newz;
	
	public void rotate(float val) {
		if(isTers)
			val *= -1;
		
		Vector3 rot = handle.transform.localEulerAngles;
		rot.z += val;
		newz += val;
		
		handle.transform.localEulerAngles = rot;
	}
	
	public void reset() {
		Vector3 rotEuler = handle.transform.localEulerAngles;
		float z = rotEuler.z;
		float oldz = newz;
		newz = 0;
		if(!GoKitLite.instance.isTweenActive(resetTweenId)) {
			resetTweenId = GoKitLite.instance.customAction(handle.transform, 0.4f, delegate(Transform trans, float t) {
				// With z=40 and oldz=30, the angle goes from 40 at t=0 to 10 at t=1.
				rotEuler.z = z-t*oldz;
				handle.transform.localEulerAngles = rotEuler;
			}, 0f, GoKitLiteEasing.Linear.EaseNone).getId();
		}
	}
}
