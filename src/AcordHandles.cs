/*
 * While SceneManager.state is States.Acording, a mouse press on this object's collider, or on its
 * first child's collider, starts an adjustment. Each frame after that, horizontal mouse movement
 * rotates every Burgu in targetHandles, shifts value, and sets the playing AudioSource's pitch to
 * 1+value. On release, value is stored in Sap.instance.zeroPitches[tel], which OnEnable reads
 * back. reset fades the pitch back to 1, resets the handles and stores zero.
 */
using UnityEngine;
using Prime31.GoKitLite;
using Prime31;

public class AcordHandles : MonoBehaviour {
	
	public int tel;
	
	private float value;
	
	private float mouseLatestPos;
	private bool isAdjusting;
	public Burgu[] targetHandles;
	private Collider collider2;
	private AudioSource source;
	private int resetTweenId;
	
	public UILabel valueLabel;
	
	void Start() {
		if(transform.childCount > 0)
			collider2 = transform.GetChild(0).collider;
	}
	
	void OnEnable() {
		value = Sap.instance.zeroPitches[tel];
		setLabel();
	}
	
	void Update () {
		if(SceneManager.state != States.Acording)
			return;
		
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(collider.Raycast(ray, out hit, 100.0f) || (collider2 != null && collider2.Raycast(ray, out hit, 100.0f))) {
				isAdjusting = true;
				mouseLatestPos = Input.mousePosition.x;
				source = Sap.instance.playSound(tel, 0);
			}
		}
		
		if(isAdjusting) {
			foreach(Burgu burgu in targetHandles) {
				burgu.rotate(mouseLatestPos - Input.mousePosition.x);
			}
			// Moving the mouse 100 pixels left adds 0.1, so pitch goes from 1.0 to 1.1, and moving
			// right lowers it.
			value += (mouseLatestPos - Input.mousePosition.x)/1000;
			source.pitch = 1+value;
			setLabel();
			// Stored after use so the next frame measures only its own movement.
			mouseLatestPos = Input.mousePosition.x;
		}
		
		if(isAdjusting && Input.GetMouseButtonUp(0)) {
			Sap.instance.zeroPitches[tel] = value;
			isAdjusting = false;
		}
	}
	
	public void reset() {
		source = Sap.instance.playSound(tel, 0);
		float oldVal = value;
		if(!GoKitLite.instance.isTweenActive(resetTweenId)) {
			// oldVal is captured before value is zeroed, so the pitch fades from 1+oldVal to 1
			// over 0.4 s; no second tween starts while one is active.
			resetTweenId = GoKitLite.instance.customAction(transform, 0.4f, delegate(Transform trans, float t) {
				source.pitch = 1+oldVal*(1-t);
			}, 0f, GoKitLiteEasing.Linear.EaseNone).getId();
		}
		foreach(Burgu burgu in targetHandles) {
			burgu.reset();
		}
		value = 0;
		Sap.instance.zeroPitches[tel] = value;
		setLabel();
	}
	
	void setLabel() {
		// Truncates toward zero to three decimals, e.g. 0.12345 shows 0.123 and -0.0019 shows
		// -0.001.
		valueLabel.text = ((int)(value*1000)/1000f).ToString();
	}
}
