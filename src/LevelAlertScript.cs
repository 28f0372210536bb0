/*
 * Runs a timed alert that ends by opening a sliding door. startProgress shows a progress bar, and
 * Update slides that bar to the right; once it has moved 0.73 units, the alert reports stairName
 * to BobScript, untags itself, tags the named stair object "Stairs", closes every grate under
 * "Grates", changes the music and starts sliding this object right. resetDoor reverses the slide
 * and reopens the grates. When the door is back, the "Alerts" tag returns, the stair is untagged
 * and the bar is reset. doorStatus steps through "closed", "opening", "open" and "closing".
 */
using UnityEngine;

public class LevelAlertScript : MonoBehaviour {

	private Transform progress;
	private SpriteRenderer progressBack;
	private SpriteRenderer progressLine;
	private float showSpeed = 0.4f;
	public bool isProgress;
	/// <summary>
	/// Distance the bar has moved since the last reset; at the default 0.4 per second the 0.73
	/// limit takes about 1.8 seconds.
	/// </summary>
	private float progressDelta = 0.0f;
	private Vector3 progressStartPos;

	public string stairName;
	private string doorStatus = "closed";

	private BobScript bob;
	private Transform gratesContainer;
	/// <summary>
	/// Slide distance still to cover; each frame of opening or closing takes openSpeed off it.
	/// </summary>
	private float deltaDoor = 0.7f;
	private float openSpeed = 0.025f;
	private Vector3 closedPosition;

	// Use this for initialization
	void Start () {

		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();
		progress = GameObject.Find ("aprogressLine").transform;
		progressBack = GameObject.Find ("aprogressBack").GetComponent<SpriteRenderer>();
		progressLine = GameObject.Find ("aprogressLine").GetComponent<SpriteRenderer>();

		gratesContainer = GameObject.Find ("Grates").transform;

		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		isProgress = false;
		progressDelta = 0.0f;
		progressStartPos = progress.position;

		doorStatus = "closed";
		closedPosition = transform.position;

	}
	
	// Update is called once per frame
	void Update () {
		
		if(isProgress){
			
			progress.position = new Vector2 (progress.position.x + showSpeed * Time.deltaTime, progress.position.y);
			progressDelta += showSpeed * Time.deltaTime;
			
			if (progressDelta >= 0.73f) {
				// Cleared first so the completion steps below run once; only startProgress sets it
				// again.
				isProgress = false;
				
				progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				
				bob.gotAlert(stairName);
				tag = "Untagged";
				GameObject.Find(stairName).tag = "Stairs";

				foreach (Transform grate in gratesContainer) {
					grate.GetComponent<GrateScript>().closeGrate();
				}

				doorStatus = "opening";

				GameObject.Find("LevelObjects").GetComponent<ScreensInput>().ChangeGameMusic();

			}
		}


		if (doorStatus == "opening") {

			// Steps are per frame, not scaled by Time.deltaTime, so a full 0.7 slide takes 0.7 /
			// 0.025 = 28 frames at any frame rate.
			transform.position = new Vector3 (transform.position.x + openSpeed, transform.position.y, transform.position.z);
			deltaDoor -= openSpeed;

			if (deltaDoor <= 0.0f) {
				Debug.Log ("door open " + deltaDoor);
				doorStatus = "open";
			}
		}
		if (doorStatus == "closing") {
			
			transform.position = new Vector3 (transform.position.x - openSpeed, transform.position.y, transform.position.z);
			deltaDoor -= openSpeed;

			if (deltaDoor <= 0.0f) {
				doorStatus = "closed";
				// The last step can pass the spot where the door started; it is put back there.
				transform.position = closedPosition;
				deltaDoor = 0.7f;

				tag = "Alerts";
				GameObject.Find(stairName).tag = "Untagged";

				progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				
				resetProgress();

			}
		}
	}



	public void resetDoor(){

		// Set before switching to "closing" so the slide back covers what the door has opened:
		// 0.7 less what is left of its opening, nothing more once it is closed.
		deltaDoor = 0.7f - deltaDoor;
		doorStatus = "closing";
		
		foreach (Transform grate in gratesContainer) {
			grate.GetComponent<GrateScript>().openGrate();
		}

	}

	public void startProgress(){
		
		isProgress = true;

		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

		if (GlobalGameSettings.SharedInstance.skin8LoganAlertDoorSpeed) {
			// With the skin flag the speed grows by alertDoorSpeedCoef times its current value, so
			// 0.4 with a coefficient of 0.5 becomes 0.6.
			showSpeed = showSpeed + (showSpeed * GlobalGameSettings.SharedInstance.alertDoorSpeedCoef);
		} else {
			showSpeed = 0.4f;
		}

	}
	
	public void resetProgress(){
		
		isProgress = false;
		progressDelta = 0.0f;
		progress.position = progressStartPos;
		
		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);

	}
}
