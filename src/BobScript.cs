/*
 * Drives the player character Bob in one level from keyboard keys, a mobile tap marker and trigger
 * contacts, using a string state machine held in currentAction. Update counts down timed
 * animations and hands over to SwitchAnim, handles a catch, plays the rewind and reads keys;
 * FixedUpdate turns held keys into goUp, goLeft and goRight, walks Bob and animates stairs,
 * elevators and shadows. OnTriggerStay2D stores the interactive object in range in objectNearBob
 * and objectNearBobName, and goUp and useGadgetInSlot act on that object. After gotAlert each
 * recorded interaction is appended to three parallel lists, so that after a catch startRewind and
 * the Update replay can undo them and put Bob back at the alert checkpoint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using Firebase.Analytics;


public class BobScript : MonoBehaviour {

	private ScreensInput screen;

	/// <summary>
	/// Walking speed in world units per second, multiplied by Time.deltaTime in FixedUpdate. Start
	/// resets it to 1.6 through clearAllEffects, then adds 5% for skin2 and 5% for trophy 1: 1.6 →
	/// 1.68 → 1.764.
	/// </summary>
	private float bobSpeed = 1.6f;
	/// <summary>
	/// Speed in units per second of the shadow that stands in for Bob between elevator floors;
	/// trophy 3 raises it 20%, from 1.2 to 1.44.
	/// </summary>
	private float elevatorSpeed = 1.2f;

	/// <summary>
	/// Mobile tap marker: newCross picks the walking direction from its x, and FixedUpdate stops
	/// Bob once he is within 0.2 of it.
	/// </summary>
	private Transform cross;
	[SpineEvent("","")] public string footstepEventName;

	/// <summary>
	/// Holds "left" or "right". FixedUpdate walks Bob that way, and stairs and elevators are handed
	/// this value when he walks out of their zone.
	/// </summary>
	private string lastDirection;
	/// <summary>
	/// Set by OnCollisionEnter2D when a Sidedoor collider lies on that side and cleared again in
	/// OnCollisionExit2D; while it is set, walking that way is refused.
	/// </summary>
	public bool wallLeft;
	public bool wallRight;
	public bool bobInShadow;
	/// <summary>
	/// Set when a rewind starts and, with skin17, while Bob walks in a shadow; cleared by kicks,
	/// shocks, stair exits, leaving a shadow on foot and the end of a rewind.
	/// </summary>
	public bool bobFinish;
	public bool endLevel;

	private SkeletonAnimation playerAnim;
	private MeshRenderer bobSprite;

	/// <summary>
	/// Object Bob can act on with the up key or a gadget, and its tag in objectNearBobName (for the
	/// exit zone its name instead). The name is "none" once removeObjectNearBob clears the pair.
	/// </summary>
	public GameObject objectNearBob;
	public string objectNearBobName;

	/// <summary>
	/// Camera place within 0.4 units that the photo gadget targets. lastCameraWas keeps the last
	/// one so SwitchAnim can still switch it off after Bob has walked out of range.
	/// </summary>
	public GameObject cameraNearBob;
	private GameObject lastCameraWas;

	/// <summary>
	/// Elevator or stair last entered; kept after objectNearBob is cleared so the ride can free it
	/// at its end.
	/// </summary>
	private ElevatorScript liftGoIn;
	private StairsScript stairGoIn;

	/// <summary>
	/// Enemy in the last fight, or the body the box gadget covers; enemyNearBobName is "Body" only
	/// while such a body is in range.
	/// </summary>
	private GameObject enemyNearBob;
	private string enemyNearBobName;


	public GameObject shadowNearBob;
	public string shadowNearBobName;

	private Rigidbody2D body;
	
	/// <summary>
	/// Exit point of the stair or elevator in range. goUp compares its y with Bob's to set
	/// whereToGo, and the elevator ride stops at its height.
	/// </summary>
	private Vector3 stairExitCoor;
	/// <summary>
	/// True while the shadow travels between elevator floors.
	/// </summary>
	private bool isElevated;
	private Transform bobInElev;
	private Transform bobShadow;
	private BlinkScript bobEyes;

	/// <summary>
	/// Counts down the 0.6 s pauses before and after an elevator ride, inside FixedUpdate.
	/// </summary>
	private float timerWaitForLiftDoors;
	/// <summary>
	/// While true, goUp, goLeft and goRight do nothing and walking cannot start. Timed actions set
	/// it; SwitchAnim, closed screens, UnFreezeBob and a finished rewind clear it.
	/// </summary>
	public bool isBusy;

	/// <summary>
	/// Scale change per fixed step while Bob shrinks into or grows out of a stair or elevator.
	/// </summary>
	private float showSpeed = 0.004f;

	/// <summary>
	/// Movement requests kept between frames: Update sets them from keys and newCross from taps,
	/// and FixedUpdate acts on them.
	/// </summary>
	private bool leftKey;
	private bool rightKey;
	public bool upKey;

	/// <summary>
	/// Name of the current state. Update, FixedUpdate and SwitchAnim compare this exact string, so
	/// a new state needs the same spelling in every branch that should react to it.
	/// </summary>
	public string currentAction;
	/// <summary>
	/// "down" or "up": which way the stair door-in step and the elevator shadow move.
	/// </summary>
	public string whereToGo;

	/// <summary>
	/// bobKick is raised by SwitchAnim when a kick or shock lands and cleared by interactWithEnemy;
	/// bobShocker and bobPhoto are raised during the shocker2 and photo actions.
	/// </summary>
	public bool bobKick;
	public bool bobShocker;
	public bool bobPhoto;

	private GameObject exitDoor;
	private DetectiveScript detective;

	/// <summary>
	/// True after gotAlert; from then on every stair and elevator use also gives the detective a
	/// checkpoint.
	/// </summary>
	private bool targetReach;
	/// <summary>
	/// Seconds left in the current timed state. Update counts it down while isAnimation is set and
	/// calls SwitchAnim when it reaches zero.
	/// </summary>
	private float animationTimer;
	private bool isAnimation;
	/// <summary>
	/// Counts down only while Bob stands still out of a shadow. At zero a random idle animation
	/// plays, and any key press resets it to idleStopTime (7.5 s).
	/// </summary>
	private float idleTimer;
	private float idleStopTime = 7.5f;

	private BobIconsScript bobIcons;
	private LevelTargetScript levelTarget;
	private LevelAlertScript levelAlert;
	
	public bool noStartDoor;

	/// <summary>
	/// Amount held by the stash in range, or -1 when there is none. lastMoneyNear keeps the last
	/// seen amount so that goUp can restore it while Bob is in a shadow.
	/// </summary>
	private int moneyNear;
	private int lastMoneyNear;

	/// <summary>
	/// Screens created from Resources for a note, computer, code panel or padlock. padlock is also
	/// reused for the wires, the hacker kit and the flying money or trophy.
	/// </summary>
	private GameObject note;
	private GameObject computer;
	private GameObject codePanel;
	private GameObject padlock;

	public AudioClip searchSound;
	public AudioClip stepsSound;
	public AudioClip bobPunch;
	public AudioClip bobShock;
	public AudioClip blinkSound;
	public AudioClip shockerShot;
	public AudioClip levelComplete;

	//shocker
	private SkeletonAnimation shockerAnim;
	/// <summary>
	/// Shocker wire and its mask; setEnemyDistance puts them between Bob and the target on the side
	/// he faces.
	/// </summary>
	private MeshRenderer shockerLine;
	private Transform shockerMask;
	private float enemyDistance;

	/// <summary>
	/// Makes the catch handling in Update run once per catch; restoreBobStateBeforeAlert clears it.
	/// </summary>
	private bool bobCatched;
	
	/// <summary>
	/// recOn is set by gotAlert and cleared by startRewind, and interactions are recorded only
	/// while it is set. rewind stays true while the replay in Update runs.
	/// </summary>
	public bool recOn;
	public bool rewind;
	/// <summary>
	/// Three parallel lists: Bob's position, the object touched and its tag at that moment. Entry 0
	/// is the alert checkpoint with a null object and tag "stop". checkpointPos is the index of the
	/// last entry, or -1 when the lists are empty.
	/// </summary>
	public List<Vector2> checkPointsVec = new List<Vector2>();
	public int checkpointPos = -1;
	public List<GameObject> thisEvent = new List<GameObject>();
	public List<string> thisEventTags = new List<string>();

	/// <summary>
	/// Gadget code (1 master key, 2 photo, 3 box, 4 stun gun) last used from each of the three
	/// slots, 0 if none. usedGadgetSlotRecon keeps only uses after the alert, so a rewind gives
	/// back just those.
	/// </summary>
	private int[] usedGadgetSlot = new int[3];
	/// <summary>
	/// Level money and timer seconds at the alert, put back after a rewind.
	/// </summary>
	private int moneyBeforeRecon;
	private int timeBeforeRecon;
	private int[] usedGadgetSlotRecon = new int[3];
	private float recRate = 1f;

	private List <Sprite> bobSprites = new List <Sprite>();
	private List <Vector3> bobPositions = new List <Vector3>();
	/// <summary>
	/// Time between rewind ticks; startRewind arms 20 ticks, so the replay lasts about 0.84 s of
	/// scaled time.
	/// </summary>
	private float playRate = 0.042f;

	/// <summary>
	/// Noise overlay shown on top while the rewind plays.
	/// </summary>
	private MeshRenderer RewindNoise;
	private SkeletonAnimation RewindNoiseAnim;

	private TipsMachineScript TipsMachine;
	/// <summary>
	/// For tips 0 to 7 this is set one above the tip shown (tip 2 sets 3); from tip 9 on it equals
	/// the tip number. A check such as currentTipNumber == 3 therefore means tip 2 is showing.
	/// </summary>
	private int currentTipNumber;

	public bool detectiveCatch;
	private string stairNameGoIn;
	private string elevatorNameGoIn;
	/// <summary>
	/// Captures the screen at the moment of a catch; startRewind shows that picture on
	/// RewindScreen.
	/// </summary>
	private ScreenCapture MakeScreenShot;
	private int screenshotCount;
	private Texture2D endGameScreenshot; 
	private SpriteRenderer RewindScreen;
	private float rewindTimer;

	private Camera MainCamera;

	// counter of collected money in stashes
	private int collected_stash;
	/// <summary>
	/// Stash count at the alert, copied back into collected_stash after a rewind.
	/// </summary>
	private int collected_stash_beforeAlert;
	

	//START
	void Start () {
		// collected money will be 0 per level
		collected_stash = 0;
		collected_stash_beforeAlert = 0;
	
		// Bob starts standing and facing left.
		currentAction = "bobStay";
		lastDirection = "left";
		cross = GameObject.Find ("Cross").transform;
		playerAnim = GetComponent <SkeletonAnimation>();
		bobSprite = playerAnim.gameObject.GetComponent<MeshRenderer> ();

		MainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		
		
		
		body = GameObject.Find ("BobHero").GetComponent<Rigidbody2D> ();
		bobInElev = GameObject.Find ("bobInLift").transform;
		bobShadow = GameObject.Find ("bobShadow").transform;
		bobEyes = GameObject.Find ("bobEyes").GetComponent <BlinkScript> ();
		
		bobIcons = GameObject.Find ("BobIcons").GetComponent <BobIconsScript> ();
		levelTarget = GameObject.Find ("levelTarget").GetComponent <LevelTargetScript> ();
		levelAlert = GameObject.Find ("alertDoor").GetComponent <LevelAlertScript> ();
		detective = GameObject.Find ("Detective").GetComponent <DetectiveScript> ();

		//shocker
		shockerAnim = GameObject.Find ("ShockerLine").GetComponent <SkeletonAnimation> ();
		shockerLine =  GameObject.Find ("ShockerLine").GetComponent<MeshRenderer> ();
		shockerMask = GameObject.Find ("ShockerMask").transform;

		RewindNoise = GameObject.Find ("RewindNoise").GetComponent<MeshRenderer> ();
		RewindNoiseAnim = GameObject.Find ("RewindNoise").GetComponent<SkeletonAnimation> ();
		// The noise overlay starts frozen; startRewind runs it at speed 2 and
		// restoreBobStateBeforeAlert freezes it again.
		RewindNoiseAnim.timeScale = 0f;
		
		// TipsMachine is looked up only in these scenes and stays null in all others.
		if(Application.loadedLevelName=="Level0" || Application.loadedLevelName=="France2" || Application.loadedLevelName=="France4" || Application.loadedLevelName=="France5"  || Application.loadedLevelName=="France7" || Application.loadedLevelName=="France10" || Application.loadedLevelName=="France11"){
			TipsMachine = GameObject.Find ("TipsMachine").GetComponent <TipsMachineScript> ();		
		}
		

		//параметры при загрузке
		leftKey = false;
		rightKey = false;
		upKey = false;
		
		// Without noStartDoor Bob starts busy with physics off. startDoorOut leads through the
		// bobLiftOut state to SwitchAnim, which clears isBusy and turns physics back on.
		if(noStartDoor){
			isBusy = false;
		}else{
			isBusy = true;
			body.simulated = false;
		}

		//вывести в состояние исчезновения лифта
		bobInElev.position = transform.position;

		bobKick = false;
		bobShocker = false;
		bobPhoto = false;
		targetReach = false;
		
		// Setting the walk name first makes the idle1 assignment a change of name rather than a
		// repeat of the current one.
		playerAnim.AnimationName = "anim_walk_side";
		playerAnim.AnimationName = "anim_idle1";

		//запускаем таймер отдыха боба
		idleTimer = idleStopTime;

		//обнуление количества собранных денег за уровень
		GlobalGameSettings.SharedInstance.levelMoney = 0;

		// -1 means no stash is in range.
		moneyNear = -1;
		GlobalGameSettings.SharedInstance.levelAlertDoorIsOpen = false;
		
		// changeSkin resets bobSpeed through clearAllEffects, so setTrophyEffect has to run after
		// it or the trophy speed bonus would be lost.
		changeSkin (GlobalGameSettings.SharedInstance.currentBobGameCostume);
		changeHat(GlobalGameSettings.SharedInstance.currentBobGameCostume);
		setTrophyEffect ();


		MakeScreenShot = GameObject.Find("MakeScreenShot").GetComponent<ScreenCapture>();
		RewindScreen = GameObject.Find ("RewindScreen").GetComponent<SpriteRenderer>();
		// Scales RewindScreen so a full-screen screenshot covers the camera view. The sprite is
		// built at 100 pixels per unit, so a picture W pixels wide is W/100 units, and the view's
		// world width divided by that is the scale. Example: 1920 pixels showing 9.6 units gives
		// 9.6 / 19.2 = 0.5.
		Vector2 targetSize= new Vector2 ( MainCamera.pixelWidth, MainCamera.pixelHeight );
		Vector2 cam_vp_pixel_min = (Vector2)MainCamera.ScreenToWorldPoint( Vector2.zero );
		Vector2 cam_vp_pixel_max = (Vector2)MainCamera.ScreenToWorldPoint( targetSize );
		float tSizeY = cam_vp_pixel_max.y - cam_vp_pixel_min.y;
		float tSizeX = cam_vp_pixel_max.x - cam_vp_pixel_min.x;
		float scaleRatioY = (  tSizeY / (targetSize.y / 100f) );
		float scaleRatioX = (  tSizeX / (targetSize.x / 100f) );
		RewindScreen.transform.localScale = new Vector3(scaleRatioX,scaleRatioY,1);
		
		
		// -1 means no tip has been shown yet.
		currentTipNumber = -1;
	}
	
	//UPDATE

	void Update () {
		// Bob's eyes blink in the dark only while he hides in a shadow.
		bobEyes.setAnim(currentAction == "bobInShadow");
		//if Bob loose
		if(GlobalGameSettings.SharedInstance.gameover && !bobCatched){
			// Runs once per catch because of bobCatched: it drops all input, stops a running alert
			// progress, turns physics off and takes the screenshot that startRewind shows later.
			cross.GetComponent<CrossScript>().hideCross();
			endGameScreenshot = MakeScreenShot.GetScreenshot(CaptureMethod.RenderToTex_Synch,0);
			bobCatched = true;
			isBusy = true;
			isAnimation = false;
			GetComponent<AudioSource>().Stop();
			leftKey = false;
			rightKey = false;
			upKey = false;
			if(levelAlert.isProgress){
				levelAlert.resetProgress();
			}
			body.simulated = false;
			currentAction = "bobFear";
			playerAnim.AnimationName = "anim_afraid";
			bobSprite.sortingLayerName = "hero";
			bobSprite.sortingOrder = 0;

			GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobBustedSound");
			// Before the alert a catch ends in LevelFail, which reads the stashes found in this try.
			GlobalGameSettings.SharedInstance.current_hidden_stash = collected_stash;
		}else{
			//время жизни анимации
			if(isAnimation){
				// In the 1.3 s shocker2 action the wire fires once the timer passes 0.9 (0.4 s in)
				// and goes behind the scene in the last 0.3 s; the !bobShocker check makes the
				// first step happen once.
				animationTimer -= Time.deltaTime;
				if(currentAction == "shocker2" && !bobShocker && animationTimer < 0.9f){
					enemyDistance = 0f;
					bobShocker = true;
				}
				if(currentAction == "shocker2" && animationTimer < 0.3f){
					shockerLine.sortingLayerName = "Default";
					shockerLine.sortingOrder = -10;
				}
				//если время вышло, переключает анимацию
				if(animationTimer <= 0.0f){
					// isAnimation is cleared before SwitchAnim, which can set it again to chain
					// the next timed state.
					isAnimation = false;
					SwitchAnim();
				}
			}

			//Bob went out
			//уход бора на отдых через определенное время
			if(!bobInShadow && currentAction != "bobIdle" && currentAction == "bobStay"){
				// The idle countdown runs only in bobStay out of a shadow; every other state
				// pauses it.
				idleTimer -= Time.deltaTime;
			}
			
			
			if(idleTimer <= 0.0f){
				//auto idle
				idleTimer = idleStopTime;
				// Even odds of idle2 for 2.6 s or idle3 for 1.6 s; SwitchAnim then returns bobIdle
				// to bobStay.
				if(UnityEngine.Random.Range(0f,1f)<0.5f){
					currentAction = "bobIdle";
					animationTimer = 2.6f;
					isAnimation = true;
					playerAnim.AnimationName = "anim_idle2";					
				}else{
					currentAction = "bobIdle";
					animationTimer = 1.6f;
					isAnimation = true;
					playerAnim.AnimationName = "anim_idle3";
				}	
			}
			

			//any key for idleStop
			if(Input.anyKeyDown){
				// The paired assignments below restart the action animation by switching its name
				// away and back in one frame.
				idleTimer = idleStopTime;
				if(playerAnim.AnimationName=="anim_action_back"){
					//idle after
					playerAnim.AnimationName = "anim_idle1";
					playerAnim.AnimationName = "anim_action_back";
				}
				//во время idle2 остановка анимации и переход в обычный режим
				if(playerAnim.AnimationName == "anim_action_side" || playerAnim.AnimationName == "anim_action_side2"){
					//idle after
					if(currentAction != "bobGetMoney"){
						// Any key during a side action other than a money pickup restarts it as
						// actionSide for 0.5 s, after which SwitchAnim switches to
						// anim_action_side2.
						playerAnim.AnimationName = "anim_idle1";
						playerAnim.AnimationName = "anim_action_side";
						currentAction = "actionSide";
						animationTimer = 0.5f;
						isAnimation = true;
					}
				} 
				
			}

			//REWIND
			if(rewind){
				// Each time the accumulated time reaches playRate, one of the ticks set by
				// startRewind is used. When none are left, the recorded events are undone and Bob
				// returns to the alert checkpoint.
				rewindTimer += Time.deltaTime;
				if(rewindTimer>=playRate)
				{
					
					screenshotCount -= 1;
					rewindTimer = 0f;
					if(screenshotCount <= 0){

					rewind = false;
					
					// Goes through entries 0 to checkpointPos; entry 0 is the "stop" marker and
					// matches none of these tags. Money and targets were only untagged when used,
					// so giving back their tag lets the triggers find them again.
					for(int i = 0;i<=checkpointPos;i++){
						Debug.Log("thisEventTags[i] " + thisEventTags[i]);
						if(thisEventTags[i] == "Cameras"){
							GameObject cam = thisEvent[i].GetComponent<CameraPlaceScript>().camera;
							cam.GetComponent<CameraScript>().cameraOnline();
						}
						if(thisEventTags[i] == "HackerDoors"){
							thisEvent[i].GetComponent<DoorScript>().closeDoor();
						}
						
						if(thisEventTags[i] == "Padlocks"){
							// Padlocks are looked up again by the name of the recorded object.
							GameObject.Find(thisEvent[i].name).GetComponent <PadScript>().closeSidedoor();
						}
						
						if(thisEventTags[i] == "Electrics"){
							thisEvent[i].GetComponent<PanelScript>().backMessage();
						}
						if(thisEventTags[i] == "CodePanels"){
							thisEvent[i].GetComponent<PanelScript>().backMessage();
							// The code panel's door is found by the door name the panel stores and
							// closed again.
							GameObject.Find(thisEvent[i].GetComponent <PanelScript>().doorName).GetComponent <DoorScript>().closeDoor();
						}
						if(thisEventTags[i] == "Money"){
							thisEvent[i].tag = thisEventTags[i];
						}
						if(thisEventTags[i] == "Robot"){
							thisEvent[i].GetComponent<ScientistScript>().resurrectScientist();
						}
						if(thisEventTags[i] == "Enemies"){
							thisEvent[i].GetComponent<EnemyScript>().resurrectEnemy();
						}

						if(thisEventTags[i] == "Targets"){
							thisEvent[i].SetActive(true);
							thisEvent[i].tag = thisEventTags[i];
							thisEvent[i].GetComponent <LevelTargetScript>().backTimer();
							// Removes the trophy gotTarget spawned, found by the name it gave it.
							Destroy(GameObject.Find("FlyTrophy"));
						}
					}
					
					// Entry 0 holds the position saved by gotAlert, 0.15 left of where Bob opened
					// the alert door.
					transform.position = checkPointsVec[0];
						restoreBobStateBeforeAlert();
						// Emptied, not destroyed: a later catch rewinds onto this screen again.
						RewindScreen.sprite = null;
						
						// Bob stands at the alert door again, so it becomes the object in range
						// with its icon, ready for the up key.
						bobIcons.showIcon(12);
						objectNearBob = GameObject.Find("alertDoor").gameObject;
						objectNearBobName = "Alerts";
						
						
						// In France13 Bob restarts in the shadow, using the same steps FixedUpdate
						// uses when he stops inside one.
						if(Application.loadedLevelName == "France13"){
							
							playerAnim.timeScale = 2f;
						    currentAction = "bobShadowIn";
						    playerAnim.AnimationName = "anim_shadow_in";
						    animationTimer = 0.4f;
						    isAnimation = true;
						    bobInShadow = true;
							body.simulated = false;
						}
					}
					
				}
			}else{
				// No arrow or up key presses are taken while the state equals this name; the key
				// releases below are still read.
				if(currentAction != "showPadLock"){
				if (Input.GetKeyDown(KeyCode.LeftArrow)) {
						leftKey = true;
						// An arrow key also closes an open note, code panel or computer screen and
						// frees Bob, the same steps autoRemoveScreens takes.
						if(currentAction == "showPaper"){
							isBusy = false;
							Destroy(note);
							currentAction = "bobStay";
							resetAction();
						}
						if(currentAction == "showCodePanel"){
							isBusy = false;
							Destroy(codePanel);
							currentAction = "bobStay";
							resetAction();
						}
						if(currentAction == "showComputer"){
							isBusy = false;
							Destroy(computer);
							currentAction = "bobStay";
							resetAction();
						}
					
				} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
						rightKey = true;
						if(currentAction == "showPaper"){
							isBusy = false;
							Destroy(note);
							currentAction = "bobStay";
							resetAction();
						}
						if(currentAction == "showCodePanel"){
							isBusy = false;
							Destroy(codePanel);
							currentAction = "bobStay";
							resetAction();
						}
						if(currentAction == "showComputer"){
							isBusy = false;
							Destroy(computer);
							currentAction = "bobStay";
							resetAction();
						}
					} 
					// With mobile controls upKey is driven from outside this class, so the
					// keyboard neither sets nor clears it.
					if (Input.GetKeyDown (KeyCode.UpArrow) && !GlobalGameSettings.SharedInstance.mobileControl) {
						upKey = true;
					}
				// Letting go of up beside the alert door shows icon 1.
				if(Input.GetKeyUp (KeyCode.UpArrow) && objectNearBobName == "Alerts"){
					bobIcons.showIcon(1);
				}
				}
				if (Input.GetKeyUp (KeyCode.LeftArrow)) {
					leftKey = false;
				}else if (Input.GetKeyUp (KeyCode.RightArrow)) {
					rightKey = false;
				}
				//остановка замка
				if (Input.GetKeyUp(KeyCode.UpArrow)) {
					if(!GlobalGameSettings.SharedInstance.mobileControl){
						upKey = false;
					}
					//остановка показа
					if(playerAnim.AnimationName == "anim_action_back"){
						// Letting go of up during the back action stops the search sound.
						GetComponent<AudioSource>().Stop();
					}
				} 
				//USE OF gadget
				// "umbrella" too: the second press there closes the umbrella (useGadgetInSlot).
				if (Input.GetKeyDown(KeyCode.Alpha1)) {
					// Keys 1, 2 and 3 use gadget slots 0, 1 and 2.
					if(currentAction == "bobStay" || currentAction == "bobInShadow" || currentAction == "umbrella"){
						useGadgetInSlot(0);
					}
				} 
				if (Input.GetKeyDown(KeyCode.Alpha2)) {
					if(currentAction == "bobStay" || currentAction == "bobInShadow" || currentAction == "umbrella"){
						useGadgetInSlot(1);
					}
				} 
				if (Input.GetKeyDown(KeyCode.Alpha3)) {
					if(currentAction == "bobStay" || currentAction == "bobInShadow" || currentAction == "umbrella"){
						useGadgetInSlot(2);
					}
				} 
			}
		}
	}

	//FIXED UPDATE


	void FixedUpdate () {

		//если нажата кнопка вниз для таргетов и алертов, её можно отменить, отпустив её
		if(upKey){
			// goUp runs only at time scale 1, which rules out the 1.1 set during a rewind and a
			// pause at 0.
			if(Time.timeScale == 1f){
				goUp();
			}
			//если таргет рядом и боб присел возле него, то включить прогресс таргета
			if(objectNearBobName == "Targets" && !levelTarget.isProgress){
				// Holding up beside the target starts its progress once (the isProgress check);
				// letting go resets it in the else branch below.
				levelTarget.startProgress();
				bobIcons.hideIcon();
				currentAction = "targetProgress";
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
				gameObject.GetComponent<AudioSource>().clip = searchSound;
				gameObject.GetComponent<AudioSource>().Play();
				
			}
			if(objectNearBobName == "Alerts" && !levelAlert.isProgress){
				// Working on the alert door also pulls Bob out of a shadow and turns his physics
				// back on.
				levelAlert.startProgress();
				bobInShadow = false;
				body.simulated = true;
				bobIcons.hideIcon();
				currentAction = "targetProgress";
				playerAnim.AnimationName = "anim_action_back";
				playerAnim.timeScale = 1f;
				GetComponent<AudioSource>().Stop();
				gameObject.GetComponent<AudioSource>().clip = searchSound;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}else{
			
			//если таргет рядом и боб убрал руку, то остановить таргет
			if(objectNearBobName == "Targets" && levelTarget.isProgress){
				// Up released: progress already made on the target or alert door is reset and Bob
				// stands again.
				levelTarget.resetProgress();
				currentAction = "bobStay";
				playerAnim.AnimationName = "anim_idle1";
			}
			if(objectNearBobName == "Alerts" && levelAlert.isProgress){
				bobIcons.showIcon(12);
				levelAlert.resetProgress();
				currentAction = "bobStay";
				playerAnim.AnimationName = "anim_idle1";
				
			}
			//если нажата кнопка Left
			if (leftKey) {
				// Leaving a shadow by walking restores normal playback speed, physics and the hero
				// sorting layer before the step is taken.
				if (bobInShadow) {
					playerAnim.timeScale = 1f;
					bobInShadow = false;
					body.simulated = true;
					bobSprite.sortingLayerName = "hero";
					goLeft ();
				} else {
					goLeft ();
				}
				//если нажата кнопка Right
			} else if (rightKey) {
				if (bobInShadow) {
					playerAnim.timeScale = 1f;
					bobInShadow = false;
					body.simulated = true;
					bobSprite.sortingLayerName = "hero";
					goRight ();
				} else {
					goRight ();
				}
			} 
		}

		//включить hero и сделать движение
		if(currentAction == "bobStay" || currentAction == "bobInShadow" || currentAction == "bobShadowIn" || currentAction == "bobIdle"){
			// Standing, hiding or idle Bob starts walking only when not busy; this is where
			// physics comes back on and the step sound starts.
			if(leftKey || rightKey){
				if(!isBusy){
					bobInShadow = false;
					body.simulated = true;							//включает persobScript
					currentAction = "bobWalk";						//текущая анимация - бег
					playerAnim.timeScale = 1f;
					playerAnim.AnimationName = "anim_walk_side"; 	//смена анимации
					gameObject.GetComponent<AudioSource>().Play();	//play sound
				}
			}
		}
		//если остановился
		if(currentAction == "bobWalk"){
			// No direction held while walking ends the walk.
			if(!rightKey && !leftKey){
				GetComponent<AudioSource>().Stop();
				currentAction = "bobStay";
				resetAction();
			}
		}
		
		//если остановился в тени
		if(currentAction == "bobStay"){
			// Stopping inside a shadow hides Bob: the 0.4 s shadow-in plays at double speed, then
			// SwitchAnim sets the bobInShadow state and the enemies sorting layer. Physics stays
			// off while he hides.
			if(!rightKey && !leftKey && shadowNearBobName == "Shadows"){
				playerAnim.timeScale = 2f;
				currentAction = "bobShadowIn";
				playerAnim.AnimationName = "anim_shadow_in";
				animationTimer = 0.4f;
				isAnimation = true;
				bobInShadow = true;
				body.simulated = false;
			}
		}
		
		
		//выход из лифта с задержкой
		if(currentAction == "readyToElevate"){
			// Inside FixedUpdate Time.deltaTime is the fixed step, so this counts 0.6 s after the
			// lift doors close.
			timerWaitForLiftDoors -= Time.deltaTime;
			if(timerWaitForLiftDoors <= 0.0f){	
				//вывод тени из лифта
				bobShadow.transform.position = new Vector3(transform.position.x,transform.position.y+0.3f,transform.position.z);
				isElevated = true;
				currentAction = "elevating";
				
			}
		}

		//вывод Боба из лифта после открытия
		if(currentAction == "readyToLiftOut"){
			timerWaitForLiftDoors -= Time.deltaTime;
			if(timerWaitForLiftDoors <= 0.0f){
				//задержка босса в лифте
				bobInElev.position = new Vector2(0f,10f);
				currentAction = "bobLiftOut";
				playerAnim.AnimationName = "anim_lift_out";
				animationTimer = 0.5f;
				isAnimation = true;
				bobSprite.sortingLayerName = "objects";
				bobSprite.sortingOrder = -1;
			
				// The exit lift is marked free again.
				liftGoIn.setBusy("none");
			}
		}

		//отображение движения вверх и вниз в лифте
		if(isElevated){
			if(whereToGo == "down"){
			// The shadow moves elevatorSpeed units per second towards the exit floor, keeping
			// Bob's x.
			bobShadow.transform.position = new Vector2(transform.position.x,bobShadow.transform.position.y - elevatorSpeed*Time.deltaTime);	
			}else{
			bobShadow.transform.position = new Vector2(transform.position.x,bobShadow.transform.position.y + elevatorSpeed*Time.deltaTime);
			}
			//если дошли до точки выхода из лифта
			if(Mathf.Abs(bobShadow.transform.position.y+0.3f - stairExitCoor.y) < 0.1f){
				isElevated = false;
				bobSprite.sortingLayerName = "background";
				bobSprite.sortingOrder = -1;
				
				//выключает скрипт лифта
				liftGoIn.EndLoop();
				
				//задержка босса на месте тени лифта
				bobInElev.position = stairExitCoor;

				// Bob is placed 0.4 below the exit point at z 1; the exit lift opens and after the
				// 0.6 s pause he walks out.
				transform.position = new Vector3(transform.position.x,stairExitCoor.y-0.4f,1f);
				bobShadow.position = new Vector2(0f,10f);
				//состояние отсрочки перед выводом по паузе
				currentAction = "readyToLiftOut";
				timerWaitForLiftDoors = 0.6f;
				
				//запускает анимацию выхода из лифта
				GetComponent<AudioSource>().PlayOneShot(blinkSound);
				liftGoIn.exitLift.GetComponent<ElevatorScript>().OpenDoors();
			}
		}

		//Logic

		//текущая анимация - бег
		if(currentAction == "bobWalk"){
			
			//шаг в правую сторону
			if(!wallRight && lastDirection == "right"){
				// A wall on the facing side stops the step; the position moves by bobSpeed × step.
				transform.position = new Vector2(transform.position.x +bobSpeed*Time.deltaTime,transform.position.y);
			}
			//шаг в левую сторону
			if(!wallLeft && lastDirection == "left"){
				transform.position = new Vector2(transform.position.x -bobSpeed*Time.deltaTime,transform.position.y);
			}
			
		}

		//уменьшение бос при входе по лестнице
		if(currentAction == "bobStairIn"){
			// Each step shrinks Bob by showSpeed and moves him down 0.005 or up 0.012 during the
			// 0.3 s door-in, after which SwitchAnim moves him to the exit.
			transform.localScale = new Vector3(transform.localScale.x - showSpeed,
			   (transform.localScale.y - showSpeed),
			   1f);
			if(whereToGo == "down"){
			transform.position = new Vector3(transform.position.x,
				(transform.position.y - 0.005f),
				transform.position.z);
			}else{
			transform.position = new Vector3(transform.position.x,
				(transform.position.y + 0.012f),
				transform.position.z);
			}
			
		}
		//уменьшение бос при входе в лифт
		if(currentAction == "bobGoToExit" || currentAction == "bobLiftIn"){
			// Shrinking continues only while scale x is not negative.
			if(transform.localScale.x >= 0f){
			transform.localScale = new Vector3(transform.localScale.x - showSpeed,
			   (transform.localScale.y - showSpeed),
			   1f);
			transform.position = new Vector3(transform.position.x,
				(transform.position.y + 0.012f),
				transform.position.z);
			}
		}
		//увеличение бос при выходе по лесетнице
		if(currentAction == "bobStairOut"){
			// Growing back during the 0.3 s door-out; SwitchAnim sets scale to exactly 1 at its
			// end.
			transform.localScale = new Vector3(transform.localScale.x + showSpeed,
			   (transform.localScale.y + showSpeed),
			   1f);
		}
		//увеличение бос при входе в лифт
		if(currentAction == "bobLiftOut"){
			transform.localScale = new Vector3(transform.localScale.x + showSpeed,
			   (transform.localScale.y + showSpeed),
			   1f);
			transform.position = new Vector3(transform.position.x,
				(transform.position.y - 0.012f),
				transform.position.z);
				}
		//плавность движения для кнопок
		if(GlobalGameSettings.SharedInstance.mobileControl){
		// With mobile controls Bob stops once he is within 0.2 of the tap marker.
		if(Mathf.Abs (transform.position.x - cross.position.x)<0.2f){
				leftKey = false;
				rightKey = false;
				cross.GetComponent<CrossScript>().hideCross();
				}
		}
	}
	
	
	//GO UP NEAR STAIRS
	public void goUp(){
		// Works only when Bob is free and acts on objectNearBobName. The shadow exit at the end
		// runs only if no branch made Bob busy.
		if(!isBusy){
			stopMove();
			if(bobInShadow){
				// While hiding, the money branch below uses the amount last seen in range.
				moneyNear = lastMoneyNear;
			}
			
			//если лестница, то сделать задержку и проиграть анимацию
			if(objectNearBobName == "Stairs" && !objectNearBob.GetComponent <StairsScript>().isBusy){
				
				// Bob is busy with physics off for the whole stair trip, placed at the exit x at
				// once; whereToGo decides whether the door-in step moves him down or up.
				cameraNearBob = null;
				cameraTipHide();
				if(Application.loadedLevelName == "Level0" && currentTipNumber == 3){
					TipsMachine.HideTip();
				}
				
				stairNameGoIn = objectNearBob.GetComponent <StairsScript>().exitStair.name;
				bobInShadow = false;
				body.simulated = true;
				stairGoIn.setBusy(true);

				bobInShadow = false;
				upKey = false;
				isBusy = true;
				body.simulated = false;
				if(stairExitCoor.y < transform.position.y){
					whereToGo = "down";
				}else{
					whereToGo = "up";
				}
				currentAction = "bobStairIn";
				playerAnim.AnimationName = "anim_door_in";
				animationTimer = 0.3f;
				isAnimation = true;
				bobSprite.sortingLayerName = "background";
				transform.position = new Vector3(stairExitCoor.x,transform.position.y+0.2f,transform.position.z);

				//create memory
				if(targetReach){
					// After the alert each stair or elevator use is handed to the detective by
					// object name.
					detective.addCheckPoint(objectNearBob.name);
				}
				
				//перед началом анимации не должны играть звуки
				GetComponent<AudioSource>().Stop();
				// removeObjectNearBob does nothing while bobInShadow is set, which is why it is
				// cleared above.
				removeObjectNearBob();
			}

			if(objectNearBobName == "Elevators" && objectNearBob.GetComponent <ElevatorScript>().someOneInLift == "none"){
				
				// Only an empty lift is used; setBusy("bob") claims it, and the 0.5 s lift-in
				// leads through SwitchAnim to readyToElevate.
				bobInShadow = false;
				body.simulated = true;
				elevatorNameGoIn = objectNearBob.name;
				//объявили занятость лифта Бобом
				liftGoIn.setBusy("bob");
				
				upKey = false;
				isBusy = true;
				body.simulated = false;
				if(stairExitCoor.y < transform.position.y){
					whereToGo = "down";
				}else{
					whereToGo = "up";
				}
				bobSprite.sortingLayerName = "objects";
				bobSprite.sortingOrder = -1;
				
				//запускаем анимацию загрузки лифта
				currentAction = "bobLiftIn";
				playerAnim.AnimationName = "anim_lift_in";
				animationTimer = 0.5f;
				isAnimation = true;
				playerAnim.skeleton.FlipX = false;

				transform.position = new Vector3(stairExitCoor.x,transform.position.y,transform.position.z);

				playerAnim.skeleton.FlipX = false;
					
				//create memory
				if(targetReach){
					detective.addCheckPoint(objectNearBob.name);
				}
				
				//перед началом анимации не должны играть звуки
				GetComponent<AudioSource>().Stop();
			}

			// OnTriggerStay2D stores the exit zone's object name, not its tag, so this branch
			// needs an object with this name.
			if(objectNearBobName == "endDoor_remove"){
				upKey = false;
				isBusy = true;
				bobInShadow = true;
				currentAction = "bobYes";
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_happy";
				animationTimer = 1.5f;
				isAnimation = true;
				transform.position = new Vector3(objectNearBob.transform.position.x,transform.position.y,transform.position.z);
				
				//перед началом анимации не должны играть звуки
				GetComponent<AudioSource>().Stop();
				GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobYesSound");
						GetComponent<AudioSource>().PlayOneShot(levelComplete);
			}
			
			//прочтение записки
			if(objectNearBobName == "Messages"){
				
				if(Application.loadedLevelName == "Level0"){
						TipsMachine.HideTip();	
					}
				
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobActionBack";
				isBusy = true;
				currentAction = "showPaper";
				// The note screen gets the door name from the paper; Bob stays busy until an arrow
				// key or autoRemoveScreens closes it.
				note = (GameObject)Instantiate (Resources.Load ("Note"), new Vector3 (0f, -0.3f, 0f), transform.rotation);
				note.GetComponent <NoteScript>().addDoorCode(objectNearBob.GetComponent <PaperScript>().doorName);
				
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
				GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("openPaper");
			}
			
			//работа за компьютером
			if(objectNearBobName == "Computers"){
				
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobActionBack";
				isBusy = true;
				currentAction = "showComputer";
				computer = (GameObject)Instantiate (Resources.Load ("Computer"), new Vector3 (0f, 0f, 0f), transform.rotation);
                // France7 passes false as the second argument for computers and hacker kits; other
                // scenes pass true.
                if (Application.loadedLevelName == "France7")
                {
                    computer.GetComponent<ComputerScript>().addDoorCode(objectNearBob.GetComponent<PaperScript>().doorName, false);
                }
                else
                {
                    computer.GetComponent<ComputerScript>().addDoorCode(objectNearBob.GetComponent<PaperScript>().doorName, true);
                }
               
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
				if (currentTipNumber == 12)
				{	
					TipsMachine.HideTip();
				}
					
			}
			
			//CodePanel
			if(objectNearBobName == "CodePanels"){
				bobIcons.hideIcon();
				if (Application.loadedLevelName == "Level0")
				{	if(currentTipNumber == 8){
					TipsMachine.HideTip();
					}
				}
				// The icon is hidden even for a used panel, but only an unused one opens the code
				// screen.
				if(!objectNearBob.GetComponent <PanelScript>().isUsed){
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobStay";
				isBusy = true;
				currentAction = "showCodePanel";
				codePanel = (GameObject)Instantiate (Resources.Load ("CodePanel"), new Vector3 (0f, -0.25f, 0f), transform.rotation);
				codePanel.GetComponent <CodePanelScript>().addDoorCode(objectNearBob.GetComponent <PanelScript>().doorName,objectNearBob.name);
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
				}
			}
			
			//поднять замок и показать экран с замком
			if(objectNearBobName == "Padlocks"){
				// Bob turns towards the padlock, and his body stays kinematic until UnFreezeBob
				// releases it.
				if (objectNearBob.transform.position.x > transform.position.x) {
				playerAnim.skeleton.FlipX = false;
				} else {
				playerAnim.skeleton.FlipX = true;
				}
				body.isKinematic = true;
					if (Application.loadedLevelName == "Level0" && currentTipNumber == 5)
				{	TipsMachine.HideTip();
				}
				
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobActionSide";
				isBusy = true;
				currentAction = "showPadlock";
				padlock = (GameObject)Instantiate (Resources.Load ("Padlock"), new Vector3 (0f, -1f, 0f), transform.rotation);
				// Level0's sidedoor1 padlock passes false as the last argument; every other
				// padlock passes true.
				if(Application.loadedLevelName == "Level0" && objectNearBob.GetComponent <PadScript>().doorName == "sidedoor1"){
					padlock.GetComponent <PadlockScript>().addDoorName(objectNearBob.GetComponent <PadScript>().doorName,objectNearBob.name,objectNearBob.GetComponent <PadScript>().padLevel, false);
				}else{
					padlock.GetComponent <PadlockScript>().addDoorName(objectNearBob.GetComponent <PadScript>().doorName,objectNearBob.name,objectNearBob.GetComponent <PadScript>().padLevel, true);
				}
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_side";
				currentAction = "actionSide";
				animationTimer = 0.5f;
				isAnimation = true;
				GetComponent<AudioSource>().Stop();
			}
			
			//подводка проводов для запуска ловушки
			if(objectNearBobName == "Electrics"){
				// While recording, the panel is added to the rewind lists so a rewind can reset
				// its message.
				writeEventForRewind(objectNearBob.name,objectNearBob.tag);
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobStay";
				isBusy = true;
				currentAction = "showElectric";
				padlock = (GameObject)Instantiate (Resources.Load ("Wires"), new Vector3 (0f, 0.2f, 0f), transform.rotation);
				
				if(Application.loadedLevelName == "France3"){
				padlock.GetComponent <WiresScript>().addLaserName(objectNearBob.GetComponent <PanelScript>().doorName,objectNearBob.name,false);
				}else{
				padlock.GetComponent <WiresScript>().addLaserName(objectNearBob.GetComponent <PanelScript>().doorName,objectNearBob.name, true);
				}
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
			}
			
			//взлом двери пультом хакера
			if(objectNearBobName == "HackerDoors"){
				
				writeEventForRewind(objectNearBob.name,objectNearBob.tag);
				
				bobInShadow = false;
				body.simulated = true;
				currentAction = "bobStay";
				isBusy = true;
				currentAction = "showHackerKit";
				padlock = (GameObject)Instantiate (Resources.Load ("HackerKit"), new Vector3 (0f, 0f, 0f), transform.rotation);
                if (Application.loadedLevelName == "France7")
                {
                    padlock.GetComponent <HackerKitScript>().addDoorName(objectNearBob.name,false);
                }
                else
                {
                    padlock.GetComponent <HackerKitScript>().addDoorName(objectNearBob.name,true);
                }
                
				playerAnim.loop = false;
				playerAnim.AnimationName = "anim_action_back";
				GetComponent<AudioSource>().Stop();
			}
			
			//получить деньги 
			if(objectNearBobName == "Money" && moneyNear >0){
				if (Application.loadedLevelName == "Level0"  && currentTipNumber == 4)
				{	
					TipsMachine.HideTip();
				}
				bobInShadow = false;
				body.simulated = true;
				GetComponent<AudioSource>().Stop();
				
				//холдим боба
				isBusy = true;
				
				// While recording, the money object is kept but untagged, so a rewind can restore
				// its "Money" tag. Outside recording it is untagged as well and destroyed: Destroy acts
				// only at the end of the frame, and until then the trigger would find the stash again.
				if(recOn){
					writeEventForRewind(objectNearBob.name,objectNearBob.tag);
					objectNearBob.tag = "Untagged";
					removeObjectNearBob();
				}else{
					objectNearBob.tag = "Untagged";
					Destroy(objectNearBob);
					removeObjectNearBob();
				}
				
				padlock = (GameObject)Instantiate (Resources.Load ("FlyMoney"), new Vector3 (transform.position.x, transform.position.y + 0.7f, 0f), transform.rotation);
				padlock.GetComponent <FlyMoneyScript>().setMoney(moneyNear);
				
				currentAction = "bobGetMoney";
				playerAnim.AnimationName = "anim_action_back";
				animationTimer = 0.2f;
				isAnimation = true;
				GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobMoney1Sound");

                // Only paying stashes count; the catch and the level end copy this count into
                // current_hidden_stash.
                collected_stash++;
			}else if(objectNearBobName == "Money" ){
				
				// Empty stash: the same untag and remove steps as above, with a different sound
				// and no count.
				if (Application.loadedLevelName == "Level0" && currentTipNumber == 4)
				{	
					TipsMachine.HideTip();
				}
				
				bobInShadow = false;
				body.simulated = true;
				if(recOn){
					writeEventForRewind(objectNearBob.name,objectNearBob.tag);
					objectNearBob.tag = "Untagged";
					removeObjectNearBob();
				}else{
					objectNearBob.tag = "Untagged";
					Destroy(objectNearBob);
					removeObjectNearBob();
				}
				
				if(objectNearBobName == "Money"){Destroy(objectNearBob);removeObjectNearBob();}
				
				currentAction = "bobGetMoney";
				playerAnim.AnimationName = "anim_action_back";
				animationTimer = 0.2f;
				isAnimation = true;
				GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobMoney2Sound");
			}
			
			//выход из тени
			if(bobInShadow && !isBusy && objectNearBobName != "Alerts"){
				// Up in a shadow with nothing else to do steps Bob out; beside the alert door up
				// is kept for the alert instead.
				upKey = false;
				
				stepFromShadow();
			}
			
		}	
	
	}
	
	//GO LEFT
	private void goLeft(){
		// Starting to walk cancels target or alert progress. During a rewind the skeleton flip is
		// the other way round.
		if(!isBusy){
			//остановился мониторить двери
			if(objectNearBobName == "Targets" && levelTarget.isProgress){
				upKey = false;
				levelTarget.resetProgress();
			}
			if(objectNearBobName == "Alerts" && levelAlert.isProgress){
				upKey = false;
				levelAlert.resetProgress();
			}

			gameObject.GetComponent<AudioSource>().clip = stepsSound;
			leftKey = true;
			//рука видна в лево
            if (rewind)
            {
                playerAnim.skeleton.FlipX = false;
            }else{
                playerAnim.skeleton.FlipX = true;
            }
			
			
			lastDirection = "left";
			if(!playerAnim.loop){
				playerAnim.loop = true;
			}
			// Walking into a wall ends the walk at once.
			if(wallLeft){
				GetComponent<AudioSource>().Stop();
				leftKey = false;
				currentAction = "bobStay";
				playerAnim.AnimationName = "anim_idle1";
			}
		}	
	}
	
	//GO RIGHT
	private void goRight(){
		if(!isBusy){
			//остановился мониторить двери
			if(objectNearBobName == "Targets" && levelTarget.isProgress){
				upKey = false;
				levelTarget.resetProgress();
			}
			if(objectNearBobName == "Alerts" && levelAlert.isProgress){
				upKey = false;
				levelAlert.resetProgress();
			}
			
			gameObject.GetComponent<AudioSource>().clip = stepsSound;
			rightKey = true;
			//рука видна направо
            if (rewind)
            {
                playerAnim.skeleton.FlipX = true;
            }else{
                playerAnim.skeleton.FlipX = false;
            }
			lastDirection = "right";
			if(!playerAnim.loop){
				playerAnim.loop = true;
			}
			if(wallRight){
				GetComponent<AudioSource>().Stop();
				rightKey = false;
				currentAction = "bobStay";
				playerAnim.AnimationName = "anim_idle1";
			}
		}	
	}
	
	//если колижн с боковой стеной
	void OnCollisionEnter2D(Collision2D collision){
		// Sidedoor colliders act as walls; the side comes from the door's x against Bob's.
		if (collision.gameObject.tag == "Sidedoor"){
			if(collision.gameObject.transform.position.x < transform.position.x){
				wallLeft = true;
				currentAction = "bobStay";
				// With mobile controls the tap marker is also cleared so Bob stops for good.
				if(GlobalGameSettings.SharedInstance.mobileControl){
					stopMove();
					GetComponent<AudioSource>().Stop();
					currentAction = "bobStay";
					playerAnim.AnimationName = "anim_idle1";
				}
			}
		}
		
		if (collision.gameObject.tag == "Sidedoor"){
			if(collision.gameObject.transform.position.x > transform.position.x){
				wallRight = true;
				currentAction = "bobStay";
				if(GlobalGameSettings.SharedInstance.mobileControl){
					stopMove();
					GetComponent<AudioSource>().Stop();
					currentAction = "bobStay";
					playerAnim.AnimationName = "anim_idle1";
				}
			}
		}
	}
	
	//если уходим из колижена со стеной
	void OnCollisionExit2D(Collision2D collision){
		if (collision.gameObject.tag == "Sidedoor"){
			if(collision.gameObject.transform.position.x < transform.position.x){
				wallLeft = false;
			}
		}
		
		if (collision.gameObject.tag == "Sidedoor"){
			if(collision.gameObject.transform.position.x > transform.position.x){
				wallRight = false;
			}
		}
	}
	
	//если попали в trigger
	void OnTriggerEnter2D (Collider2D coll) {

		//подсказки при обучении через триггер
		if(coll.gameObject.name == "gametip0"){
			// Each tip trigger destroys itself so its tip shows only once, then shows the tip and
			// sets currentTipNumber.
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(0);
			currentTipNumber = 1;
		}
		if(coll.gameObject.name == "gametip1"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(1);
			currentTipNumber = 2;
		}
		
		if(coll.gameObject.name == "closetip1"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
		
		if(coll.gameObject.name == "gametip2"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(2);
			currentTipNumber = 3;
		}
		if(coll.gameObject.name == "gametip3"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(3);
			currentTipNumber = 4;
		}
		if(coll.gameObject.name == "gametip4"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(4);
			currentTipNumber = 5;
		}
		if(coll.gameObject.name == "gametip5"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(5);
			currentTipNumber = 6;
		}
		if(coll.gameObject.name == "gametip6"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(6);
			currentTipNumber = 7;
		}
		if(coll.gameObject.name == "gametip7"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(7);
			currentTipNumber = 8;
		}
		if(coll.gameObject.name == "gametip9"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(9);
			currentTipNumber = 9;
		}
		// Tips 10, 12 and 14 show only while the levels entry at index 3, 6 or 10 is below 2.
		if(coll.gameObject.name == "gametip10" && GlobalGameSettings.SharedInstance.levels[3] < 2){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(10);
			currentTipNumber = 10;
		}
		if(coll.gameObject.name == "closetip10"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
		if(coll.gameObject.name == "gametip11"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(11);
			currentTipNumber = 11;
		}
		if(coll.gameObject.name == "closetip11"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
		if(coll.gameObject.name == "gametip12" && GlobalGameSettings.SharedInstance.levels[6] < 2){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(12);
			currentTipNumber = 12;
		}
		if(coll.gameObject.name == "closetip12"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
		if(coll.gameObject.name == "gametip13"){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(13);
			currentTipNumber = 13;
		}
		if(coll.gameObject.name == "closetip13"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
		if(coll.gameObject.name == "gametip14" && GlobalGameSettings.SharedInstance.levels[10] < 2){
			Destroy (coll.gameObject);
			TipsMachine.ShowTip(14);
			currentTipNumber = 14;
		}
		if(coll.gameObject.name == "closetip14"){
			Destroy (coll.gameObject);
			TipsMachine.HideTip();
		}
				
		
		//объект рядом - камера
		if(coll.gameObject.tag == "camera_place"){
			//Bob
			if(Mathf.Abs(transform.position.x - coll.gameObject.transform.position.x) < 0.4f){
				// A camera counts as in range only within 0.4 units horizontally.
				cameraTipShow();
				cameraNearBob = coll.gameObject;
				lastCameraWas = cameraNearBob;
			}
		}
		
		//убийство
        if (coll.gameObject.tag == "Enemies" && !bobInShadow && !GlobalGameSettings.SharedInstance.gameover  && currentAction!="bobLiftIn")
        {
		
			// An enemy touching a visible Bob starts a fight unless he is entering a lift; the
			// Mummy is known by object name, others by EnemyScript.enemyType.
			enemyNearBob = coll.gameObject;
            string enemyType;
            if (coll.gameObject.name == "Mummy")
            {
                enemyType = "Mummy";
            }
            else
            {
                enemyType = enemyNearBob.GetComponent<EnemyScript>().enemyType.ToString();
            }
			
			GetComponent<AudioSource>().Stop();
			isBusy = true;
			if(enemyType == "Guard"){
				// A guard is fought only with a stun gun (code 4), taken from slot 2 first, then
				// 1, then 0; without one Bob is freed again and no attack starts.
				int slotNumber = getShockerSlotNumber();
				if(slotNumber >= 0){
					playerAnim.timeScale = 1f;
					currentAction = "bobShock";
					playerAnim.AnimationName = "anim_attack_shocker";
					animationTimer = 0.3f;
					if(currentTipNumber == 14){
						TipsMachine.HideTip();
					}
					// The slot is emptied and its code kept for restoreUsedGadgets and, after the
					// alert, for a rewind.
					usedGadgetSlot[slotNumber] = 4;
					
					if(recOn){
						usedGadgetSlotRecon[slotNumber] = 4;
					}
					
					GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
					
					GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
					GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(4);
					bobFinish = false;
					
					//Firebase event
					string eventName = "item_used";
					// The same use is logged to Unity Analytics and to Firebase.
					var eventParameters = new Dictionary<string, object>();
					eventParameters.Add("item_name", "Stun gun");
					eventParameters.Add("item_type", "gadget");
					eventParameters.Add("item_level", GlobalGameSettings.SharedInstance.currentLevelNumber);
					UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
					//FIREBASE EVENT
					FirebaseAnalytics.LogEvent(
					"item_used", new Parameter[] {
					new Parameter("item_name", "Stun gun"),
					new Parameter("item_type", "gadget"),
					new Parameter("item_level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber) });
				}else{
					isBusy = false;
				}
			}else{
				// Other enemies are kicked; after 0.3 s SwitchAnim turns the kick into a 0.25 s
				// push.
				playerAnim.timeScale = 1f;
				currentAction = "bobKick";
				playerAnim.AnimationName = "anim_attack_side";
				animationTimer = 0.3f;
				bobFinish = false;
			}
			isAnimation = true;
			
			// Bob is drawn in front while fighting; the end of the push puts him back on the hero
			// layer.
			bobSprite.sortingLayerName = "foreground";
			bobSprite.sortingOrder = 1;
		}
		
		//kill by turret
		if(coll.gameObject.tag == "Turret" || coll.gameObject.tag == "Robot"){
			// Turrets and robots are kicked the same way unless Bob hides in a shadow.
			if(!bobInShadow){
				if(Application.loadedLevelName=="Level0"){
					if(currentTipNumber == 6){
						TipsMachine.HideTip();	
					}
				}
				if(Application.loadedLevelName=="France2"){
					if(currentTipNumber == 9){
						TipsMachine.HideTip();	
					}
				}
				objectNearBob = coll.gameObject;
				GetComponent<AudioSource>().Stop();
				isBusy = true;
				currentAction = "bobKick";
				playerAnim.AnimationName = "anim_attack_side";
				animationTimer = 0.3f;
				isAnimation = true;
				bobSprite.sortingLayerName = "foreground";
				bobSprite.sortingOrder = 1;
			}
		}
		
		//end level
		if(coll.gameObject.tag == "endLevel"){
			// The exit freezes Bob, stops the detective and plays the 2 s happy animation at 0.8
			// speed; SwitchAnim moves bobYes to bobStay2, which after 0.1 s saves results and
			// loads the next scene.
			stopMove();
			endLevel = true;
			GameObject.Find("endDoor").GetComponent <ExitDoorScript>().hideArrows();
			isBusy = true;
			currentAction = "bobYes";
			playerAnim.loop = false;
			playerAnim.AnimationName = "anim_happy";
			playerAnim.timeScale = 0.8f;
			animationTimer = 2f;
			isAnimation = true;
			detective.detectiveStop();
			transform.position = new Vector3(coll.gameObject.transform.position.x,transform.position.y,transform.position.z);
			GetComponent<AudioSource>().Stop();
			GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobYesSound");
			GameObject.Find ("wellDone").GetComponent <WellDoneScript>().startWellDone();
			GetComponent<AudioSource>().PlayOneShot(levelComplete);
		}
	}
	
	//пока объект внутри области
	void OnTriggerStay2D (Collider2D coll) {
			//тело, кто-то умер
        if (coll.gameObject.name == "Body")
        {
			// A body in range lets the box gadget be used on it.
			enemyNearBob = coll.gameObject;
            enemyNearBobName = coll.gameObject.name;
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().showTips(3);
		}
	
        if (coll.gameObject.tag == "Shadows"){
			// Being in a shadow zone lets FixedUpdate hide Bob when he stops.
			shadowNearBob = coll.gameObject;
			shadowNearBobName = coll.gameObject.tag;
			// With skin17, walking in a shadow sets bobFinish.
			if(GlobalGameSettings.SharedInstance.skin17Splinter){
				if(!bobFinish && currentAction == "bobWalk"){
					bobFinish = true;	
				}
			}
		}
		//если область лифтов
        if (coll.gameObject.tag == "Elevators"){
			
			// Elevators come first and the rest is an else-if chain, so one collider is handled by
			// at most one branch per call; shadows and bodies are checked separately above.
			objectNearBob = coll.gameObject;
			// While the lift is free its doors stay open and the exit point and icon are refreshed
			// each call; an occupied lift clears the object in range.
			if(objectNearBob.GetComponent <ElevatorScript>().someOneInLift == "none"){
			//получаем скрипт лифта
				liftGoIn = objectNearBob.GetComponent <ElevatorScript>();
			
			//открываем дверь лифта
				stairExitCoor = liftGoIn.exitLift.position;
			
				liftGoIn.OpenDoors();
			
			//получаем имя лифта
				objectNearBobName = coll.gameObject.tag;
				bobIcons.showIcon(5);
			}else{
				removeObjectNearBob();
			}
		}else
		
		//если область лестниц
        if (coll.gameObject.tag == "Stairs" && objectNearBob == null){
			
			
			//используем только первую лестницу в трогере
			if(objectNearBob == null){
				// A stair is taken only while nothing else is in range, so the first stair
				// reported keeps the slot until it is cleared.
				objectNearBob = coll.gameObject;
				if(!objectNearBob.GetComponent <StairsScript>().isBusy){
					//создаем поинт выхода
					stairGoIn = objectNearBob.GetComponent <StairsScript>();
					bobIcons.showIcon(5);
					
					//получение цели выхода лестницы
					stairExitCoor = objectNearBob.GetComponent <StairsScript>().exitStair.position;
			
					//получаем имя лестницы
					objectNearBobName = coll.gameObject.tag;
				}else{
					removeObjectNearBob();
				}
			}
			
			
		//область таргетов
		}else if(coll.gameObject.tag == "Targets" || coll.gameObject.tag == "Alerts"){
			// While up is held the icons are left hidden.
			if(!upKey){
				if(coll.gameObject.tag == "Alerts"){
					bobIcons.showIcon(12);
				}
				if(coll.gameObject.tag == "Targets"){
					bobIcons.showIcon(13);
				}
			}
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;
		}else
		//зона для кода замка
        if (coll.gameObject.tag == "Doors"){
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;	
		}else
		
		//зона для кода замка
        if (coll.gameObject.tag == "HackerDoors"){
			bobIcons.showIcon(9);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;	
		}else
		//зона выхода
        if (coll.gameObject.tag == "endLevel"){
			objectNearBob = coll.gameObject;
			// The name is stored here rather than the tag, which goUp's endDoor_remove check
			// reads.
			objectNearBobName = coll.gameObject.name;
			exitDoor = objectNearBob;
		}else
		//распыление детектором движения
        if (coll.gameObject.tag == "Lasers"){
		// Touching a laser ends the game.
		GlobalGameSettings.SharedInstance.gameover = true;
		}else
		//область компьютера
        if (coll.gameObject.tag == "Computers"){
			bobIcons.showIcon(8);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;
		}else
		//область денег
        if (coll.gameObject.tag == "Money"){
			// With skin11 a stash is collected on contact. Destroy takes effect at the end of the
			// frame, so its amount can still be read afterwards; empty stashes count here too.
			if(GlobalGameSettings.SharedInstance.skin11PirateAutopick){
				Destroy(coll.gameObject);
				moneyNear = coll.gameObject.GetComponent <HiddenMoneyScript>().moneyAmount;
				if(moneyNear > 0){
				padlock = (GameObject)Instantiate (Resources.Load ("FlyMoney"), new Vector3 (transform.position.x, transform.position.y + 0.7f, 0f), transform.rotation);
				padlock.GetComponent <FlyMoneyScript>().setMoney(moneyNear);
				GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobMoney1Sound");
				}
				moneyNear = -1;
				collected_stash++;
			}else{
				// Otherwise the stash waits for the up key, and its amount is kept in moneyNear
				// and lastMoneyNear.
				bobIcons.showIcon(1);
				objectNearBob = coll.gameObject;
				objectNearBobName = coll.gameObject.tag;
				moneyNear = objectNearBob.GetComponent <HiddenMoneyScript>().moneyAmount;
				lastMoneyNear = moneyNear;
			}
		}else
		//область записки
        if (coll.gameObject.tag == "Messages"){
			bobIcons.showIcon(2);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;	
		}else
		//область проводов для ловушки
        if (coll.gameObject.tag == "Electrics"){
			bobIcons.showIcon(3);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;
			
		}else if (coll.gameObject.tag == "CodePanels" && !isBusy)
		{
			// Code panels are taken only while Bob is free.
			bobIcons.showIcon(7);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;
		}else
		//замок чего-либо
        if (coll.gameObject.tag == "Padlocks" && !rewind)
        {
			// Padlocks are ignored during a rewind. If the elevator is still the object in range,
			// its doors are closed first.
			if(objectNearBobName == "Elevators"){
				objectNearBob.GetComponent<ElevatorScript>().whereBobToGo = lastDirection;
				objectNearBob.GetComponent <ElevatorScript>().CloseDoors("none");	
			}
			bobIcons.hideIcon();

			// Icon 11 when any slot holds a master key (code 1), icon 4 otherwise.
			if(GlobalGameSettings.SharedInstance.gadgetSlots[0]==1 || 
			   GlobalGameSettings.SharedInstance.gadgetSlots[1]==1 || 
			   GlobalGameSettings.SharedInstance.gadgetSlots[2]==1){
				
				bobIcons.showIcon(11);
			}else{
				bobIcons.showIcon(4);
			}
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().showTips(1);
			objectNearBob = coll.gameObject;
			objectNearBobName = coll.gameObject.tag;
		}
	}
	
	//object went away
	void OnTriggerExit2D (Collider2D coll) {
		
		// The camera is dropped only when Bob walks away; lastCameraWas still remembers it.
		if(coll.gameObject.tag == "camera_place" && currentAction == "bobWalk"){
				cameraNearBob = null;
				cameraTipHide();
		}
		
		
		if(coll.gameObject.tag == "Shadows"){
			shadowNearBob = null;
			shadowNearBobName = "none";
			if(currentAction == "bobWalk"){
				bobFinish = false;
			}
		}else
		
		//объект ушел из облоти
        if (coll.gameObject.tag == "Money" || 
			coll.gameObject.tag == "Stairs" || 
			coll.gameObject.tag == "Messages" || 
			coll.gameObject.tag == "Computers" || 
			coll.gameObject.tag == "Doors" || 				
			coll.gameObject.tag == "CodePanels" || 
			coll.gameObject.tag == "Padlocks" || 
			coll.gameObject.tag == "Electrics" || 
			coll.gameObject.tag == "HackerDoors"){
			
			// Leaving these zones clears the object in range only while walking; in any other
			// state the reference stays.
			if(currentAction == "bobWalk"){
				removeObjectNearBob();
				moneyNear = -1;
			
			if(coll.gameObject.tag == "Stairs" && currentAction != "bobStairIn"){
				// The stair is told which way Bob walked out.
				coll.gameObject.GetComponent <StairsScript>().whereBobToGo = lastDirection;
			}
			
			
			if(coll.gameObject.tag == "Padlocks"){
					GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(1);
				}
			}
		}else if (coll.gameObject.tag == "Targets" || coll.gameObject.tag == "Alerts"){
			// Targets and the alert door are dropped however Bob leaves them.
			removeObjectNearBob();
		}else if(coll.gameObject.tag == "Elevators" && body.simulated && currentAction == "bobWalk"){
				// A lift is closed and dropped only when Bob walks out with physics on.
				coll.gameObject.GetComponent<ElevatorScript>().whereBobToGo = lastDirection;
				coll.gameObject.GetComponent <ElevatorScript>().CloseDoors("none");
				removeObjectNearBob();
		}else if(coll.gameObject.tag == "endLevel"){
			removeObjectNearBob();	
		}
		
		if(coll.gameObject.name == "Body" || coll.gameObject.name == "Shadowed"){
			// Leaving a body or shadowed enemy clears it and hides the box tip.
			enemyNearBob = null;
			enemyNearBobName = "none";
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(3);
		}
	}
	
	
	//перекрестие
	public void newCross(){
		// The tap marker's x decides the direction; if a wall is on that side the marker is
		// cleared and Bob stays.
		gameObject.GetComponent<AudioSource>().clip = stepsSound;
		
		//если ушли в лево
		if(cross.position.x < transform.position.x){
				lastDirection = "left";
				leftKey = true;
				rightKey = false;
				if(wallLeft){
					cross.GetComponent<CrossScript>().hideCross();
					currentAction = "bobStay";
					leftKey = false;
					rightKey = false;
				}
			
		//если ушли в право
		}else{
			lastDirection = "right";
			rightKey = true;
			leftKey = false;
			if(wallRight){
				cross.GetComponent<CrossScript>().hideCross();
				currentAction = "bobStay";
				leftKey = false;
				rightKey = false;
			}
		}
	}
	
	
	public void hideBobIcons(){
		bobIcons.hideIcon();
	}
	
	//сброс анимации на idle1
	public void resetAction(){
		// Puts Bob back on the plain idle animation.
		playerAnim.AnimationName = "anim_idle1";
	}
	
	
	//показ анимации боба
	public void startDoorOut(){
		// Plays the 0.5 s door-out in the bobLiftOut state, so SwitchAnim's bobLiftOut branch then
		// frees Bob, turns physics on and resets his scale.
		bobInElev.position = new Vector2(0f,10f);
		currentAction = "bobLiftOut";
		playerAnim.AnimationName = "anim_door_out";
		animationTimer = 0.5f;
		isAnimation = true;
		bobSprite.sortingLayerName = "hero";
		bobSprite.sortingOrder = 0;
	}
		
	//уход боба к выходу
	public void goToExit(){
		// Shrinks Bob into the exit through FixedUpdate's bobGoToExit branch; after 0.5 s
		// SwitchAnim sets "exited" and closes exitDoor, which OnTriggerStay2D stored.
		body.simulated = false;
		currentAction = "bobGoToExit";
		playerAnim.AnimationName = "anim_lift_in";
		animationTimer = 0.5f;
		isAnimation = true;
		bobSprite.sortingLayerName = "background";
		playerAnim.skeleton.FlipX = false;
	}

	public void UnFreezeBob(bool clearNear = true)
	{
		// Undoes the padlock freeze (kinematic body, busy) and sets Bob standing; pass false to
		// keep the object in range.
		body.isKinematic = false;
		if (objectNearBobName == "Padlocks") {
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(1);
		}
		isBusy = false;
		currentAction = "bobStay";
		if (clearNear) {
			removeObjectNearBob ();
		}
		resetAction ();
	}
	
	
	//чистка памяти от ненужных скриптов
	private void removeObjectNearBob(){
		// Does nothing while Bob hides, so hiding never loses the object in range; callers that
		// need it cleared set bobInShadow to false first.
		if(!bobInShadow){
			
		objectNearBob = null;
		objectNearBobName = "none";
		bobIcons.hideIcon();
		}
	}
	
	//Подобрал таргет
	public void gotTarget(){
		// Rewards the target: when this level's entry in levels is 2 Bob gets 30% of its loot as
		// money (250 → 75), otherwise a FlyTrophy. The training level pays 30% of
		// trainingLevelLoot when levels[0] is 1, else 100.
		GetComponent<AudioSource>().Stop();
		if(Application.loadedLevelName == "Level0"){
			TipsMachine.ShowTip(8);
		}
		// objectNearBob has to still be the target here; it is cleared right after.
		writeEventForRewind(objectNearBob.name,objectNearBob.tag);
		GameObject.Find("endDoor").GetComponent <ExitDoorScript>().showArrows();
		GameObject.Find("levelTarget").GetComponent <LevelTargetScript>().hideArrows();
		removeObjectNearBob();
		upKey = false;
		currentAction = "bobStay";
		playerAnim.AnimationName = "anim_idle1";
		GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("great");
                //----trophy-money---------
        if(GlobalGameSettings.SharedInstance.currentLevelNumber > 0){
			if(GlobalGameSettings.SharedInstance.levels[GlobalGameSettings.SharedInstance.currentLevelNumber - 1]==2){
				padlock = (GameObject)Instantiate (Resources.Load ("FlyMoney"), new Vector3 (transform.position.x, transform.position.y + 0.7f, 0f), transform.rotation);
				int moneyAmount = Mathf.RoundToInt(GlobalGameSettings.SharedInstance.levelsLoot[GlobalGameSettings.SharedInstance.currentLevelNumber - 1]*0.3f);
				padlock.GetComponent <FlyMoneyScript>().setMoney(moneyAmount);
				Debug.Log("% с лута за трофей " + moneyAmount);
			}else{
				padlock = (GameObject)Instantiate (Resources.Load ("FlyTrophy"), new Vector3 (transform.position.x, transform.position.y + 0.5f, 0f), transform.rotation);
				padlock.name = "FlyTrophy";
			}
		}else{
			padlock = (GameObject)Instantiate (Resources.Load ("FlyMoney"), new Vector3 (transform.position.x, transform.position.y + 0.7f, 0f), transform.rotation);
			int moneyAmount = Mathf.RoundToInt(GlobalGameSettings.SharedInstance.trainingLevelLoot*0.3f);
			if(GlobalGameSettings.SharedInstance.levels[0]==1){
			padlock.GetComponent <FlyMoneyScript>().setMoney(moneyAmount);
			}else{
			padlock.GetComponent <FlyMoneyScript>().setMoney(100);
			}
			Debug.Log("% с лута за трофей " + moneyAmount);
		}
	}
	
	//alert
	public void gotAlert(string stairName){
		// Opening the alert door starts recording. The stair the door names becomes the object in
		// range, and entry 0 of the rewind lists is written.
		if(Application.loadedLevelName == "Level0"){
			TipsMachine.HideTip();
		}
		GetComponent<AudioSource>().Stop();
		removeObjectNearBob();
		if(Application.loadedLevelName != "Level0"){
			
		detective.GetReady();
		GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("startWarningTimer");
			
		}
		targetReach = true;
		
		littleMove();
		upKey = false;
		//получаем информацию о стейрсе из двери
		objectNearBob = GameObject.Find(stairName);
			bobIcons.showIcon(5);
			// A busy stair is not taken, and the object in range is cleared instead.
			if(!objectNearBob.GetComponent <StairsScript>().isBusy){
				//создаем поинт выхода
				stairGoIn = objectNearBob.GetComponent <StairsScript>();
				bobIcons.showIcon(5);
				stairExitCoor = objectNearBob.GetComponent <StairsScript>().exitStair.position;
				objectNearBobName = "Stairs";
			}else{
				removeObjectNearBob();
			}
		
		GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("gratesSound");

		//останавливаем бобо
		currentAction = "bobStay";
		playerAnim.AnimationName = "anim_idle1";
		GlobalGameSettings.SharedInstance.levelAlertDoorIsOpen = true;
		
		recOn = true;
		// Entry 0 is Bob's position shifted 0.15 left, a null object and the "stop" tag, which
		// moves checkpointPos from -1 to 0. Money, time and stash count are saved for
		// restoreBobStateBeforeAlert.
		checkPointsVec.Add(new Vector2(transform.position.x-0.15f,transform.position.y));
		thisEvent.Add(null);
		thisEventTags.Add("stop");
		checkpointPos++;
		moneyBeforeRecon = GlobalGameSettings.SharedInstance.levelMoney;
		timeBeforeRecon = GameObject.Find("TimeCounter").GetComponent <TimeCounterScript>().getSeconds();
		collected_stash_beforeAlert = collected_stash;
	}
	
	private void setTrophyEffect(){
		// Trophy 1: bobSpeed +5% (1.6 → 1.68); trophy 3: elevatorSpeed +20% (1.2 → 1.44).
		if(GlobalGameSettings.SharedInstance.checkTrophyInSlots(1)){
			bobSpeed = bobSpeed + bobSpeed*0.05f;
		}
		if(GlobalGameSettings.SharedInstance.checkTrophyInSlots(3)){
			elevatorSpeed = elevatorSpeed + elevatorSpeed*0.20f;
		}
	}
	
	/// <summary>
	/// Logs the costume as used, sets skin "skin"+number, clears every suit effect and then sets
	/// only the flag for the skin the skeleton reports. Example: costume 11 gives skin11, which
	/// sets skin11PirateAutopick so stashes are taken on contact.
	/// </summary>
	public void changeSkin(int costumeNumber)
	{		
		
		//Firebase event
		string eventName = "item_used";
		var eventParameters = new Dictionary<string, object>();
		string costume_name = "costume"+costumeNumber;
		eventParameters.Add("item_name", costume_name);
		eventParameters.Add("item_type", "costume");
		eventParameters.Add("item_level", GlobalGameSettings.SharedInstance.currentLevelNumber);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
		//FIREBASE EVENT
		Firebase.Analytics.FirebaseAnalytics.LogEvent(
		"item_used", new Parameter[] {
		new Parameter("item_name", costume_name),
		new Parameter("item_type", "costume"),
		new Parameter("item_level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber) });
		
		
		// A skin is chosen by the name "skin" + costumeNumber. The checks below go by the skin name
		// the skeleton reports after SetSkin.
		playerAnim.skeleton.SetSkin("skin"+costumeNumber);
		
		//обнуление всех эффектов суитов
		clearAllEffects();
		
		Debug.Log(playerAnim.skeleton.skin.name);
		
		//скелет бомж +5% к скорости
		if(playerAnim.skeleton.skin.name == "skin2"){
			// skin2 adds 5% walking speed on top of the 1.6 base.
			bobSpeed = bobSpeed + bobSpeed*0.05f;
		}
		
		if(playerAnim.skeleton.skin.name == "skin4"){
			GlobalGameSettings.SharedInstance.skin4SpyTimeReaction = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin5"){
			GlobalGameSettings.SharedInstance.skin5PadlocksEasy = true;
		}
		
		
		if(playerAnim.skeleton.skin.name == "skin6"){
			GlobalGameSettings.SharedInstance.skin6GavsCodeEasy = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin8"){
			GlobalGameSettings.SharedInstance.skin8LoganAlertDoorSpeed = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin9"){
			GlobalGameSettings.SharedInstance.skin9LupenMoreMoney = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin10"){
			GlobalGameSettings.SharedInstance.skin10CowboyScientistSpeed = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin11"){
			GlobalGameSettings.SharedInstance.skin11PirateAutopick = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin12"){
			GlobalGameSettings.SharedInstance.skin12IndianDetectiveSpeed = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin13"){
			GlobalGameSettings.SharedInstance.skin13BuilderElectricEasy = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin14"){
			GlobalGameSettings.SharedInstance.skin14DragonMummyOut = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin17"){
			GlobalGameSettings.SharedInstance.skin17Splinter = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin19"){
			GlobalGameSettings.SharedInstance.skin19DishonoredCameraReaction = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin22"){
			GlobalGameSettings.SharedInstance.skin3ArmyKickOff = true;
		}
		
		if(playerAnim.skeleton.skin.name == "skin23"){
			GlobalGameSettings.SharedInstance.skin23FreemanLaserActivation = true;
		}

	}
	
	
	private void clearAllEffects(){
		// Any speed bonus from an earlier skin or trophy is dropped here, along with the suit
		// flags.
		bobSpeed = 1.6f;
		GlobalGameSettings.SharedInstance.clearSuitsEffects();
	}
	
	public void changeHat(int hatNumber)
	{
		GetComponent <ChangeSkeletonElements>().changeHat(hatNumber);	

	}
	
	//скелет поворачивает в сторону, если охранник с этой стороны
	public bool checkGuardPosition(Vector3 guardPos){
		// True when the guard is on the side Bob faces. Example: guard x 3, Bob x 5, facing left →
		// true; facing right → false.
		if(((guardPos.x < transform.position.x) && lastDirection == "left") || 
			((guardPos.x > transform.position.x) && lastDirection == "right")){
			return true;
		}
		return false;
	}
	
	
	private void cameraOff(){
		// Ends a photo: the camera belonging to cameraNearBob's place is switched off, and a 0.2 s
		// back action runs as bobGetMoney before SwitchAnim frees Bob.
		bobPhoto = false;
		currentAction = "bobGetMoney";
		playerAnim.AnimationName = "anim_action_back";
		animationTimer = 0.2f;
		isAnimation = true;
		
		//выключаем камеру
		GameObject cam = cameraNearBob.GetComponent<CameraPlaceScript>().camera;
		cam.GetComponent<CameraScript>().cameraOffline();
	}
	
	//назначение дистанции для шокера
	public void setEnemyDistance(float dist){
		// Puts the wire enemyDistance units to the facing side and mirrors its mask (x ±0.75,
		// scale ±40). The hero layer makes it visible until Update moves it back late in shocker2.
		enemyDistance = dist;
		if(lastDirection == "left"){
			shockerAnim.skeleton.FlipX = false;
			shockerLine.transform.localPosition = new Vector3(-enemyDistance,shockerLine.transform.localPosition.y,shockerLine.transform.localPosition.z);
			shockerMask.localPosition = new Vector3(-0.75f,shockerMask.localPosition.y,shockerMask.localPosition.z);
			shockerMask.localScale = new Vector3(-40f,shockerMask.localScale.y,shockerMask.localScale.z);
		}else{
			shockerAnim.skeleton.FlipX = true;
			shockerLine.transform.localPosition = new Vector3(enemyDistance,shockerLine.transform.localPosition.y,shockerLine.transform.localPosition.z);
			shockerMask.localPosition = new Vector3(0.75f,shockerMask.localPosition.y,shockerMask.localPosition.z);
			shockerMask.localScale = new Vector3(40f,shockerMask.localScale.y,shockerMask.localScale.z);
		}

		shockerLine.sortingLayerName = "hero";
		shockerLine.sortingOrder = -1;
	}
	
	/// <summary>
	/// Called by Update when animationTimer runs out, and picks the next state from currentAction.
	/// Branches that set isAnimation again chain another timed step: stair in → out, kick → push,
	/// bobYes → bobStay2.
	/// </summary>
	private void SwitchAnim(){
		//выход босса из лифта до открытия дверей
		if(currentAction == "bobLiftOut"){
			upKey = false;
			isBusy = false;
			currentAction = "bobStay";
			bobSprite.sortingLayerName = "hero";
			bobSprite.sortingOrder = 0;
			playerAnim.AnimationName = "anim_idle1";
			body.simulated = true;
			// Scale is forced back to exactly 1 after the shrink and grow steps.
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			littleMove();
			
			
		//вход боба в лестницу до начала перемещения
		}else if(currentAction == "bobStairIn"){
			// At the end of door-in Bob jumps to 0.5 below the exit point and grows back over 0.3
			// s.
			transform.position = new Vector3(stairExitCoor.x,stairExitCoor.y-0.5f,1f);
			currentAction = "bobStairOut";
			playerAnim.AnimationName = "anim_door_out";
			animationTimer = 0.3f;
			isAnimation = true;
		}else if(currentAction == "bobStairOut"){
			
			upKey = false;
			if(GlobalGameSettings.SharedInstance.skin17Splinter){
				bobFinish = false;
			}
			// Last step of a stair trip: Bob drops 0.2, physics comes back on and the stair is
			// freed.
			transform.position = new Vector3(stairExitCoor.x,transform.localPosition.y-0.2f,1f);
			currentAction = "bobStay";
			playerAnim.AnimationName = "anim_idle1";
			isBusy = false;
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			bobSprite.sortingLayerName = "hero";
			body.simulated = true;
			
			stairGoIn.setBusy(false);
			
		//если кик - переключить на пуш 
		}else if(currentAction == "bobKick" && !GlobalGameSettings.SharedInstance.gameover){
			currentAction = "bobPush";
			// A landed kick; interactWithEnemy clears bobKick again.
			bobKick = true;
			GetComponent<AudioSource>().PlayOneShot(bobPunch);
			animationTimer = 0.25f;
			isAnimation = true;
			removeObjectNearBob();
		}else if(currentAction == "bobShock" && !GlobalGameSettings.SharedInstance.gameover){
			currentAction = "bobPush";
			bobKick = true;
			GetComponent<AudioSource>().PlayOneShot(bobShock);
			animationTimer = 0.75f;
			isAnimation = true;
		}else if(currentAction == "bobPush"){
			currentAction = "bobStay";
			playerAnim.AnimationName = "anim_idle1";
			isBusy = false;
			bobSprite.sortingLayerName = "hero";
			bobSprite.sortingOrder = 0;
		//after exit
		}else if(currentAction == "bobGoToExit"){
			currentAction = "exited";
			playerAnim.AnimationName = "anim_idle1";
			// exitDoor was stored by OnTriggerStay2D in the exit zone.
			exitDoor.GetComponent <ExitDoorScript>().fCloseDoor();
		}else if(currentAction == "bobYes"){
			playerAnim.timeScale = 1f;
			animationTimer = 0.1f;
			isAnimation = true;
			// A 0.1 s step so bobStay2 runs the level end on its next expiry.
			currentAction = "bobStay2";
			playerAnim.AnimationName = "anim_idle1";
		}else if(currentAction == "bobIdle"){
			currentAction = "bobStay";
			playerAnim.AnimationName = "anim_idle1";
			isBusy = false;
		}else if(currentAction == "umbrella_in"){
			currentAction = "umbrella";
			playerAnim.AnimationName = "anim_umbrella_idle";
		}else if(currentAction == "bobGetMoney" || currentAction == "photo" || currentAction == "shocker2" || currentAction == "box" || currentAction == "umbrella_out"){
			
			if(currentAction == "photo"){
				bobPhoto = true;
				// фотографии убегающего Боба
				if(lastCameraWas!=null){
					
				// The photo targets the last camera place Bob passed, even after he left it.
				cameraNearBob = lastCameraWas;
				
				}
				//выключить камеру и сделать задержку
				if(cameraNearBob != null){
					cameraOff();
				}else{
					currentAction = "bobStay";
					playerAnim.AnimationName = "anim_idle1";
				}
					
			}else{ 
				if(currentAction == "shocker2"){
					bobShocker = false;
				}
				
				if(currentAction == "box"){
					// The covered body is renamed BoxCover.
					enemyNearBob.name = "BoxCover";
				}
				
				currentAction = "bobStay";
				playerAnim.AnimationName = "anim_idle1";
			}
			
			isBusy = false;
		//конец уровня
		}else if(currentAction == "bobStay2"){
			
			// Adds level money to the total. Numbered levels store the stash count and call the
			// completion and score code; the training level sets levels[0] to 1 and keeps the
			// larger time in levelTime0.
			int seconds = GameObject.Find("TimeCounter").GetComponent <TimeCounterScript>().getSeconds();

			GlobalGameSettings.SharedInstance.totalMoney += GlobalGameSettings.SharedInstance.levelMoney;
			if(GlobalGameSettings.SharedInstance.currentLevelNumber > 0){
				
				//Выделение количества собраных денег
				Debug.Log("collected_stash " + collected_stash);
				Debug.Log("hidden_stash " + GlobalGameSettings.SharedInstance.hidden_stash);
				GlobalGameSettings.SharedInstance.current_hidden_stash = collected_stash;

				GlobalGameSettings.SharedInstance.pickUpTrophyAndLevelComplete();
				GlobalGameSettings.SharedInstance.setScore(seconds);
			}else{
			
				GlobalGameSettings.SharedInstance.levels[0] = 1;
				GlobalGameSettings.SharedInstance.saveLevelsProgress();
				
				if(seconds > GlobalGameSettings.SharedInstance.levelTime0){
					GlobalGameSettings.SharedInstance.levelTime0 = seconds;
				}
			}
			
			// Lifetime wins are counted and saved each time a level ends.
			GlobalGameSettings.SharedInstance.lifetime_wins += 1;	//invisible lifetime stats
			GlobalGameSettings.SharedInstance.saveParam("bob4_lifetime_wins",GlobalGameSettings.SharedInstance.lifetime_wins);
			
			
            // Level number 1 for Level0 here makes the levelsStars lookup below use index 0.
            if (Application.loadedLevelName == "Level0")
            {
                //если с уроком завершились
                GlobalGameSettings.SharedInstance.currentLevelNumber = 1;
            }
				
			//Firebase event
			string eventName = "level_end";
			var eventParameters = new Dictionary<string, object>();
			eventParameters.Add("level", GlobalGameSettings.SharedInstance.currentLevelNumber);
			eventParameters.Add("time", seconds);
			eventParameters.Add("money", GlobalGameSettings.SharedInstance.levelMoney);
			eventParameters.Add("stars", GlobalGameSettings.SharedInstance.levelsStars[GlobalGameSettings.SharedInstance.currentLevelNumber -1]);			
			eventParameters.Add("won", true);
			eventParameters.Add("lifetime_wins", GlobalGameSettings.SharedInstance.lifetime_wins);			
			eventParameters.Add("progress", 1);
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
                
			//FIREBASE EVENT
			FirebaseAnalytics.LogEvent(
				"level_end", new Parameter[] {
				new Parameter("level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber),
				new Parameter("time", (long)seconds),
				new Parameter("money", (long)GlobalGameSettings.SharedInstance.levelMoney),
				new Parameter("stars", (long)GlobalGameSettings.SharedInstance.levelsStars[GlobalGameSettings.SharedInstance.currentLevelNumber -1]),
				new Parameter("won", 1L),
				new Parameter("lifetime_wins", (long)GlobalGameSettings.SharedInstance.lifetime_wins),
				new Parameter("progress", 1L)
			});
			
            if (Application.loadedLevelName == "Level0")
            {
				// Level0 goes to BobsRoom; every other level goes to LevelComplete.
				Application.LoadLevel("BobsRoom");
            }
			else
			{
				Application.LoadLevel("LevelComplete");
			}
		//переключаем режим тени
		}else if(currentAction == "bobShadowIn"){
			// End of shadow-in: Bob hides on the enemies layer and is free to act again.
			bobSprite.sortingLayerName = "enemies";
			currentAction = "bobInShadow";
			playerAnim.AnimationName = "anim_shadow";
			playerAnim.timeScale = 1f;
			isBusy = false;
		}else if(currentAction == "bobShadowOut"){
			playerAnim.timeScale = 1f;
			currentAction = "bobStay";
			playerAnim.AnimationName = "anim_idle1";
			isBusy = false;
		}else if(currentAction == "bobLiftIn"){
			objectNearBob.gameObject.GetComponent <ElevatorScript>().CloseDoors("bob");
			
			removeObjectNearBob();
			bobSprite.sortingLayerName = "background";
			bobSprite.sortingOrder = -1;
			currentAction = "readyToElevate";
			playerAnim.AnimationName = "anim_idle1";
			bobInElev.position = transform.position;
			timerWaitForLiftDoors = 0.6f;
		}else if(currentAction == "actionSide"){
			playerAnim.AnimationName = "anim_action_side2";
		}
	}
	
	//слегка покачать, чтобы задеть колижеы
	private void littleMove(){
		// Net position is unchanged, e.g. x 5.0 → 4.9 → 5.0 within one call.
		transform.position = new Vector3(transform.position.x-0.1f,
			transform.position.y,
			transform.position.z);
		transform.position = new Vector3(transform.position.x+0.1f,
			transform.position.y,
			transform.position.z);
	}
	
	
	//получение напрвления боба
	public string getDirection(){
		return lastDirection;
	}
	
	//показать кнопку для камеры
	public void cameraTipShow(){
		// Tip 2 is the camera tip, hidden again by cameraTipHide.
		GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().showTips(2);
	}
	//спрятать кнопку для камеры
	public void cameraTipHide(){
		GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(2);
	}
	
	//слоты для шокера
	private int getShockerSlotNumber(){
		// Looks for a stun gun (code 4) from slot 2 down to slot 0; -1 if none.
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == 4){
			return 2;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == 4){
			return 1;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == 4){
			return 0;
		}else{
			return -1;
		}
	}
	
	//слоты для чего-либо
	public void useGadgetInSlot(int slotNumber)
	{
		// Slot codes: 1 master key, 2 photo, 3 box, 5 shocker, 6 umbrella; 4, the stun gun, is
		// used against guards on contact. The checks are separate ifs, but a used slot is set to 0
		// first, so later checks on it fail.
		Dictionary<string,object> eventParameters;
		//отмычка
		if(GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] == 1 && objectNearBobName == "Padlocks" && !isBusy)
		{
			// The master key needs a padlock in range and a free Bob; the door opens at once and
			// is recorded as "Padlocks" for a rewind.
			usedGadgetSlot[slotNumber] = 1;
			if(recOn){
				usedGadgetSlotRecon[slotNumber] = 1;
			}
			Debug.Log(objectNearBob.name);
			writeEventForRewind(objectNearBob.name,"Padlocks");
			GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("doorOpenSound");
			objectNearBob.GetComponent <PadScript>().openSidedoor();
			GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(1);
			removeObjectNearBob();
			isBusy = true;
			currentAction = "bobGetMoney";
			playerAnim.AnimationName = "anim_action_side";
			animationTimer = 0.3f;
			isAnimation = true;
			
			//Firebase event
			string eventName = "item_used";
			eventParameters = new Dictionary<string, object>();
			eventParameters.Add("item_name", "Master key");
			eventParameters.Add("item_type", "gadget");
			eventParameters.Add("item_level", GlobalGameSettings.SharedInstance.currentLevelNumber);
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
			//FIREBASE EVENT
			Firebase.Analytics.FirebaseAnalytics.LogEvent(
			"item_used", new Parameter[] {
			new Parameter("item_name", "Master key"),
			new Parameter("item_type", "gadget"),
			new Parameter("item_level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber) });
		}	
		//камера
		if(GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] == 2 && cameraNearBob != null){
			
			// The photo needs a camera place in range and works even from a shadow, pulling Bob
			// out of it.
			if (currentTipNumber == 10)
			{	
				TipsMachine.HideTip();
			}
			
			usedGadgetSlot[slotNumber] = 2;
			if(recOn){
				usedGadgetSlotRecon[slotNumber] = 2;
			}
			// Recorded under "Cameras" with the camera place's name, so a rewind can turn its
			// camera back on through CameraPlaceScript.
			writeEventForRewind(cameraNearBob.name,"Cameras");
			currentAction = "photo";
			playerAnim.AnimationName = "anim_photo_side";
			animationTimer = 1.5f;
			isAnimation = true;
			isBusy = true;
			GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobPhoto");
			GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(2);
			bobInShadow = false;
			body.simulated = true;
			
			
			//Firebase event
			string eventName = "item_used";
			eventParameters = new Dictionary<string, object>();
			eventParameters.Add("item_name", "Instant photo");
			eventParameters.Add("item_type", "gadget");
			eventParameters.Add("item_level", GlobalGameSettings.SharedInstance.currentLevelNumber);
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
			//FIREBASE EVENT
			Firebase.Analytics.FirebaseAnalytics.LogEvent(
			"item_used", new Parameter[] {
			new Parameter("item_name", "Instant photo"),
			new Parameter("item_type", "gadget"),
			new Parameter("item_level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber) });
		}
		//коробка
		if(GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] == 3 && enemyNearBobName == "Body"){
			
			// The box needs a body in range; SwitchAnim renames it once the 0.6 s action ends.
			if (currentTipNumber == 12)
			{	
				TipsMachine.HideTip();
			}
			
			usedGadgetSlot[slotNumber] = 3;
			if(recOn){
				usedGadgetSlotRecon[slotNumber] = 3;
			}
			upKey = false;
			isBusy = true;
			currentAction = "box";
			playerAnim.AnimationName = "anim_action_box";
			animationTimer = 0.6f;
			isAnimation = true;
			GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(3);
			
			
			//Firebase event
			string eventName = "item_used";
			eventParameters = new Dictionary<string, object>();
			eventParameters.Add("item_name", "Box");
			eventParameters.Add("item_type", "gadget");
			eventParameters.Add("item_level", GlobalGameSettings.SharedInstance.currentLevelNumber);
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
			//FIREBASE EVENT
			Firebase.Analytics.FirebaseAnalytics.LogEvent(
			"item_used", new Parameter[] {
			new Parameter("item_name", "Box"),
			new Parameter("item_type", "gadget"),
			new Parameter("item_level", (long)GlobalGameSettings.SharedInstance.currentLevelNumber) });
		}
		//шокер
		if(GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] == 5){
			// Shocker fires without a target check; Update times the wire inside the 1.3 s action.
			playerAnim.timeScale = 1f;
			currentAction = "shocker2";
			playerAnim.AnimationName = "anim_attack_shocker2";
			animationTimer = 1.3f;
			isAnimation = true;
			isBusy = true;
			GetComponent<AudioSource>().PlayOneShot(shockerShot);
			GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
			GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(5);
		}
		//зонтик
		if(GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] == 6){
			// First use opens the umbrella and hides Bob (bobInShadow, physics off) without
			// emptying the slot; the second use, in the umbrella state, closes it and empties the
			// slot. The first branch changes currentAction, so both cannot run in one call.
			if(currentAction == "bobStay"){
				isBusy = true;
				currentAction = "umbrella_in";
				playerAnim.AnimationName = "anim_umbrella_in";
				animationTimer = 1.3f;
				isAnimation = true;
				bobInShadow = true;
				body.simulated = false;
			}
			if(currentAction == "umbrella"){
				isBusy = true;
				currentAction = "umbrella_out";
				playerAnim.AnimationName = "anim_umbrella_out";
				animationTimer = 0.3f;
				isAnimation = true;
				bobInShadow = false;
				body.simulated = true;
				GlobalGameSettings.SharedInstance.gadgetSlots[slotNumber] = 0;
				GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
				GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(6);
			}
		}
	}
	
	//запись событий для перемещения назад
	public void writeEventForRewind(string objectName,string objectTag){
			// Appends only while recording. GameObject.Find runs now, so the object must be active
			// and its name unique at this moment.
			if(recOn){
				checkPointsVec.Add(new Vector2(transform.position.x,transform.position.y));
				thisEvent.Add(GameObject.Find(objectName));
				thisEventTags.Add(objectTag);
				checkpointPos++;
			}
	}
	
	/// <summary>
	/// Returns false and drops the last recorded entry when it is a stair whose name ends in the
	/// same character as str2, e.g. "stairs3" and "exit3"; otherwise true. It always returns true
	/// during a rewind or when nothing is recorded.
	/// </summary>
	private bool CheckSameStair(string str2){
		if(!rewind){
			if(thisEvent.Count == 0){
				return true;
			}
			if(thisEventTags[thisEventTags.Count-1] == "Stairs"){
				string str1 = thisEvent[thisEvent.Count-1].name;
				if(str1.Substring(str1.Length - 1)==str2.Substring(str2.Length - 1)){
					thisEvent.RemoveAt(thisEvent.Count-1);
					thisEventTags.RemoveAt(thisEventTags.Count-1);
					checkPointsVec.RemoveAt(checkPointsVec.Count-1);
					checkpointPos--;
					return false;
				}else{
					return true;
				}
			}else{
				return true;
			}
		}else{
			return true;				
		}
	}
	
	/// <summary>
	/// Same check as CheckSameStair, for elevators.
	/// </summary>
	private bool CheckSameElevator(string str2){
		if(!rewind){
			if(thisEvent.Count == 0){
				return true;
			}
			if(thisEventTags[thisEventTags.Count-1] == "Elevators"){
				string str1 = thisEvent[thisEvent.Count-1].name;
				Debug.Log("str1 " + str1);
				Debug.Log("str2 " + str2);
				if(str1.Substring(str1.Length - 1)==str2.Substring(str2.Length - 1)){
					thisEvent.RemoveAt(thisEvent.Count-1);
					thisEventTags.RemoveAt(thisEventTags.Count-1);
					checkPointsVec.RemoveAt(checkPointsVec.Count-1);
					checkpointPos--;
					return false;
				}else{
					return true;
				}
			}else{
				return true;
			}
		}else{
			return true;				
		}
	}
	
	//запись событий для перамещения назад, если убил суперга
	public void interactWithEnemy(string objectName,string objectTag){
			// Clears bobKick and, while recording, adds the enemy to the rewind lists.
			bobKick = false;
			if(recOn){
				checkPointsVec.Add(new Vector2(transform.position.x,transform.position.y));
				thisEvent.Add(GameObject.Find(objectName));
				thisEventTags.Add(objectTag);
				checkpointPos++;
			}
	}
	
	//set detective
	public void setNewDetective(){
		// Finds the detective again, for when the object it points to has been replaced.
		detective = GameObject.Find ("Detective").GetComponent <DetectiveScript> ();	
	}
	
	//включение перемотки назад
	public void startRewind(){
		
		// Shows the catch screenshot full screen, moves Bob to local y 10, runs time at 1.1 and
		// arms 20 ticks for the Update replay; recording stops here.
		screenshotCount = 20;
		// Built at 100 pixels per unit, the value Start's RewindScreen scale is based on.
		RewindScreen.sprite = Sprite.Create(endGameScreenshot,new Rect(0,0,endGameScreenshot.width,endGameScreenshot.height),new Vector2(0.5f,0.5f),100f);
		body.isKinematic = true;
		//убрать боба за экран для показа анимации
		transform.localPosition = new Vector3(transform.localPosition.x,10f,0f);
		
		GameObject.Find ("LevelObjects").GetComponent <ScreensInput>().SetRewindMusic();
		Time.timeScale = 1.1f;
		GameObject.Find ("topBar").GetComponent <SoundsCollectionsScript>().playSound("bobBustedSoundStop");
		
		recOn = false;
		rewind = true;
		bobFinish = true;
		
		// Bob stays busy only if detectiveCatch is set.
		isBusy = detectiveCatch;
		removeObjectNearBob();
		cameraNearBob = null;
		cameraTipHide();
		enemyNearBob = null;
		enemyNearBobName = "none";
		GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().hideTips(3);
		detective.restartDetective();
		currentAction = "bobStay";
		resetAction();
		
		
		RewindNoise.sortingLayerName = "screens";
		RewindNoise.sortingOrder = 20;
		RewindNoiseAnim.timeScale = 2f;
		GameObject.Find("endDoor").GetComponent <ExitDoorScript>().hideArrows();
	}
	
	private void restoreBobStateBeforeAlert(){
		// Ends the rewind: time scale back to 1 (so goUp works again), and money, timer, gadget
		// slots and stash count back to their alert values, with the alert door reset.
		RewindNoise.sortingLayerName = "Default";
		RewindNoise.sortingOrder = -20;
		RewindNoiseAnim.timeScale = 0f;
		
		body.isKinematic = false;
		rewind = false;
		bobFinish = false;
		leftKey = false;
		rightKey = false;
		Time.timeScale = 1f;
		GameObject.Find ("LevelObjects").GetComponent <ScreensInput>().ReturnOriginalMusic();
		GameObject.Find ("alertDoor").GetComponent <LevelAlertScript>().resetDoor();
		GlobalGameSettings.SharedInstance.levelMoney = moneyBeforeRecon;
		GameObject.Find("MoneyCounter").GetComponent <MoneyCounterScript>().setScoreAfterRewind(moneyBeforeRecon);
		GameObject.Find("TimeCounter").GetComponent <TimeCounterScript>().setTimer(timeBeforeRecon);
		bobCatched = false;
		isBusy = false;
		GetComponent<AudioSource>().Stop();
		resetAction();
		restoreUsedGadgetsRewind();
		GameObject.Find ("GadgetSlots").GetComponent <IngameGadgetTopScript>().refreshGadgetsSlots();
		collected_stash = collected_stash_beforeAlert;
	}
	
	//restans использованных гаджетов
	public void restoreUsedGadgets(){
		// Gives each slot that had a gadget used in this level that gadget's code back; slots left
		// at 0 keep their current value.
		if(usedGadgetSlot[0]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = usedGadgetSlot[0];
		}
		if(usedGadgetSlot[1]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[1] = usedGadgetSlot[1];
		}
		if(usedGadgetSlot[2]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[2] = usedGadgetSlot[2];
		}
	}
	
	private void restoreUsedGadgetsRewind(){
		// Same refill, using only the gadgets used after the alert.
		if(usedGadgetSlotRecon[0]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = usedGadgetSlotRecon[0];
		}
		if(usedGadgetSlotRecon[1]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[1] = usedGadgetSlotRecon[1];
		}
		if(usedGadgetSlotRecon[2]>0){
			GlobalGameSettings.SharedInstance.gadgetSlots[2] = usedGadgetSlotRecon[2];
		}
	}
	
	//уничтожить экран если на него нацелен детектив
	public void autoRemoveScreens(){
		// Closes any open note, code panel or computer screen and frees Bob, as an arrow key does.
		if(currentAction == "showPaper"){
				isBusy = false;
				Destroy(note);
				currentAction = "bobStay";
				resetAction();
			}
			if(currentAction == "showCodePanel"){
				isBusy = false;
				Destroy(codePanel);
				currentAction = "bobStay";
				resetAction();
			}
			if(currentAction == "showComputer"){
				isBusy = false;
				Destroy(computer);
				currentAction = "bobStay";
				resetAction();
			}
	}
	
	public void stepFromShadow(){
		// Leaves the shadow: physics on, standing state and idle animation.
		bobInShadow = false;
		body.simulated = true;
		currentAction = "bobStay";
		resetAction();
	}
	
	private void stopMove(){
		// Drops both direction requests and the tap marker.
		cross.GetComponent<CrossScript>().hideCross();
		leftKey = false;
		rightKey = false;
	}
}
