/*
 * Runs the level-select map. On start it marks the shared scene as "map", looks up the camera, the
 * loading label and the progress-clear dialog, and shows the banner through the shared
 * GlobalGameSettings instance. Each frame it turns the pointer position into a world point and
 * picks the 2D collider there. On the frame the left mouse button goes down, it acts on that
 * collider's name. Level buttons destroy the banner, set the shared scene and level number and
 * start an asynchronous scene load, while the dialog buttons show or park the dialog. A progress
 * reset finishes later, when Update sees the shared clearIsComplete flag set and reloads this
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapInputManagerScript : MonoBehaviour {
	/// <summary>
	/// -1 has every bit set, so by default the pick below tests colliders on all layers.
	/// </summary>
	public LayerMask mask = -1; 
	private RaycastHit2D hit;
	private Vector3 inputPos;	
	private Camera guiCamera;
	private Vector3 mousePos;
	private MoneyCounterScript MoneyCounter;
	public AudioClip button_click;
	private Text LoadingText;
	/// <summary>
	/// Confirmation dialog, shown by moving it to the origin and hidden by parking it at y -20.
	/// </summary>
	private Transform clearProgressConfirm;
	// Use this for initialization
	void Start () {
		GlobalGameSettings.SharedInstance.currentGameScene = "map";
		// Cleared on entry so that a flag still set from earlier does not make Update reload the
		// map at once.
		GlobalGameSettings.SharedInstance.clearIsComplete = false;
		// These lookups go by exact scene object names; GameObject.Find returns null for a missing
		// name, and the chained GetComponent or transform call then throws, so each named object
		// must exist in this scene.
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		LoadingText = GameObject.Find("LoadingText").GetComponent<Text>();
		clearProgressConfirm = GameObject.Find("clearProgressConfirm").transform;
		// While levels[0] is 0 the secret-room button is parked at y -20; OpenSecretRoomScript
		// also parks it, and moves it to y 0.6 once the room is open.
		if (GlobalGameSettings.SharedInstance.levels[0] == 0) {
			GameObject.Find("levelsSecretRoom").transform.localPosition = new Vector3(0f, -20f, 0f);
		}	
		GlobalGameSettings.SharedInstance.ShowBanner();			
	}
	
	// Update is called once per frame
	void Update () {
		// Once progress clearing has finished, the banner is hidden and this same scene reloads,
		// once: the flag is cleared as the reload is asked for.
		if (GlobalGameSettings.SharedInstance.clearIsComplete) {
			GlobalGameSettings.SharedInstance.HideBanner();
			Application.LoadLevelAsync(Application.loadedLevelName);
			GlobalGameSettings.SharedInstance.clearIsComplete = false;
		}
		// mousePosition has z 0, so ScreenToWorldPoint returns the camera's z; zeroing it puts the
		// point on the 2D plane the colliders sit in.
		mousePos= GetInputPosition();
		inputPos = guiCamera.ScreenToWorldPoint(mousePos);	
		inputPos.z = 0;								
		// Cast from the pointer point with a zero direction, limited to mask; it serves as a pick
		// of the collider at that point and runs every frame, click or not.
		hit = Physics2D.Raycast(inputPos,new Vector2(0,0),1.5f,mask);		
		// GetMouseButtonDown is true only on the frame of the press, so each click runs this block
		// once. The checks below are separate ifs on a single collider name, so at most one
		// matches.
		if (HasInput() && hit.collider!=null){	
			// Confirming parks the dialog, clears the stored progress, moves the camera, resets
			// the level number and shows a wait message; the reload itself waits until
			// clearIsComplete turns true.
			if (hit.collider.name == "progressConfirmButton") {
				clearProgressConfirm.position = new Vector3(0f, -20f, 0f);
				GlobalGameSettings.SharedInstance.clearProgress();	
				GlobalGameSettings.SharedInstance.clearProgress();		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 0;
				LoadingText.text = "Please wait...";	
			}
			if (hit.collider.name == "progressCloseButton") {
				clearProgressConfirm.position = new Vector3(0f, -20f, 0f);	
			}
			// Leaving for the menu destroys the banner and sets the scene to "load" before the
			// synchronous LoadLevel call.
			if (hit.collider.name == "backToMainmenu") {
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				Application.LoadLevel("MainMenu");
			}
			// Opening the dialog only moves it to the origin; nothing is cleared until
			// progressConfirmButton is hit.
			if (hit.collider.name == "clearTheProgress") {
				clearProgressConfirm.position = new Vector3(0f, 0f, 0f);
			}
			// The secret room loads without setting currentLevelNumber or moving the camera, so
			// both keep their earlier values.
			if (hit.collider.name == "levelsSecretRoom") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);					
				Application.LoadLevelAsync("BobsRoom");
			}
			// Moves the camera like the level buttons, but leaves currentLevelNumber and the
			// loading text unchanged.
			if (hit.collider.name == "russia1") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);			
				Application.LoadLevelAsync("Russia1");
			}
			// Every level button runs the same steps in this order: destroy the banner, mark the
			// scene "load", play the click on the MapBuilds audio source, move the camera to x 14,
			// store the level number, show "Loading..." and start the async load.
			if (hit.collider.name == "level0") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);	
				GlobalGameSettings.SharedInstance.currentLevelNumber = 0;
				LoadingText.text = "Loading...";		
				Application.LoadLevelAsync("Level0");
			}
			// levelBuildNumberN stores N and loads FranceN for N from 1 to 13; for example
			// levelBuildNumber7 sets currentLevelNumber to 7 and loads France7.
			if (hit.collider.name == "levelBuildNumber1") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 1;
				LoadingText.text = "Loading...";					
				Application.LoadLevelAsync("France1");
			}
			if (hit.collider.name == "levelBuildNumber2") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 2;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France2");
			}
			if (hit.collider.name == "levelBuildNumber3") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 3;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France3");
			}
			if (hit.collider.name == "levelBuildNumber4") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 4;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France4");
			}
			if (hit.collider.name == "levelBuildNumber5") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 5;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France5");
			}
			if (hit.collider.name == "levelBuildNumber6") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 6;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France6");
			}
			if (hit.collider.name == "levelBuildNumber7") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 7;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France7");
			}
			if (hit.collider.name == "levelBuildNumber8") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 8;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France8");
			}
			if (hit.collider.name == "levelBuildNumber9") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 9;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France9");
			}
			if (hit.collider.name == "levelBuildNumber10") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 10;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France10");
			}
			if (hit.collider.name == "levelBuildNumber11") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 11;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France11");
			}
			if (hit.collider.name == "levelBuildNumber12") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 12;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France12");
			}
			if (hit.collider.name == "levelBuildNumber13") { 
				GlobalGameSettings.SharedInstance.DestroyBanner();
				GlobalGameSettings.SharedInstance.currentGameScene = "load";		
				GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(button_click);		
				guiCamera.transform.position = new Vector3(14f, 0f, -10f);
				GlobalGameSettings.SharedInstance.currentLevelNumber = 13;
				LoadingText.text = "Loading...";						
				Application.LoadLevelAsync("France13");
			}	
		}				
	}
	/// <summary>
	/// The left mouse button only; any other button produces no press here.
	/// </summary>
	private bool HasInput(){
		return Input.GetMouseButtonDown(0);	
	}
	
	private bool InputReleased(){
		return Input.GetMouseButtonUp(0);
	}
	
	private Vector3 GetInputPosition(){
		return Input.mousePosition;
	}
	
	/// <summary>
	/// Walks levels 1 to 13, reading levels[i-1] for level i, so levels needs at least 13 entries.
	/// A positive entry destroys that level's front and back fences and moves its build to 0;
	/// otherwise the build is parked at y -20. Example: levels[4] = 2 removes level5FenceFront and
	/// level5FenceBack and shows levelBuildNumber5.
	/// </summary>
	private void refreshLevelBuilds(){
		for(int i=1;i<14;i++){
			if (GlobalGameSettings.SharedInstance.levels[i-1] > 0) {
				Destroy(GameObject.Find("level"+i+"FenceFront"));
				Destroy(GameObject.Find("level"+i+"FenceBack"));
				GameObject.Find("levelBuildNumber"+i).transform.localPosition = new Vector3(0f, 0f, 0f);				
			}
			else {
				GameObject.Find("levelBuildNumber"+i).transform.localPosition = new Vector3(0f, -20f, 0f);
			}
		}
	}
}
