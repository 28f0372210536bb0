/*
 * Runs a lock-picking screen: a lock hole drifts sideways at a random speed, with direction flips
 * on a timer, while arrow keys or on-screen buttons push it, and the up key or button commits. A
 * commit within 0.13 of x = 0 passes; level 2 needs two commits, on lockhole[1] and then
 * lockhole[2]. The status string then drives the pick and arc animations, and on success the side
 * door of the padlock named through addDoorName opens and Bob is unfrozen. A failure unfreezes Bob
 * after 0.6 seconds, and either way the screen destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PadlockScript : MonoBehaviour {

	private RaycastHit2D hit;

	private Vector3 inputPos;
	
	private Vector3 mousePos;
	private Camera guiCamera;
	public LayerMask layerMask;
	
	private float lockholeSpeedManual = 0.05f;

	private Transform lockpick;
	private Transform lockarc;

	/// <summary>
	/// Holes by index: level 1 uses only 0, level 2 uses 1 and then 2; tryCount selects the one
	/// that moves.
	/// </summary>
	public List<Transform> lockhole = new List<Transform>();
	private SpriteRenderer lockholeSprite21;
	private SpriteRenderer lockholeSprite22;
	private SpriteRenderer backpack;
	private GameObject lockhole21;
	private GameObject lockhole22;

	private float lockholeSpeed;
	/// <summary>
	/// A hole moves only while the step keeps its x strictly inside -1.2 to 1.2.
	/// </summary>
	private float lockholeDelta = 1.2f;
	
	private float lockpickSpeed = 0.1f;
	private float holeStopTime = 0.6f;
	private float doneTimer;
	private float failTimer;
	private float holeTimer;
	
	/// <summary>
	/// Set by a commit; while true no input is read and the hole stops drifting.
	/// </summary>
	private bool isBlocked;
	private bool leftKey;
	private bool rightKey;
	private bool isLocked = true;
	
	private string status;
	private float endPosY;
	
	/// <summary>
	/// Drift direction, +1 or -1, flipped each time holeTimer runs out.
	/// </summary>
	private int signHoleX = 1;
	
	private string door_name;
	private string padlock_name;

	public Sprite lockclick;
	
	private BobScript bob;

	private int padlockLevel = 1;
	private int tryCount;

	// Use this for initialization
	void Start () {

		if (!GlobalGameSettings.SharedInstance.mobileControl) {
			Destroy (GameObject.Find ("mobileUp"));
			Destroy (GameObject.Find ("mobileLeft"));
			Destroy (GameObject.Find ("mobileRight"));
			Destroy (GameObject.Find ("closeComputer"));
		}
		
		guiCamera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		
		lockpick = GameObject.Find ("lockpick").transform;
		lockarc = GameObject.Find ("lockarc").transform;


		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();


		if (GlobalGameSettings.SharedInstance.skin5PadlocksEasy || GlobalGameSettings.SharedInstance.checkTrophyInSlots (4)) {
			// Easy mode waits 0.6 + (0.6 + lockholeDirectionChangeCoef) between flips, e.g. 1.5
			// seconds for a coefficient of 0.3, against 0.6 normally, and draws the drift speed up
			// to lockholeSpeedCoef instead of 0.017.
			holeTimer = holeStopTime + (holeStopTime + GlobalGameSettings.SharedInstance.lockholeDirectionChangeCoef);
			lockholeSpeed = UnityEngine.Random.Range (0.005f, GlobalGameSettings.SharedInstance.lockholeSpeedCoef);
		} else {
			holeTimer = holeStopTime;
			lockholeSpeed = UnityEngine.Random.Range (0.005f, 0.017f);
		}
		
		status = "locked";

		if (GlobalGameSettings.SharedInstance.hiResScreen) {
			// With hiResScreen the pick step and both hole speeds are doubled.
			lockpickSpeed = lockpickSpeed * 2;
			lockholeSpeed = lockholeSpeed * 2;
			lockholeSpeedManual = lockholeSpeedManual * 2;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalGameSettings.SharedInstance.gameover) {
			// Destroy takes effect after this frame, so the rest of Update still runs once.
			Destroy(gameObject);
		}

		if (!isBlocked) {
			mousePos = GetInputPosition ();
			inputPos = guiCamera.ScreenToWorldPoint (mousePos);
			inputPos.z = 0f;
			
			
			// With a zero direction the ray acts as a point test, reporting only a collider in
			// layerMask under the pointer.
			hit = Physics2D.Raycast (inputPos, new Vector2 (0.0f, 0.0f), 1.5f, layerMask);

			// HasInput is true only on the press frame, so a button sets its key once, and
			// InputReleased clears both keys on mouse up.
			if(HasInput() && hit.collider != null){
				if( hit.collider.name == "mobileLeft" ){
					leftKey = true;
				}

				if( hit.collider.name == "mobileRight" ){
					rightKey = true;
				}

				if( hit.collider.name == "mobileUp" ){
					isBlocked = true;
					// On level 2 every commit moves tryCount to 2: the first commit is judged on
					// lockhole[1], and the second hole takes over if it passes.
					if(padlockLevel == 2){
						tryCount = 2;
					}
				}

				if( hit.collider.name == "closeComputer" ){
					bob.UnFreezeBob(false);
					Destroy(gameObject);
				}
			}
			
			if(InputReleased()){
				leftKey = false;
				rightKey = false;
			}

			if (Input.GetKeyDown (KeyCode.LeftArrow)) {
				leftKey = true;
			}
			
			if (Input.GetKeyDown (KeyCode.RightArrow)) {
				rightKey = true;
			}	
			
			if (Input.GetKeyUp (KeyCode.LeftArrow)) {
				leftKey = false;
			}
			
			if (Input.GetKeyUp (KeyCode.RightArrow)) {
				rightKey = false;
			}
			
			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				isBlocked = true;
				if(padlockLevel == 2){
					tryCount = 2;
				}
			} 
			
			
			
			if (isLocked) {
				
				holeTimer -= Time.deltaTime;
				
				// Manual push and drift add up within a frame: pushing right at 0.05 against a
				// leftward drift of 0.01 nets 0.04.
				if (rightKey) {
					if (lockhole [tryCount].position.x + lockholeSpeedManual < lockholeDelta) {
						lockhole [tryCount].position = new Vector2 (lockhole [tryCount].position.x + lockholeSpeedManual, lockhole [tryCount].position.y);
					}
				}
				
				
				if (leftKey) {
					if (lockhole [tryCount].position.x - lockholeSpeedManual > -lockholeDelta) {
						lockhole [tryCount].position = new Vector2 (lockhole [tryCount].position.x - lockholeSpeedManual, lockhole [tryCount].position.y);
					}
				}
				
				if (signHoleX > 0) {
					if (lockhole [tryCount].position.x + lockholeSpeed < lockholeDelta) {
						lockhole [tryCount].position = new Vector2 (lockhole [tryCount].position.x + lockholeSpeed, lockhole [tryCount].position.y);
					}
				} else {
					if (lockhole [tryCount].position.x - lockholeSpeed > -lockholeDelta) {
						lockhole [tryCount].position = new Vector2 (lockhole [tryCount].position.x - lockholeSpeed, lockhole [tryCount].position.y);
					}
				}
				
				if (holeTimer <= 0.0f) {
					signHoleX = signHoleX * (-1);
					
					if (GlobalGameSettings.SharedInstance.skin5PadlocksEasy || GlobalGameSettings.SharedInstance.checkTrophyInSlots (4)) {
						holeTimer = holeStopTime + (holeStopTime + GlobalGameSettings.SharedInstance.lockholeDirectionChangeCoef);
						lockholeSpeed = UnityEngine.Random.Range (0.005f, GlobalGameSettings.SharedInstance.lockholeSpeedCoef);
					} else {
						holeTimer = holeStopTime;
						lockholeSpeed = UnityEngine.Random.Range (0.005f, 0.017f);
					}
					
				}
			}
		}



		if (isBlocked && isLocked) {
			
			if(padlockLevel == 1){
				if (Mathf.Abs(lockhole[tryCount].position.x) < 0.13f) {  
					status = "done"; endPosY = -0.7f; 
				} else { 
					status = "fail"; endPosY = -2.0f; 
				}
				isLocked = false;
			} else if(padlockLevel == 2){
				// The first commit is the one still in "locked"; passing clears isBlocked, so the
				// second hole can be steered while the pick rises to -1.55.
				if( (tryCount == 2) && (status == "locked") ){
					if (Mathf.Abs(lockhole[tryCount - 1].position.x) < 0.13f) {  
						endPosY = -1.55f; 
						isBlocked = false; 
						status = "first";
						GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript>().playSound ("lockDoneSound");
					} else { 
						status = "fail"; endPosY = -2.0f; 
						isLocked = false;
					}
				} else if (status == "waitForSecond"){
					if (Mathf.Abs(lockhole[tryCount].position.x) < 0.13f) {  
						status = "done"; endPosY = -0.7f; 
						isLocked = false;
					} else { 
						status = "fail"; endPosY = -1.4f; 
						isLocked = false;
					}
				}
			}
		}	


		// Runs outside the isBlocked checks because isBlocked is false again during this rise.
		if (status == "first") { 
			if (lockpick.localPosition.y < endPosY) {
				lockpick.localPosition = new Vector2 (lockpick.localPosition.x, lockpick.localPosition.y + lockpickSpeed);
			} else {
				status = "waitForSecond";
			}
		}

		
		if (isBlocked && !isLocked) {
			if(status == "done" || status == "fail"){
				// The pick climbs lockpickSpeed per frame until it reaches endPosY, which is -0.7
				// after a pass and lower after a miss.
				if (lockpick.localPosition.y < endPosY) {
					lockpick.localPosition = new Vector2 (lockpick.localPosition.x, lockpick.localPosition.y + lockpickSpeed);
				} else {
					if(status == "done"){
						status = "doneOpen";
						endPosY = 3.1f;
						GameObject.Find("lockclick").GetComponent<SpriteRenderer>().sprite = lockclick;
						GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript>().playSound ("lockDoneSound");
					} else if(status == "fail"){
						status = "failClose"; failTimer = 0.6f;
						GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript>().playSound ("lockFailSound");
					}
				}	
			}	
		}

		
		if (status == "doneOpen") { 
			// The arc rises 0.1 per frame up to 3.1, then waits 0.35 seconds before the door
			// opens.
			if (lockarc.localPosition.y < endPosY) {
				lockarc.localPosition = new Vector2 (lockarc.localPosition.x, lockarc.localPosition.y + 0.1f);
			} else {
				status = "doneOpenComplete"; doneTimer = 0.35f;
			}
		}
		
		
		
		
		if (status == "doneOpenComplete") {
			doneTimer -= Time.deltaTime;
			
			if (doneTimer <= 0.0f) {
				
				GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript> ().playSound ("doorOpenSound");
				// padlock_name comes from addDoorName and must name an object carrying PadScript.
				GameObject.Find (padlock_name).GetComponent<PadScript> ().openSidedoor ();
				
				bob.writeEventForRewind (padlock_name, "Padlocks"); 
				
				bob.UnFreezeBob (true);
				Destroy (gameObject);
			}
		}
		
		
		if (status == "failClose") {
			failTimer -= Time.deltaTime;
			if (failTimer <= 0.0f) {
				bob.UnFreezeBob (false);
				Destroy (gameObject);
			}
		}
	
	}

	
	public void addDoorName(string doorName, string cpName, int padLevel, bool withoutTip = true){
		
		door_name = doorName;
		padlock_name = cpName;

		if(withoutTip){
			Destroy(GameObject.Find ("padlockTip"));
		}

		// Level 1 hides the two extra holes and the backpack and keeps tryCount at 0; any other
		// level hides hole 0 and starts on hole 1.
		if(padLevel == 1){
			padlockLevel = padLevel;
			backpack = GameObject.Find("backpack").GetComponent<SpriteRenderer>();
			lockhole[1].GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
			lockhole[2].GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
			backpack.color = new Color (1, 1, 1, 0);
		} else {
			padlockLevel = padLevel;
			tryCount = 1;
			lockhole[0].GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
		}

	}

	private bool HasInput(){
		return Input.GetMouseButtonDown(0);
	}

	private bool InputReleased(){
		return Input.GetMouseButtonUp(0);
	}

	
	private Vector3 GetInputPosition(){
		return Input.mousePosition;
	}

}
