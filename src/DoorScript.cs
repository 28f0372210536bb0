/*
 * Keeps a locked door that, once opened, shrinks away sideways and unlocks a linked stairway or
 * elevator found by the name in stairName. Start draws a random four-digit code and remembers the
 * door's starting tag. getDoorCode hands out either the normal code or an easier one, depending on
 * a global setting. openDoor retags the linked object and its exit so they count as usable, then
 * clears the door's own tag. closeDoor restores the saved tag, untags both linked ends, resets the
 * scale and draws a fresh code.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorScript : MonoBehaviour {

	private string passCode;
	private string passCodeEasy;
	public string stairName;
	public bool isElevator;
	private bool open;
	/// <summary>
	/// Holds the tag from Start, because openDoor overwrites the tag and closeDoor must tell a
	/// stair door from an elevator door again.
	/// </summary>
	private string prevTag;
	/// <summary>
	/// Set the first time the game runs faster than normal speed, so the code is redrawn once for
	/// the life of this component rather than every frame.
	/// </summary>
	private bool regenerateAgain;

	/// <summary>
	/// Width lost per frame while opening, so from scale 1 the door reaches zero in about 20
	/// frames.
	/// </summary>
	private float showSpeed = 0.05f; 
	
	void Start () {
			generateDoorCode();
			open = false;
			prevTag = tag;
	}

	void Update () {
			if (open) {
			    gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - showSpeed, gameObject.transform.localScale.y, 1);
			    // Shrinking stops at zero width, and the scale stays there until closeDoor resets
			    // it.
			    if(gameObject.transform.localScale.x <= 0){
			       open = false;
			    }
			}
			if(Time.timeScale > 1 && !regenerateAgain){
			   regenerateAgain = true;
			   generateDoorCode();
			}
	}
	
	void generateDoorCode(){
		// Integer Random.Range excludes the upper bound, so digit is 0, 1 or 2 and chooses where
		// the two nonzero digits sit; for example, digit 1 with draws 4 and 7 gives "4070".
		int digit = Random.Range(0, 3);
		
		if(digit == 0){
			passCode = "0" + Random.Range(1, 10) + "" + Random.Range(1, 10) + "0";
		}
		else if(digit == 1){
			passCode = "" + Random.Range(1, 10) + "0" + Random.Range(1, 10) + "0";
		}
		else if(digit == 2){
			passCode = "0" + Random.Range(1, 10) + "0" + Random.Range(1, 10);
		}
		else {
			passCode = "0" + Random.Range(1, 10) + "" + Random.Range(1, 10) + "0";
		}
		
		// The easy code has a single nonzero digit from 1 to 9; for example, digit 2 with a draw
		// of 5 gives "0050".
		digit = Random.Range(0, 3);
		
		if(digit == 0){
			passCodeEasy = "" + Random.Range(1, 10) + "000";
		}
		else if(digit == 1){
			passCodeEasy = "0" + Random.Range(1, 10) + "00";
		}
		else if(digit == 2){
			passCodeEasy = "00" + Random.Range(1, 10) + "0";
		}
		else {
			passCodeEasy = "000" + Random.Range(1, 10);
		}
	}
	
	public string getDoorCode(){
		// The setting is read on every call, so switching it changes which stored code is returned
		// without a redraw.
		if(GlobalGameSettings.SharedInstance.skin6GavsCodeEasy){
			return passCodeEasy;
		}
		return passCode;
	}
	
	public void openDoor(){
		// The door's tag picks the kind of link: stair doors also play the open sound through
		// topBar, and any other tag is handled as an elevator door.
		if(tag == "HackerDoors" || tag == "Doors"){
			GameObject.Find(stairName).tag = "Stairs";
			GameObject.Find(stairName).GetComponent<StairsScript>().exitStair.tag =  "Stairs";
			GameObject.Find("topBar").GetComponent<SoundsCollectionsScript>().playSound("doorOpenSound");
		}
		else {
			GameObject.Find(stairName).tag = "Elevators";
			GameObject.Find(stairName).GetComponent<ElevatorScript>().exitLift.tag =  "Elevators";
		}
		open = true;
		tag = "Untagged";
	}

	
	public void closeDoor() {
        // Restoring the tag first lets the test below take the same branch that openDoor took.
        tag = prevTag;
        if(tag == "HackerDoors" || tag == "Doors"){
			GameObject.Find(stairName).tag = "Untagged";
			GameObject.Find(stairName).GetComponent<StairsScript>().exitStair.tag =  "Untagged";
		}
		else {
			GameObject.Find(stairName).tag = "Untagged";
			GameObject.Find(stairName).GetComponent<ElevatorScript>().exitLift.tag =  "Untagged";
		}
		open = false;
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		// After each close, getDoorCode returns a newly drawn code.
		generateDoorCode();
	}

}
