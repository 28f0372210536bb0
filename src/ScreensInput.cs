using UnityEngine;

/// <summary>
/// The level's screen input on "LevelObjects": the pause button, the level music (normal, alert,
/// rewind), game over (a rewind once the alert door is open, LevelFail before that) and, in mobile
/// control, taps that walk Bob to the cross, press the action button or use a gadget slot.
/// </summary>
public class ScreensInput : MonoBehaviour {

	public LayerMask mask = -1;
	private RaycastHit2D hit;
	private Vector3 inputPos;
	private Camera guiCamera;

	public bool gamePaused;
	private float timeScaleBeforePause = 1f;

	public AudioClip normalMusic;
	public AudioClip alertMusic;
	public AudioClip rewindMusic;
	private AudioClip musicBeforeRewind;

	private BobScript bob;
	private CrossScript cross;
	private bool actionPressed;

	private bool gameoverStarted;
	private float gameoverTimer;
	// Time for Bob's busted animation and sound before the rewind or LevelFail.
	private float gameoverDelay = 1.5f;

	/// <summary>
	/// Level state is cleared in Awake, before the Start of the stashes that count into
	/// hidden_stash.
	/// </summary>
	void Awake () {
		GlobalGameSettings.SharedInstance.gameover = false;
		GlobalGameSettings.SharedInstance.hidden_stash = 0;
	}

	void Start () {
		// The action button is for mobile control only; Up does its work otherwise.
		if (!GlobalGameSettings.SharedInstance.mobileControl) {
			Destroy (GameObject.Find ("actionButton"));
		}
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		bob = GameObject.Find("BobHero").GetComponent<BobScript>();
		cross = GameObject.Find("Cross").GetComponent<CrossScript>();
		gamePaused = false;
		Time.timeScale = 1f;
		playMusic(normalMusic);
	}

	void Update () {
		inputPos = guiCamera.ScreenToWorldPoint(Input.mousePosition);
		inputPos.z = 0;
		// A zero direction makes this a point test at the tap position.
		hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 1.5f, mask);

		if(Input.GetMouseButtonDown(0) && hit.collider != null && hit.collider.name == "pauseButton"){
			pauseGame();
		}else if(GlobalGameSettings.SharedInstance.gameover){
			if(!gameoverStarted){
				gameoverStarted = true;
				gameoverTimer = gameoverDelay;
				bob.autoRemoveScreens();
			}
			gameoverTimer -= Time.deltaTime;
			if(gameoverTimer <= 0){
				gameoverStarted = false;
				// After the alert Bob is recording, so the level goes back to the alert; before it
				// the level is lost and the gadgets used come back.
				if(GlobalGameSettings.SharedInstance.levelAlertDoorIsOpen){
					GlobalGameSettings.SharedInstance.gameover = false;
					bob.startRewind();
				}else{
					bob.restoreUsedGadgets();
					Application.LoadLevel("LevelFail");
				}
			}
		}else if(Input.GetMouseButtonDown(0) && !gamePaused && GlobalGameSettings.SharedInstance.mobileControl){
			mobileTap();
		}
		// The action button works like holding Up: released, it lets go.
		if(Input.GetMouseButtonUp(0) && actionPressed){
			actionPressed = false;
			bob.upKey = false;
		}
	}

	private void pauseGame(){
		gamePaused = !gamePaused;
		if(gamePaused){
			timeScaleBeforePause = Time.timeScale;
			Time.timeScale = 0f;
		}else{
			Time.timeScale = timeScaleBeforePause;
		}
	}

	private void mobileTap(){
		string hitName = "none";
		if(hit.collider != null){
			hitName = hit.collider.name;
		}
		if(hitName == "actionButton"){
			actionPressed = true;
			bob.upKey = true;
		}else if(hitName == "gameGadgetSlot1" || hitName == "gameGadgetSlot2" || hitName == "gameGadgetSlot3"){
			// Same states as the 1, 2 and 3 keys.
			if(bob.currentAction == "bobStay" || bob.currentAction == "bobInShadow" || bob.currentAction == "umbrella"){
				if(hitName == "gameGadgetSlot1"){
					bob.useGadgetInSlot(0);
				}else if(hitName == "gameGadgetSlot2"){
					bob.useGadgetInSlot(1);
				}else{
					bob.useGadgetInSlot(2);
				}
			}
		}else if(bob.currentAction == "showPaper" || bob.currentAction == "showComputer"){
			// A tap closes a note or computer screen, as an arrow key does.
			bob.autoRemoveScreens();
		}else if(!bob.isBusy){
			cross.showCross(inputPos);
			bob.newCross();
		}
	}

	private void playMusic(AudioClip music){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = music;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}

	public void ChangeGameMusic(){
		playMusic(alertMusic);
	}

	public void SetRewindMusic(){
		musicBeforeRewind = GetComponent<AudioSource>().clip;
		playMusic(rewindMusic);
	}

	public void ReturnOriginalMusic(){
		playMusic(musicBeforeRewind);
	}
}
