using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Code lock screen of a code panel: four digit wheels start at 0000 and a tap on a wheel (or key
/// 1 to 4) turns it up by one. When the wheels show the door's code the door opens, the panel is
/// spent and the screen closes.
/// </summary>
public class CodePanelScript : MonoBehaviour {

	private RaycastHit2D hit;

	private Vector3 inputPos;
	private Vector3 mousePos;
	private Camera guiCamera;
	public LayerMask layerMask = -1;

	private Text[] digitTexts = new Text[4];
	private int[] digits = new int[4];

	private string door_name;
	private string panel_name;

	private BobScript bob;

	// Use this for initialization
	void Start () {

		// The close button is for mobile control only; the arrow keys close the screen otherwise.
		if (!GlobalGameSettings.SharedInstance.mobileControl) {
			Destroy (GameObject.Find ("closeCodePanel"));
		}

		guiCamera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();

		for (int i = 0; i < 4; i++) {
			digitTexts[i] = GameObject.Find ("codeDigit" + (i + 1)).GetComponent<Text> ();
			digitTexts[i].text = "0";
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalGameSettings.SharedInstance.gameover) {
			Destroy(gameObject);
		}

		bool turned = false;

		mousePos = GetInputPosition ();
		inputPos = guiCamera.ScreenToWorldPoint (mousePos);
		inputPos.z = 0f;

		hit = Physics2D.Raycast (inputPos, new Vector2 (0.0f, 0.0f), 1.5f, layerMask);

		if (HasInput () && hit.collider != null) {
			for (int i = 0; i < 4; i++) {
				if (hit.collider.name == "codeDigit" + (i + 1)) {
					turnDigit (i);
					turned = true;
				}
			}

			if (hit.collider.name == "closeCodePanel") {
				bob.UnFreezeBob (false);
				Destroy (gameObject);
				return;
			}
		}

		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			turnDigit (0);
			turned = true;
		}
		if (Input.GetKeyDown (KeyCode.Alpha2)) {
			turnDigit (1);
			turned = true;
		}
		if (Input.GetKeyDown (KeyCode.Alpha3)) {
			turnDigit (2);
			turned = true;
		}
		if (Input.GetKeyDown (KeyCode.Alpha4)) {
			turnDigit (3);
			turned = true;
		}

		// The code is read from the door at every check, so the easy code counts when the skin
		// asks for it.
		if (turned && getCode () == GameObject.Find (door_name).GetComponent<DoorScript> ().getDoorCode ()) {
			GameObject.Find (door_name).GetComponent<DoorScript> ().openDoor ();
			GameObject.Find (panel_name).GetComponent<PanelScript> ().removeMessage ();

			bob.writeEventForRewind (panel_name, "CodePanels");

			bob.UnFreezeBob (true);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// doorName must name a scene object with a DoorScript, panelName the panel with a PanelScript;
	/// the panel's name is also the key logged for rewind.
	/// </summary>
	public void addDoorCode(string doorName, string panelName){
		door_name = doorName;
		panel_name = panelName;
	}

	// Each turn goes one up, and 9 wraps round to 0.
	private void turnDigit(int n){
		digits[n] = (digits[n] + 1) % 10;
		digitTexts[n].text = "" + digits[n];
	}

	private string getCode(){
		return "" + digits[0] + digits[1] + digits[2] + digits[3];
	}

	private bool HasInput(){
		return Input.GetMouseButtonDown(0);
	}

	private Vector3 GetInputPosition(){
		return Input.mousePosition;
	}

}
