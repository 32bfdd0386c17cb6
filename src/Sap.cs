/*
 * Moves and plays the instrument object. It tweens between a start pose, a play pose pinned to the
 * screen's top-left at depth -pDistance, and a pose near the top-right for the Acording state.
 * Each frame, Update reads SceneManager.state and either spins the object, turns touches into
 * notes, or lets the user drag and pinch its placement. A touch is raycast against the colliders
 * on telColliderCont: the index of the first collider hit picks the tel, and the horizontal offset
 * picks the koma. playSound turns these into a pitch added to zeroPitches[tel]. loadPrefs has to
 * run before gotoPlayPos, because it sets pDistance and ZeroPos.
 */
using UnityEngine;

using System.Collections;

using Prime31.GoKitLite;
using System;

/// <summary>
/// Serializable, so the six colours can be edited as one group on Sap.renkler in the inspector.
/// </summary>
[Serializable]
public class Renkler {
	public Color pestiz;
	public Color yeden;
	public Color karar;
	public Color ara;
	public Color guclu;
	public Color cesni;
}

public class Sap : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this component has started.
	/// </summary>
	public static Sap instance;
	public Renkler renkler = new Renkler();

	public Transform startPos;
	/// <summary>
	/// The startPos position shifted by +3.6 on x and +20 on z; gotoStartPos tweens back to this
	/// point.
	/// </summary>
	private Vector3 _startPos;
	public bool isAdjustBlock;
	

	private Vector3 oldPos;
	/// <summary>
	/// Last pointer position, so adjustingProcess can move ZeroPos by the change since the previous
	/// frame.
	/// </summary>
	private float oldX;
	private float oldY;
	
	/// <summary>
	/// Offset from the screen's top-left corner in design units. It is scaled by
	/// SceneManager.scaleMatrix before use and saved as ZeroPosX/ZeroPosY.
	/// </summary>
	private Vector3 ZeroPos = new Vector3();
	/// <summary>
	/// Base pitch for each tel. playSound adds Note.pitchCal(koma) to it, using the same tel index
	/// that picks the AudioSource.
	/// </summary>
	public float[] zeroPitches = new float[6];
	
	private GoKitLite go;
	/// <summary>
	/// Null until gotoPlayPos or gotoAcordPos first runs. Both are always assigned together, so
	/// checking udPosTween alone guards both stop calls.
	/// </summary>
	private GoKitLite.Tween udPosTween;
	private GoKitLite.Tween udRotTween;
	
	/// <summary>
	/// pDistance is negative and -pDistance is the camera depth used for screen-to-world
	/// conversion. The clamp keeps it between -45 and -16.
	/// </summary>
	private float minZoom = -45;
	private float maxZoom = -16;
	public float pDistance = -20;
	
	public GameObject notePos;
	private bool isNotesCreated;
	
	public GameObject telColliderCont;
	/// <summary>
	/// Distance in design pixels from the screen's right edge to bosTelLine.
	/// </summary>
	public static float bosTelPosDx = 60f;
	public Transform bosTelLine;

	public GameObject notaContainer;
	public static string latestpitchandkoma;


	/// <summary>
	/// Collider index that last sounded open, or -1. processRepeatedHit skips it, so sliding along
	/// one collider does not retrigger.
	/// </summary>
	private int currentHit = -1;


	// Use this for initialization
	void Start () {
		go = GoKitLite.instance;
		instance = this;
		_startPos = startPos.position;
		_startPos.z += 20;
		_startPos.x += 3.6f;

		transform.position = _startPos;
		transform.rotation = Quaternion.Euler(20, 0, 270);
		
	}
	
	public void loadPrefs(){
		// Default distance from the screen width in inches. For example, 1280 px at 320 dpi gives
		// 4 × 5.078 ≈ 20.3, so pDistance defaults to -20.3. A reported dpi of 0 falls back to 20.
		float cd = Screen.dpi==0?20f:Screen.width/Screen.dpi*5.078f;
		Debug.Log(cd);
		pDistance = PlayerPrefs.GetFloat("camDist",-cd);
		
		ZeroPos.x = PlayerPrefs.GetFloat("ZeroPosX",0.3f);
		ZeroPos.y = PlayerPrefs.GetFloat("ZeroPosY",-0.3f);
		
		float bosSlideVal = PlayerPrefs.GetFloat("Slider-Bostel",0.6f);
		float telSlideVal = PlayerPrefs.GetFloat("Slider-Nota",0.3f);
		
		zeroPitches[0] = PlayerPrefs.GetFloat("zpitch0",0f);
		zeroPitches[1] = PlayerPrefs.GetFloat("zpitch1",0f);
		zeroPitches[2] = PlayerPrefs.GetFloat("zpitch2",0f);
		zeroPitches[3] = PlayerPrefs.GetFloat("zpitch3",0f);
		zeroPitches[4] = PlayerPrefs.GetFloat("zpitch4",0f);
		zeroPitches[5] = PlayerPrefs.GetFloat("zpitch5",0f);
		Note.playingNoteValue = PlayerPrefs.GetInt("transpoze",0);

		// The sliders are set from the stored values after all fields are loaded.
		SliderControl.BostelSliderToValue(bosSlideVal);
		SliderControl.NotaSliderToValue(telSlideVal);
	}
	
	public void gotoStartPos(){
		Vector3 localPos = _startPos;
		Vector3 localRot = new Vector3(20,0,270);
		Transform trans = transform;
		
		// Notes are hidden and string shakes stopped before leaving play.
		notaContainer.SetActive(false);
		GetComponent<StringVibration>().stopAll();
		if(udPosTween!=null){
			go.stopTween(udPosTween.getId(),false);
			go.stopTween(udRotTween.getId(),false);
		}
		
		// This tween is not stored. The rotation tween's completion sets WaitingStart, which makes
		// Update start spinning the object.
		go.positionTo(trans, 1f, localPos, 0,  GoKitLiteEasing.Cubic.EaseOut,false);
		go.rotationTo(trans, 1f, localRot, 0,  GoKitLiteEasing.Cubic.EaseOut,false)
			.setCompletionHandler((t) => {
				onStartPos();
			});
	}
	public void onStartPos(){
		SceneManager.state = States.WaitingStart;
	}
	public void gotoPlayPos(bool isStart){
		// Target is the world point of the screen's top-left corner at depth -pDistance, plus
		// ZeroPos scaled to screen size.
		Vector3 zeroPoint = SceneManager.scaleMatrix.MultiplyPoint(ZeroPos);
		Vector3 localMyPos = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,-pDistance));
		localMyPos += zeroPoint;
		
		
		Vector3 localRot = new Vector3(0,0,0);
		
		Transform trans = transform;
		
		if(udPosTween!=null){
			go.stopTween(udPosTween.getId(),false);
			go.stopTween(udRotTween.getId(),false);
		}
		
		udPosTween = go.positionTo(trans, 1f, localMyPos, 0, GoKitLiteEasing.Quartic.EaseOut,false);
		udRotTween = go.rotationTo(trans, 1f, localRot, 0,  GoKitLiteEasing.Back.EaseOut,false)
			.setCompletionHandler((t)=>{
				if(isStart){
					startPlay();
					notaContainer.SetActive(true);
					adjustBosTelLine();
				}
				
			});
	}
	public void gotoAcordPos(){
		SceneManager.state = States.Acording;
		// A 150×80 design-pixel border is scaled to the screen. The target is that far in from the
		// top-right corner, at depth 35.
		Vector3 borderThickness = SceneManager.scaleMatrix.MultiplyPoint(new Vector3(150,80,2));
		Vector3 localMyPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width-borderThickness.x,Screen.height-borderThickness.y,35));
		Quaternion loca = Quaternion.AngleAxis(320,Vector3.up);
		Vector3 localRot = loca.eulerAngles;
		
		Transform trans = transform;
		
		if(udPosTween!=null){
			go.stopTween(udPosTween.getId(),false);
			go.stopTween(udRotTween.getId(),false);
		}
		
		udPosTween = go.positionTo(trans, 1f, localMyPos, 0, GoKitLiteEasing.Back.EaseOut,false);
		udRotTween = go.rotationTo(trans, 1f, localRot, 0,  GoKitLiteEasing.Back.EaseOut,false);
	}
	
	/// <summary>
	/// Returns to the play pose without restarting play. Non-pro users get a message, and
	/// zeroPitches are zeroed but not saved. The six values are then logged joined by colons, e.g.
	/// "0:0:0:0:0:0".
	/// </summary>
	public void endAcording(){
		gotoPlayPos(false);
		transform.FindChild("Burgular").gameObject.SetActive(false);

		if(SceneManager.isPro){
			PlayerPrefs.SetFloat("zpitch0",zeroPitches[0]);
			PlayerPrefs.SetFloat("zpitch1",zeroPitches[1]);
			PlayerPrefs.SetFloat("zpitch2",zeroPitches[2]);
			PlayerPrefs.SetFloat("zpitch3",zeroPitches[3]);
			PlayerPrefs.SetFloat("zpitch4",zeroPitches[4]);
			PlayerPrefs.SetFloat("zpitch5",zeroPitches[5]);
		}
		else{
			MessageDialog.create(string.Empty,Localization.Get("onlypro"));
			zeroPitches[0]=0f;
			zeroPitches[1]=0f;
			zeroPitches[2]=0f;
			zeroPitches[3]=0f;
			zeroPitches[4]=0f;
			zeroPitches[5]=0f;
		}
		string acord = zeroPitches[0]+":"+zeroPitches[1]+":"+zeroPitches[2]+":"+zeroPitches[3]+":"+zeroPitches[4]+":"+zeroPitches[5];
		SceneManager.gav.LogEvent("Settings","Acord",acord,0);
	}
	public void startPlay(){
		// The flag is set as soon as the coroutine starts, so notes are built once across repeated
		// start/stop cycles.
		if(!isNotesCreated){
			StartCoroutine( createNotes());
		}
		
		SceneManager.instance.startMenu.SetActive(false);
		SceneManager.instance.mainMenu.activate();
		// A Menu state is left untouched; otherwise play begins and the menu info dialog opens.
		if(SceneManager.state!=States.Menu){
			SceneManager.state = States.Playing;
			InfoDialog.open(INFO.menu);
		}

	}
	
	/// <summary>
	/// Saves the placement the user set in Adjusting, for loadPrefs to read back.
	/// </summary>
	public void endAdjustPosition(){
		gotoPlayPos(false);
		Debug.Log("z:"+pDistance+"x:"+ZeroPos.x+"y:"+ZeroPos.y);
		PlayerPrefs.SetFloat("camDist",pDistance);
		PlayerPrefs.SetFloat("ZeroPosX",ZeroPos.x);
		PlayerPrefs.SetFloat("ZeroPosY",ZeroPos.y);

		
	}
	public void adjustBosTelLine(){
		// For example, on a 1600-wide screen the scale is 2, so the line sits 120 px from the
		// right edge, at x = 1480 on the play plane.
		Vector3 localMyPos = SceneManager.scaleMatrix.MultiplyPoint(new Vector3(bosTelPosDx,0,0));
		Vector3 screenBosTelLine = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width-localMyPos.x,0,-pDistance));
		Vector3 posi = bosTelLine.position;
		posi.x = screenBosTelLine.x;
		bosTelLine.position = posi;
	}
	
	// Update is called once per frame
	void Update () {
		// States other than these three leave the object to its tweens.
		switch(SceneManager.state){
		case States.WaitingStart:
			transform.RotateAround(startPos.position,Vector3.up,50*Time.deltaTime);
			break;
		
		case States.Playing:
		case States.Dersler:
			listenInteract();
			break;
			
		case States.Adjusting:
			adjustingProcess();
			break;
		}

	}
	void adjustingProcess(){
		// The visible plane's extent (x positive, y negative) is converted to design units to
		// clamp ZeroPos. y stays between 0 and the extent plus 7.4; x stays between the extent
		// minus 105 and the extent. The target is computed before this frame's input, so input
		// shows next frame.
		Vector3 topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,-pDistance));
		Vector3 bottomRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,-pDistance));
		Vector3 maxLimit = bottomRight-topLeft;
		maxLimit.y += 7.4f;
		maxLimit = SceneManager.unscaleMatrix.MultiplyPoint(maxLimit);
		Vector3 minLimit = bottomRight-topLeft;
		minLimit.x -= 105f;
		minLimit = SceneManager.unscaleMatrix.MultiplyPoint(minLimit);
		ZeroPos.y = Mathf.Clamp(ZeroPos.y,maxLimit.y,0f);
		ZeroPos.x = Mathf.Clamp(ZeroPos.x,minLimit.x,maxLimit.x);
		
		Vector3 zeroPoint = SceneManager.scaleMatrix.MultiplyPoint(ZeroPos);
		Vector3 localMyPos = topLeft + zeroPoint;
		
		// The OSX editor is driven by mouse; every other platform by touch.
		if( Application.platform == RuntimePlatform.OSXEditor){
			if(Input.GetAxis("Mouse ScrollWheel")!=0){
				pDistance+=Input.GetAxis("Mouse ScrollWheel")*0.4f;
				pDistance = Mathf.Clamp(pDistance,minZoom,maxZoom);
			}
			
			if(Input.GetMouseButtonDown(0)){
				oldX = Input.mousePosition.x;
				oldY = Input.mousePosition.y;
				
			}
			
			if(Input.GetMouseButton(0)){
				// Movement scales with -pDistance/10 and deltaTime, so a farther view moves
				// further per pixel.
				ZeroPos.x += (Input.mousePosition.x-oldX)*Time.deltaTime/(10/-pDistance);
				ZeroPos.y += (Input.mousePosition.y-oldY)*Time.deltaTime/(10/-pDistance);

				
				oldX = Input.mousePosition.x;
				oldY = Input.mousePosition.y;
				
			}
		}else{
			if(Input.touchCount==1){
				if(Input.GetTouch(0).phase==TouchPhase.Began){
					oldX = Input.GetTouch(0).position.x;
					oldY = Input.GetTouch(0).position.y;
					
				}
				
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					// Pixels are divided by 2400/-pDistance. At pDistance -20, a 120 px move
					// shifts ZeroPos by 1.
					ZeroPos.x += (Input.GetTouch(0).position.x-oldX)/(2400/-pDistance);
					ZeroPos.y += (Input.GetTouch(0).position.y-oldY)/(2400/-pDistance);
					oldX = Input.GetTouch(0).position.x;
					oldY = Input.GetTouch(0).position.y;
					
				}
			}
			
			if(Input.touchCount==2){
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				// The first vector is the current finger separation and the second the previous
				// one. Spreading the fingers makes zoomValue positive and raises pDistance toward
				// maxZoom.
				Vector2 prevTouchDeltaMag = (touchZero.position-touchOne.position);
				Vector2 touchDeltaMag = (touchZeroPrevPos - touchOnePrevPos);
				float zoomValue = (prevTouchDeltaMag.magnitude - touchDeltaMag.magnitude)/(840*Time.deltaTime);
				
				pDistance += zoomValue;
				
				pDistance = Mathf.Clamp(pDistance,minZoom,maxZoom);


			}
		}
		
		// Eases toward the target at a rate of 10 per second instead of snapping.
		transform.position = Vector3.Lerp(transform.position,localMyPos,10*Time.deltaTime);
		adjustBosTelLine();
	}
	
	void listenInteract () {
		// Only Began and Moved phases are handled; stationary and ended touches make no sound.
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				processHit(touch.position);
			}
			if (touch.phase == TouchPhase.Moved) {
				processRepeatedHit(touch.position);
			}
		}
	}
	
	
	
	void processRepeatedHit(Vector3 hit){
		int i=0;
		// Repeated hits count only to the right of bosTelLine and always play koma 0.
		if(hit.x<Camera.main.WorldToScreenPoint(bosTelLine.position).x){
			return;
		}

		// The order of GetComponents gives the collider index, which is used as the tel.
		Collider[] colls = telColliderCont.GetComponents<Collider>();
		foreach(Collider coll in colls){
			
			Ray ray = Camera.main.ScreenPointToRay(hit);
			
			RaycastHit raycastHit = new RaycastHit();
			if(coll.Raycast(ray, out raycastHit,100f)&&currentHit!=i){
				playSound(i,0);
				currentHit = i;
				Debug.DrawLine(ray.origin, raycastHit.point, Color.green);
				break;
			}
			
			i++;
		}
	}
	
	public IEnumerator createNotes(){
		isNotesCreated = true;
		// i runs from -49 to 148 and wraps into the 53 noteNames. C# % keeps the sign, so -49 % 53
		// = -49, and adding 53 gives 4. Entries with an empty name are skipped, and each created
		// note waits 0.02 s.
		for(int i=-49;i<149;i++){
			
			int noteNamePos = i%53;
			if(noteNamePos<0){
				noteNamePos = 53+noteNamePos;
			}
			if(Note.noteNames[noteNamePos]!=string.Empty){
				yield return new WaitForSeconds(0.02f);
				GameObject notePosObject = (GameObject)Instantiate(notePos);
				notePosObject.transform.parent = notaContainer.transform;
				
				Note noteSc = notePosObject.GetComponent<Note>();
				noteSc.setName(Note.noteNames[noteNamePos]);
				noteSc.setValue(i+4);
			}
		}
	}
	
	public void changeMakam(int id){
		
		// Sent to this object and its children. Each row's first two ints go out as a pair between
		// startSetMakam and endSetMakam, and receivers are optional.
		BroadcastMessage("startSetMakam",SendMessageOptions.DontRequireReceiver);
		int[,] makam = (int[,])(Makamlar.makamList[id]);
		
		for(int i=0;i<makam.GetLength(0);i++){
			int[] adim = new int[]{makam[i,0],makam[i,1]};
			BroadcastMessage("setMakam",adim,SendMessageOptions.DontRequireReceiver);	
		}
		
		BroadcastMessage("endSetMakam",SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	void processHit(Vector3 hit){
		int i=0;
		Vector3 locHit = Camera.main.ScreenToWorldPoint(new Vector3(hit.x,hit.y,-pDistance));
		// Adding half a komadx rounds to the nearest step. With komadx 1 and an offset of 2.6,
		// distX is 3.1 and koma is 3.
		float distX = locHit.x-transform.position.x + Note.komadx/2f;
		int koma = Mathf.FloorToInt(distX/Note.komadx);
		
		Collider[] colls = telColliderCont.GetComponents<Collider>();
		foreach(Collider coll in colls){
			
			Ray ray = Camera.main.ScreenPointToRay(hit);
			
			RaycastHit raycastHit = new RaycastHit();
			if(coll.Raycast(ray, out raycastHit,100f)){
				// Right of bosTelLine plays open (koma 0) and records currentHit; left of it plays
				// the computed koma.
				if(hit.x>Camera.main.WorldToScreenPoint(bosTelLine.position).x){
					currentHit = i;
					playSound(i,0);
				}
				else{
					playSound(i,koma);
				}
				Debug.DrawLine(ray.origin, raycastHit.point, Color.red,4f);
				break;
			}
			
			i++;
		}
	}
	public void playSound(int pos){
		// Splits a single note position into tel and koma through Note.
		int tel = Note.getTel(pos);
		int koma = Note.getKoma(pos);
		
		playSound(tel,koma);
	}
	public AudioSource playSound(int tel,int koma){
		
		float pitch = Note.pitchCal(koma);
		return playSound(tel,zeroPitches[tel] + pitch);
	}
	/// <summary>
	/// tel indexes both the StringVibration strings and this object's AudioSources. Play restarts
	/// the source, so a new hit cuts off the note on that tel.
	/// </summary>
	public AudioSource playSound(int tel,float pitch){
		GetComponent<StringVibration>().shake(tel);
		AudioSource[] sources = GetComponents<AudioSource>();
		sources[tel].pitch = pitch;
		sources[tel].Play();
		return sources[tel];
	}
}
