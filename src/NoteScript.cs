/*
 * Keeps "NoteCanvas" active only while ScreensInput on "LevelObjects" reports no pause and
 * destroys its own object once the game is over; addDoorCode writes the named door's code from its
 * DoorScript into "NoteText" under a heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteScript : MonoBehaviour {

	private Text codeText;
	private GameObject NoteCanvas;

	private ScreensInput scPause;

	// Use this for initialization
	void Start () {

		NoteCanvas = GameObject.Find ("NoteCanvas");

		scPause = GameObject.Find ("LevelObjects").GetComponent<ScreensInput> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalGameSettings.SharedInstance.gameover) {
			Destroy(gameObject);
		}

		if (scPause.gamePaused) {
			NoteCanvas.SetActive(false);
		} else {
			NoteCanvas.SetActive(true);
		}

	}

	public void addDoorCode(string doorName){
		
		codeText = GameObject.Find ("NoteText").GetComponent<Text> ();
		codeText.text = "Today's Code \n" + GameObject.Find (doorName).GetComponent<DoorScript> ().getDoorCode ();
	}
}
