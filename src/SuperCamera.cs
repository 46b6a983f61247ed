using UnityEngine;
using System.Collections;

/// <summary>
/// Follow camera that eases position toward a location or an orbit point around the target, eases
/// or snaps its look toward the target, and drives field of view.
/// </summary>
public class SuperCamera : SuperGameObject {
	#region //field
    private bool _stickToObject = false;
	public float startZoom = 25f;
	public float endZoom = 25f;
	public float zoomTime = 1f;
	public float stickyDistance = 25;
	public float stickyHeight = 1f;
	public float stickyOrbit = -30;
	public float stopY = -1;
	private float _zoomDelay = 0f;
	public Transform _targetObject;
	#endregion
	
	#region //field prop
	public bool persistentZoom;
	public Vector3 lookOffset;
	public float originalDistance;
	public bool strictMode = false;
	public bool allowLookOffsetX = true;
	public bool allowLookOffsetY = true;
	public bool allowLookOffsetZ = true;
	public bool stateReached=true;
	public bool staticLookSpeed =false;
	private Vector3 _targetLocation = Vector3.one;
	private bool _snapToView = true;
	private Camera nakedCamera;
	public float lookSpeed = 0.004f;
	private bool canZoom = false;
	public float moveSpeed = 1f;
	private float damperTime = 0.0f;
	private Transform previousTarget;
	private bool useNear = false;
	public bool autFlg=true;
    public Transform oldTargetObject;
	public float damperTimeAddSpeed1;
	public float damperTimeAddSpeed2;
    #endregion
	
	#region //method
	// Use this for initialization
	
	void Awake(){
		nakedCamera = gameObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		if (persistentZoom) {
			updatePersistentZoom();
		} else	if (startZoom != endZoom && persistentZoom == false) {
			updateZoom();
		}
		// With snapToView off, the look eases through lookToView. With it on, the camera turns
		// instantly.
		if (targetObject != null && snapToView == false ) {
			lookToView();
		}
		
		/** if the snapTOView flag is enabled 
		 * you can disregard the lerp rotation, and go straight into looking at the view independent of the lookSpeed... */
		else if (targetObject != null && snapToView == true) {
			Vector3 lookTarget;
			lookTarget = new Vector3(targetObject.position.x,targetObject.position.y,targetObject.position.z);
			if(allowLookOffsetX){
				lookTarget.x += lookOffset.x;
			}
			if(allowLookOffsetY){
				lookTarget.y += lookOffset.y;
			}
			if(allowLookOffsetZ){
				lookTarget.z += lookOffset.z;
			}
			transform.LookAt(lookTarget);
		}
		// Movement runs after the look, and the strict lock runs last, so in strict mode the lock
		// overrides both.
		moveToView();
		lockCameraToObject();
	}
	
	/** returns the current in-world camera to its default settings **/
	public void restoreDefaults(){
		_targetObject = null;
		stickToObject = false;
		_snapToView = true;
		_zoomDelay = 0f;
		persistentZoom = false;
		startZoom = 25f;
		endZoom = 25f;
		zoomTime = 1f;
		stickyDistance = 25;
		stickyHeight = 1f;
		stickyOrbit = -30;
		lookOffset = new Vector3();
		stopY = -1;
		originalDistance = 0;
		previousTarget = null;
		useNear = false;
		lookSpeed = 0.004f;
		strictMode = false;
		allowLookOffsetX = true;
		allowLookOffsetY = true;
		allowLookOffsetZ = true;
		stateReached = true;
		staticLookSpeed = false;
		// Writes position and then local position; stickToObject has detached the camera, so both
		// put it at the world origin.
		gameObject.transform.position = new Vector3(0,0,0);
		gameObject.transform.localPosition = new Vector3(0,0,0);
		gameObject.transform.eulerAngles = new Vector3(0,0,0);
        oldTargetObject = null;
		damperTimeAddSpeed1 = 0;
		damperTimeAddSpeed2 = 0;
		
		Debug.LogWarning("RESET CAMERA");
	}
	
	/** stops the camera from moving and makes it permanent */
	public void stillCamera(){
		stateReached = true;
		snapToView = true;
		persistentZoom = false;
	}
	
	/** orbits the camera from a given object, using the sticky distance/height/orbit by 360 degrees. Uses cos, sin
	 * if you would like to revert back to looking at the object, simply change the targetObject to null... */
	public void orbitFromDegree(float degree){
		if(targetObject != null){
			// Angle in radians for an orbit of stickyDistance around the target. For example,
			// target yaw 0 and degree 0 give -270°, which is cos 0 and sin 1, so the point lands
			// at +z.
			float angle = (float)(Mathf.PI/180)*(-targetObject.transform.localEulerAngles.y-((270)+degree));
			// Height is absolute stickyHeight, not relative to the target. Setting targetLocation
			// clears stateReached, which starts the move.
			targetLocation = new Vector3(targetObject.transform.localPosition.x+stickyDistance*Mathf.Cos(angle), 0 + stickyHeight, targetObject.transform.localPosition.z+stickyDistance*Mathf.Sin(angle));
		}
	}
	
	/** returns the X,Z world vector distance between the camera and the target object **/
	public float objectDistanceFromCamera(){
		float differenceX = targetObject.transform.position.x - this.gameObject.transform.position.x;
		float differenceZ = targetObject.transform.position.z - this.gameObject.transform.position.z;
		return Mathf.Sqrt((differenceX*differenceX)+(differenceZ*differenceZ));
	}
	
	
	
	
	
	
	
	
	#region //クラスメソッド	
	/* looks at the view with smooth 'Slerp' transitions */
	private void lookToView() {
		if (targetObject != null) {
			Vector3 lookTarget;
			lookTarget = new Vector3(targetObject.position.x,targetObject.position.y,targetObject.position.z);
			if(allowLookOffsetX){
				lookTarget.x += lookOffset.x;
			}
			if(allowLookOffsetY){
				lookTarget.y += lookOffset.y;
			}
			if(allowLookOffsetZ){
				lookTarget.z += lookOffset.z;
			}
			
			// Target rotation for this frame. When an old target exists, the slerp starts from
			// facing the old target instead of from the current rotation.
			Quaternion nextRotate = Quaternion.LookRotation(lookTarget-transform.position);
			Quaternion currentRotate = transform.rotation;
			
			if(oldTargetObject!=null && autFlg){
				lookTarget = new Vector3(oldTargetObject.position.x,oldTargetObject.position.y,oldTargetObject.position.z);
				if(allowLookOffsetX){
					lookTarget.x += lookOffset.x;
				}
				if(allowLookOffsetY){
					lookTarget.y += lookOffset.y;
				}
				if(allowLookOffsetZ){
					lookTarget.z += lookOffset.z;
				}
				currentRotate = Quaternion.LookRotation(lookTarget-transform.position);
            }
			if(staticLookSpeed==false){
				// Damping accelerates. Speed2 grows by 0.001 each frame, speed1 grows by speed2
				// and is capped at 0.05, and damperTime grows by speed1. Once damperTime passes 1,
				// the slerp reaches the target fully. Setting a new target resets all three.
				damperTimeAddSpeed2 = damperTimeAddSpeed2 + 0.001f;
				damperTimeAddSpeed1 = damperTimeAddSpeed1 + damperTimeAddSpeed2;
				if(0.05f<damperTimeAddSpeed1){
					damperTimeAddSpeed1 = 0.05f;
				}
				damperTime = damperTime + (damperTimeAddSpeed1);
			}
			else{
				damperTime = 0.1f;
			}
			transform.rotation = Quaternion.Slerp(currentRotate, nextRotate,damperTime);
			
		}
	}
	
	/* smoothly moves toward the objects location */
	private void moveToView() {
		if(stateReached==false){
			Vector3 sticky = targetLocation;
			if (stickToObject && targetObject != null) {
				// World coordinates, as in lockCameraToObject, since the camera is then a child of
				// the target.
				float angle = (float)(Mathf.PI/180)*(-targetObject.transform.eulerAngles.y-((270)+stickyOrbit));
				sticky = new Vector3(targetObject.transform.position.x+stickyDistance*Mathf.Cos(angle), 0 + stickyHeight, targetObject.transform.position.z+stickyDistance*Mathf.Sin(angle));
			}
			// Covers a fixed fraction of the remaining gap each frame, so movement slows near the
			// end. stateReached ends it once the gap is under 0.1.
			transform.position = Vector3.Lerp(transform.position,sticky, moveSpeed * Time.deltaTime);
			if(Vector3.Distance(transform.position,sticky)<0.1f){
				stateReached = true;
			}
		}
		}
	
	/** the strict mode ensures that the camera will not move as the target object moves **/
	private void lockCameraToObject(){
		// Places the camera in world space on the orbit point and aims it at the target every
		// frame, but only after any move has finished.
		if(strictMode==true){
			if( stateReached==true){
				if(stickToObject && targetObject != null) {
					float angle = (float)(Mathf.PI/180)*(-targetObject.transform.eulerAngles.y-((270)+stickyOrbit));
					Vector3 sticky = new Vector3(targetObject.transform.position.x+stickyDistance*Mathf.Cos(angle), 0 + stickyHeight, targetObject.transform.position.z+stickyDistance*Mathf.Sin(angle));
					gameObject.transform.position = sticky;
					Vector3 lookAt = new Vector3(targetObject.transform.position.x,targetObject.transform.position.y,targetObject.transform.position.z);
					if(allowLookOffsetX){
						lookAt.x += lookOffset.x;
					}
					if(allowLookOffsetY){
						lookAt.y += lookOffset.y;
					}
					if(allowLookOffsetZ){
						lookAt.z += lookOffset.z;
					}
					gameObject.transform.LookAt(lookAt);
				}
			}
		}
	}

	
	/*camera zoom*/
	private void updateZoom() {
		if (canZoom) {
			// A zoomTime of zero would divide by zero below, so it is forced to 1.
			if (startZoom != endZoom && zoomTime == 0f) {
				zoomTime = 1f;
			} 
			if (startZoom > endZoom) {
				if (zoom > endZoom) {
					// Steps of (start − end)/(30·zoomTime) per frame, for example 25 to 15 over 1
					// gives about 0.33 per frame. It is frame-based, not time-based, and can
					// overshoot endZoom by up to one step.
					zoom -= (startZoom-endZoom)/(30*zoomTime);
				}
			} else if (startZoom < endZoom) {
				if (zoom < endZoom) {
					zoom += (endZoom-startZoom)/(30*zoomTime);
				}
			}
		}
	}
	
	/** this function shows that you can actually have dynamic zoom based upon distance from the camera
	 *  to the target object **/
	private void updatePersistentZoom() {
		if (targetObject != null) {
			float differenceX = targetObject.transform.position.x - this.gameObject.transform.position.x;
			float differenceZ = targetObject.transform.position.z - this.gameObject.transform.position.z;
			float newDistance = Mathf.Sqrt((differenceX*differenceX)+(differenceZ*differenceZ));
			// This reduces to startZoom × originalDistance / newDistance. For example, 25 × 10 /
			// 20 = 12.5. originalDistance must be nonzero, and the result is clamped to 1–100.
			float newZoom = (startZoom/((newDistance/originalDistance)*100))*100;
			zoom = newZoom;
			if (zoom < 1) {
				zoom = 1;
			}
			if (zoom > 100) {
				zoom = 100;
			}
		}
	}
	
	/* time up before the camera can start zooming */
	private IEnumerator zoomDelayTimer() {
		yield return new WaitForSeconds(zoomDelay);
		canZoom = true;
	}
	
	/* determines the previous target objectsosition from the new position, and gauges distance from eachother */
	private void determineDistance(Transform oldTarget, Transform newTarget) {
		// When the new target is within 3 units of the previous one, previousTarget is left as it
		// was.
		if (oldTarget != null) {
			float distance = Vector3.Distance(oldTarget.transform.position, newTarget.transform.position);
			if (distance < 3) {
				useNear = true;
			} else {
				previousTarget = newTarget;
			}
		} else {
			previousTarget = newTarget;
		}
	}
	#endregion
	
	#region //property
	public float zoom {
		get {
			return nakedCamera.fieldOfView;
		}
		set {
			nakedCamera.fieldOfView = value;
		}
	}
	
	/* field of view */
	public float FOV {
		get {
			return nakedCamera.fieldOfView;
		}
		set {
			nakedCamera.fieldOfView = value;
		}
	}
	
	
	/* near clipping plane */
	public float ncp {
		get {
			return nakedCamera.nearClipPlane;
		}
		set {
			nakedCamera.nearClipPlane = value;
		}
	}

	/* far clipping plane */
	public float fcp {
		get {
			return nakedCamera.farClipPlane;
		}
		set {
			nakedCamera.farClipPlane = value;
		}
	}

	/* point in space that the camera should look at */
	public Vector3 targetPoint {
		set {
			// Drops the target so that Update stops overriding this one-off look.
			targetObject = null;
			gameObject.transform.LookAt(value);
		}
	}
	
	/* the object the camera should focus on */
	public Transform targetObject {
		get {
			return _targetObject;
		}
		set
		{
			// Clearing the target also forgets the old one, so the next target starts its slerp
			// from the camera's own rotation.
			if(value == null)
			{
                oldTargetObject = null;
				_targetObject = null;
				return;
			}
			damperTime = 0f;
			damperTimeAddSpeed1 = 0;
			damperTimeAddSpeed2 = 0;
			if (value != null) {
                // Remembered so that lookToView blends from facing the old target.
                oldTargetObject = _targetObject;
				determineDistance(previousTarget, value);
				_targetObject = value;
			}
			// Undoes the near flag that determineDistance may just have set.
			useNear = false; //reset this to false each time
			lockCameraToObject();
		}
	}

	/* bypasses the restraining checking for objects being null **/
	public Transform forcedTargetObject {
		// Skips the damper reset and the old-target bookkeeping done by targetObject.
		set {
			_targetObject = value;
		}
	}
    
	public Vector3 targetLocation {
		get {
			return _targetLocation;
		}
		set
		{
			_targetLocation = value;
			stateReached = false;
		}
	}
	
	/* sets the object to stick to the target object */
	public bool stickToObject {
		get {
			return _stickToObject;
		}
		set
		{
			_stickToObject = value;
			if(value)
			{
				// Parents the camera to the current target, so set targetObject before enabling
				// this.
				gameObject.transform.parent = targetObject;
				lockCameraToObject();
			}
			else{
				gameObject.transform.parent = null;
			}
		}
	}
	
	public bool snapToView {
		get {
			return _snapToView;
		}
		set
		{
			_snapToView = value;
		}
	}
	
	public float zoomDelay {
		get {
			return _zoomDelay;
		}
		set
		{
			_zoomDelay = value;
			// Zero allows zooming at once. Any other value blocks zooming until the coroutine
			// waits it out. Setting it again starts a second timer, and the first one still runs.
			if(value == 0)
			{
				canZoom = true;
			}
			if(value!=0)
			{
				canZoom = false;
				StartCoroutine("zoomDelayTimer");
			}
		}
	}
	#endregion
    #endregion
}
