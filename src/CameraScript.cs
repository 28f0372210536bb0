/*
 * Runs a security camera that sweeps left and right and raises an alarm when it sees the hero or a
 * body on the side it faces. FixedUpdate drives the timers. In green the camera holds each side
 * for stopTimeCamera and passes through a 0.15 s front view. A sighting moves it to yellow, and if
 * yellow runs out it goes red and sets the global game-over flag outside Level0. The trigger
 * callbacks set the detectBob and detectBody flags, Update turns those flags into state changes,
 * and changeView applies the sprite, warning layers, timers and sound for each new state. Losing
 * sight during yellow drains the warning through back_from_yellow instead of clearing it at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraScript : MonoBehaviour {
	/// <summary>
	/// In green, counts down how long the camera keeps its current facing; it is reset to
	/// stopTimeCamera for a side and to 0.15 for the front pass.
	/// </summary>
	private float cameraTimer;
	public float stopTimeCamera;
	/// <summary>
	/// Indexed 0 to 5 by the code: front, side, yellow, red, front offline and side offline. The
	/// list needs at least six sprites.
	/// </summary>
	public List<Sprite> camera_views = new List<Sprite>();
	public string cameraDirection = "right";
	public string camera_status = "green";
	private SpriteRenderer cameraSprite;
	public bool detectBob;
	public bool detectBody;
	private Transform bob;
	private BobScript bobScript;
	private Vector3 enemyBodyPosition;
	/// <summary>
	/// Time left in yellow before red, or in back_from_yellow before green.
	/// </summary>
	private float yellowTimer;
	private float yellowStopTime = 0.8f;
	private float warningStopTime = 0.2f;
	public AudioClip angrySound;
	public AudioClip attackSound;
	public MeshRenderer alertSprite;
	private float warningTimer;
	private bool warningBeep;

	public SpriteRenderer newWarningBack;
	public SpriteRenderer newWarningOrange;
	public Transform warningMask;
	private float warningScaleSpeed = 0.04f;
	private float warningRotateSpeed = 2.0f;
	private float warningMaskSpeed;
	private float warningAngle;

	private float backToYellowSpeed;

	private bool deactivated;

	// Use this for initialization
	void Start () {
		cameraTimer = stopTimeCamera;
		cameraSprite = GetComponent<SpriteRenderer> ();
		bob = GameObject.Find ("BobHero").transform;
		bobScript = bob.GetComponent<BobScript> ();
		deactivated = false;
	}
	
	// Update is called once per frame
	void Update () {
		// When time runs faster than normal, detection is dropped and the state is forced to green
		// without calling changeView, so the sprite and warning layers stay as they were.
		if (Time.timeScale > 1.0f) {
			camera_status = "green";
			detectBob = false;
			detectBody = false;
		}

		//warning
		newWarningBack.transform.localScale = new Vector3(newWarningBack.transform.localScale.x + warningScaleSpeed ,
		                                                  newWarningBack.transform.localScale.y + warningScaleSpeed ,
		                                                  1 );
		// Each frame the warning scale grows or shrinks by 0.04 and reverses past 1.3 or below
		// 0.9; the check comes after the step, so the scale can overshoot a bound by one step.
		newWarningOrange.transform.localScale = newWarningBack.transform.localScale;
		// The angle bounces between roughly -10 and 10 and reverses only after it passes a bound.
		warningAngle += warningRotateSpeed;
		if (warningAngle>10.0f) {
			warningRotateSpeed*=-1;
		}
		if (warningAngle < -10.0f) {
			warningRotateSpeed*=-1;
		}

		if (newWarningBack.transform.localScale.x> 1.3) {
			warningScaleSpeed*=-1;
		}

		if (newWarningBack.transform.localScale.x < 0.9) {
			warningScaleSpeed*=-1;
		}

		if (camera_status == "yellow") {
			// The mask rises from 0.27 toward 0.75 over the yellow time, so the fill shows how
			// close the alarm is.
			if (warningMask.localPosition.y<0.75) {
				warningMask.localPosition = new Vector3(-0.1f,
				                                        warningMask.localPosition.y + warningMaskSpeed,
				                                        0.0f);
			}
		}

		if (camera_status == "back_from_yellow") {
			if (warningMask.localPosition.y>0.26) {
				warningMask.localPosition = new Vector3(-0.1f,
				                                        warningMask.localPosition.y - warningMaskSpeed,
				                                        0.0f);
			}
		}

		// Only a target on the side the camera faces counts, and the front view never triggers.
		// From green a sighting starts a fresh yellow phase; from back_from_yellow it resumes
		// filling from the mask's current height.
		if (detectBob == true && !deactivated) {
			if ((bob.position.x < transform.position.x) && cameraDirection == "left" && camera_status == "green") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				changeView();
			}
			else if((bob.position.x > transform.position.x) && cameraDirection == "right" && camera_status == "green") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				changeView();
			}

			if ((bob.position.x < transform.position.x) && cameraDirection == "left" && camera_status == "back_from_yellow") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				backToWarning();
			}
			else if((bob.position.x > transform.position.x) && cameraDirection == "right" && camera_status == "back_from_yellow") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				backToWarning();
			}
		}
		
		if (detectBody == true && !deactivated) {
			// Uses the position saved when the body was first detected, not its current one.
			if ((enemyBodyPosition.x < transform.position.x) && cameraDirection == "left" && camera_status == "green") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				changeView();
			}
			else if((enemyBodyPosition.x > transform.position.x) && cameraDirection == "right" && camera_status == "green") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				changeView();
			}

			if ((enemyBodyPosition.x < transform.position.x) && cameraDirection == "left" && camera_status == "back_from_yellow") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				backToWarning();
			}
			else if((enemyBodyPosition.x > transform.position.x) && cameraDirection == "right" && camera_status == "back_from_yellow") {
				camera_status = "yellow";
				cameraTimer = stopTimeCamera;
				backToWarning();
			}
		}
	}
	
	void FixedUpdate () {
		// Inside FixedUpdate, Time.deltaTime is the fixed step.
		if (camera_status == "green") {
			cameraTimer -= Time.deltaTime;
		}

		// This runs before the green check. After the 0.15 s front pass, the camera turns to the
		// side opposite its last one because flipX alternates, and it holds that side for a full
		// stopTimeCamera.
		if (cameraDirection == "front" && cameraTimer <= 0.0f) {
			cameraTimer = stopTimeCamera;
			if (cameraSprite.flipX == false) {
				cameraDirection = "left";
				cameraSprite.flipX = true;
			} else {
				cameraDirection = "right";
				cameraSprite.flipX = false;
			}
			changeView();
		}

		if (camera_status == "green" && cameraTimer <= 0.0f) {
			cameraTimer = 0.15f;
			cameraDirection = "front";
			if (deactivated) {
				cameraSprite.sprite = camera_views[4];
			}
			else {
				cameraSprite.sprite = camera_views[0];
			}
		}

		if (camera_status == "yellow") {
			yellowTimer-= Time.deltaTime;
			if (yellowTimer<=0.0f) {
				camera_status = "red";
				changeView();

				if (Application.loadedLevelName != "Level0") { // -------------------------------------- game over
					GlobalGameSettings.SharedInstance.gameover = true;
				}
			}
		}

		if (camera_status == "back_from_yellow") {
			yellowTimer-= Time.deltaTime;
			if (yellowTimer<=0.0f) {
				camera_status = "green";
				// A zero timer makes the next FixedUpdate turn the camera to front at once.
				cameraTimer = 0.0f;
				changeView();
			}
		}
	}

	void OnTriggerStay2D(Collider2D coll) {
		// Detection starts only at normal time scale and while Bob is not finished.
		if (coll.gameObject.name == "BobHero" && detectBob == false && bobScript.bobFinish == false 
		    && Time.timeScale == 1.0f ) {
			detectBob = true;
		}

		// Bob finishing while seen steps the alert down as if he had left: yellow drains, and any
		// other state, red included, goes straight to green.
		if (bobScript.bobFinish == true && detectBob == true) {
			detectBob = false;
			if (camera_status == "yellow") {
				camera_status = "back_from_yellow";
			}
			else {
				camera_status = "green";
			}
			changeView();
		}

		// The position is captured only on first contact; while detectBody stays true, later calls
		// do not update it.
		if (coll.gameObject.name == "Body" && detectBody == false 
		          && Time.timeScale == 1.0f ) {
			enemyBodyPosition = coll.gameObject.transform.position;
			detectBody = true;
		}

		// Covered or shadowed colliders clear the flag without changing the state.
		if (coll.gameObject.name == "BoxCovered" || coll.gameObject.name == "Shadowed") {
			detectBody = false;
		}
	}

	void OnTriggerExit2D(Collider2D coll) {
		if (coll.gameObject.name == "BobHero" && detectBob == true) {
			detectBob = false;
			if (camera_status == "yellow") {
				camera_status = "back_from_yellow";
			}
			else {
				camera_status = "green";
			}
			changeView();
		}
		if (coll.gameObject.name == "Body" && detectBody == true) {
			detectBody = false;
			// A body leaving sends the camera to green at once, even from yellow, unlike Bob.
			camera_status = "green";
			changeView();
		}
	}

	public void clearBody(){
		detectBody = false;
	}

	/// <summary>
	/// Offline blocks new alarms in Update, but the timers and any running alarm keep advancing.
	/// </summary>
	public void cameraOffline() {
		if (cameraDirection == "front") {
			cameraSprite.sprite = camera_views[4];
		}
		else {
			cameraSprite.sprite = camera_views[5];
		}
		deactivated = true;
	}

	public void cameraOnline() {
		if (cameraDirection == "front") {
			cameraSprite.sprite = camera_views[0];
		}
		else {
			cameraSprite.sprite = camera_views[1];
		}
		deactivated = false;
	}

	private void backToWarning() {
		warningMaskSpeed = backToYellowSpeed;
		// This is the time the mask needs to reach 0.75 at the yellow speed. With y 0.51, speed
		// 0.012 and deltaTime 0.02, that is 0.24/0.012 = 20 frames, or 0.4 s.
		yellowTimer = Time.deltaTime*(Mathf.Abs(0.75f-warningMask.localPosition.y)/warningMaskSpeed);
		GetComponent<AudioSource>().PlayOneShot(angrySound);
	}

	private void changeView() {
		// Both warning sprites and the alert are first pushed behind; each state then re-shows
		// only its own.
		newWarningBack.sortingLayerName = "Default";
		newWarningBack.sortingOrder = -10;
		newWarningOrange.sortingLayerName = "Default";
		newWarningOrange.sortingOrder = -10;

		alertSprite.sortingLayerName = "Default";
		alertSprite.sortingOrder = -10;
		
		if (camera_status == "back_from_yellow") {
			newWarningBack.sortingLayerName = "screens";
			newWarningBack.sortingOrder = 5;
			newWarningOrange.sortingLayerName = "screens";
			newWarningOrange.sortingOrder = 6;
			yellowTimer =stopTimeCamera;
			// The drain speed spreads the distance back to 0.27 over stopTimeCamera's worth of
			// frames.
			warningMaskSpeed = Mathf.Abs(0.27f-warningMask.localPosition.y)/(yellowTimer/Time.deltaTime);
		}

		if (camera_status == "green") {
			if (deactivated) {
				cameraSprite.sprite = camera_views[5];
			}
			else {
				cameraSprite.sprite = camera_views[1];
			}
		}

		if (camera_status == "yellow") {
			if (GlobalGameSettings.SharedInstance.skin19DishonoredCameraReaction) {
				// With the flag set, yellow lasts yellowStopTime times (1 + coefficient); a
				// coefficient of 0.5 gives 1.2 s.
				yellowTimer = yellowStopTime + yellowStopTime*GlobalGameSettings.SharedInstance.timeCameraReactionCoef;
			}
			else {
				yellowTimer = yellowStopTime;
			}
			cameraSprite.sprite = camera_views[2];

			newWarningBack.sortingLayerName = "screens";
			newWarningBack.sortingOrder = 5;
			newWarningOrange.sortingLayerName = "screens";
			newWarningOrange.sortingOrder = 6;

			warningMask.localPosition = new Vector3(-0.1f,
			                                        0.27f,
			                                        0.0f);

			// 0.48 is the mask's travel from 0.27 to 0.75, split over the frames in yellowTimer:
			// 0.8 s at deltaTime 0.02 is 40 frames, or 0.012 per frame. It is saved so
			// backToWarning can resume at this speed.
			warningMaskSpeed = 0.48f/(yellowTimer/Time.deltaTime);
			backToYellowSpeed = warningMaskSpeed;

			GetComponent<AudioSource>().PlayOneShot(angrySound);
		}
		if (camera_status == "red") {
			cameraSprite.sprite = camera_views[3];

			alertSprite.sortingLayerName = "screens";
			alertSprite.sortingOrder = 5;
			GetComponent<AudioSource>().PlayOneShot(attackSound);
		}
	}
}
