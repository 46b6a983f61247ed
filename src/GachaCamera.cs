/*
 * Drives the reveal camera through numbered phases each frame, steering the SuperCamera on the
 * same object toward a target horse and raising END_SCENE_EVENT at the last phase. Paid draws run
 * a zoom-and-pan script on frame counters. Free and ticket draws wait for the target to pass z 9,
 * orbit down in 20-degree steps, then wait for the rotation to settle. Phases are tested one after
 * another in a single Update, so a phase that advances also runs the next phase that frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class GachaCamera : MonoBehaviour
{
	private const int CAMERA_MOVE_TRIGGER_LIMIT = 9;

	private const float MAX_CAMERA_ANGLE = 80f;

	private const int CAMERA_ANGLE_INCREMENT = 20;

	private const float STICKY_HEIGHT_INCREMENT = 0.05f;

	private const float MIN_STICKY_HEIGHT = 2f;

	private Transform _target;

	private SuperCamera _superCamera;

	public static int GACHA_FREE = 0;

	public static int GACHA_PAID = 1;

	public static int GACHA_TICKET = 2;

	private int _gachaType;

	public int pauseTimer;

	public int phase;

	private float _zoom = 40f;

	private float cameraViewAngle;

	private bool endScene;

	private bool canSkip;

	public SuperCamera superCamera
	{
		get
		{
			return this._superCamera;
		}
		set
		{
			this._superCamera = value;
		}
	}

	public Transform target
	{
		get
		{
			return this._target;
		}
		set
		{
			this._target = value;
			// This forwards to SuperCamera, so Awake must already have set superCamera. Assigning
			// null also clears the SuperCamera target and stops Update at the target check.
			this.superCamera.targetObject = value;
		}
	}

	public float zoom
	{
		get
		{
			return this._zoom;
		}
		set
		{
			this._zoom = value;
		}
	}

	public int gachaType
	{
		get
		{
			return this._gachaType;
		}
		set
		{
			this._gachaType = value;
			if (value == GachaCamera.GACHA_PAID)
			{
				// Paid draws start with the camera stuck to the target, and phase 1 releases it.
				this.superCamera.stickToObject = true;
			}
		}
	}

	public event GachaCamera.EventHandler END_SCENE_EVENT;

	public event GachaCamera.EventHandler SKIP_TAP_EVENT;

	private void Awake()
	{
		this.superCamera = base.gameObject.GetComponent<SuperCamera>();
		this.superCamera.restoreDefaults();
		this.superCamera.zoom = 60f;
		this.superCamera.stickyHeight = 3.5f;
		this.superCamera.stickyDistance = 3.5f;
		this.superCamera.allowLookOffsetX = false;
		this.superCamera.allowLookOffsetY = true;
		this.superCamera.allowLookOffsetZ = true;
		this.superCamera.lookOffset.y = 2f;
		this.superCamera.moveSpeed = 2f;
		base.StartCoroutine("waitTillCanSkip");
	}

	private void Update()
	{
		if (SceneManager.Instance.hasLayerNowLoading())
		{
			return;
		}
		// This runs before the null and endScene guards, so a tap still skips after the target is
		// cleared. The camera is unparented before the handlers run.
		if (this.canSkip && Input.GetMouseButtonDown(0))
		{
			base.gameObject.transform.parent = null;
			if (this.SKIP_TAP_EVENT != null)
			{
				this.SKIP_TAP_EVENT();
			}
		}
		if (this.superCamera == null)
		{
			return;
		}
		if (this.target == null)
		{
			return;
		}
		if (this.endScene)
		{
			return;
		}
		// Each frame passes zoom to SuperCamera and then derives the next zoom from it. Zoom
		// therefore starts at 40, replacing Awake's 60, and in phase 0 falls by 0.4 per frame: 40,
		// 39.6, 39.2 and so on.
		this.superCamera.zoom = this.zoom;
		if (this.gachaType == GachaCamera.GACHA_PAID)
		{
			this.superCamera.lookOffset.y = 1f;
			if (this.phase == 0)
			{
				// Timers count frames, not seconds: pauseTimer must exceed 30 here and 80 in
				// phases 1 and 2.
				if (this.pauseTimer > 30)
				{
					this.phase = 1;
					this.pauseTimer = 0;
				}
				this.zoom = this.superCamera.zoom - 0.4f;
				this.pauseTimer++;
			}
			if (this.phase == 1)
			{
				this.superCamera.moveSpeed = 0.9f;
				this.superCamera.targetLocation = new Vector3(14f, 0.1f, 22f);
				Debug.Log(this.superCamera.targetLocation);
				this.superCamera.stickToObject = false;
				if (this.pauseTimer > 80)
				{
					this.phase = 2;
					this.pauseTimer = 0;
				}
				this.pauseTimer++;
			}
			if (this.phase == 2)
			{
				this.zoom = this.superCamera.zoom - 0.1f;
				this.superCamera.stateReached = true;
				this.superCamera.moveSpeed = 0.7f;
				this.superCamera.targetLocation = new Vector3(0f, 3.4f, 20f);
				if (this.pauseTimer > 80)
				{
					this.phase = 3;
					this.pauseTimer = 0;
				}
				this.pauseTimer++;
			}
			if (this.phase == 3)
			{
				this.zoom = this.superCamera.zoom + 0.4f;
				if (this.END_SCENE_EVENT != null)
				{
					// This fires every frame of phase 3 until a handler clears target, which
					// GachaReceipt.playFadeOut does on its first call.
					this.END_SCENE_EVENT();
				}
			}
		}
		else if (this.gachaType == GachaCamera.GACHA_FREE || this.gachaType == GachaCamera.GACHA_TICKET)
		{
			if (this.phase == 0)
			{
				if (this.target != null)
				{
					Vector3 position = this.target.transform.position;
					// This advances once the horse passes z 9. GachaReceipt keeps moving the horse
					// until z 10, so the orbit starts before the horse halts.
					if (position.z > CAMERA_MOVE_TRIGGER_LIMIT)
					{
						this.phase++;
					}
				}
				if (this.superCamera.lookOffset.z < 1.0)
				{
					this.superCamera.lookOffset = new Vector3(this.superCamera.lookOffset.x, this.superCamera.lookOffset.y, this.superCamera.lookOffset.z + 0.5f);
				}
				if (this.superCamera.stickyHeight > MIN_STICKY_HEIGHT)
				{
					this.superCamera.stickyHeight -= STICKY_HEIGHT_INCREMENT;
				}
			}
			if (this.phase == 1)
			{
				// From 0 the angle steps to -20, -40, -60 and -80 over four frames. On the fifth
				// frame -80 fails the test and phase 2 starts.
				if (this.cameraViewAngle > -MAX_CAMERA_ANGLE)
				{
					this.cameraViewAngle -= CAMERA_ANGLE_INCREMENT;
					this.superCamera.orbitFromDegree(this.cameraViewAngle);
				}
				else
				{
					this.phase++;
				}
			}
			if (this.phase == 2)
			{
				base.StartCoroutine("removeGlow");
				Vector3 eulerAngles = this.superCamera.transform.eulerAngles;
				// The phase moves on when the x rotation equals the value saved on the previous
				// frame, that is, once the rotation stops changing between frames.
				if (eulerAngles.x == this.cameraViewAngle)
				{
					this.phase = 3;
				}
				this.cameraViewAngle = this.superCamera.transform.eulerAngles.x;
			}
			if (this.phase == 3)
			{
				// Setting endScene blocks later Updates, so for these types the event fires once.
				this.endScene = true;
				if (this.END_SCENE_EVENT != null)
				{
					this.END_SCENE_EVENT();
				}
			}
		}
	}

	private void OnDestroy()
	{
		this.superCamera.targetObject = null;
		this.superCamera.gameObject.transform.parent = null;
		// When this component is removed, the camera object gets its listener, UI input and
		// SuperCamera control back.
		this.superCamera.gameObject.GetComponent<AudioListener>().enabled = true;
		base.gameObject.GetComponent<UICamera>().enabled = true;
		this.superCamera.enabled = true;
	}

	private IEnumerator removeGlow()
	{
		yield return new WaitForSeconds(1f);
		yield break;
	}

	private IEnumerator waitTillCanSkip()
	{
		yield return new WaitForSeconds(1f);
		this.canSkip = true;
		yield break;
	}

	public delegate void EventHandler();
}
