/*
 * Animates a pair of elevator doors that slide apart and back, and tracks who occupies the car.
 * Start records each door's open and closed positions from the scene layout. OpenDoors and
 * CloseDoors set a direction flag and the status string. Update then moves both doors a fixed step
 * per frame until the distance budget runs out, and snaps them to their end positions. setBusy
 * copies the occupant to the paired car in exitLift and closes that car's doors for the new
 * occupant.
 */
using UnityEngine;

public class ElevatorScript : MonoBehaviour {

	public Transform exitLift;
	public Transform leftDoor;
	public Transform rightDoor;
	private bool openDoor;
	private bool closeDoor;
	public Vector2 leftDoorOpen;
	public Vector2 leftDoorClose;
	private Vector2 rightDoorOpen;
	private Vector2 rightDoorClose;
	public string doorStatus = "closed";
	public string someOneInLift;
	
	/// <summary>
	/// Distance left in the current slide, reset to 0.35 at each start and end. At 0.04 per frame a
	/// slide takes 9 frames: 0.35 is still 0.03 after eight steps and drops below zero on the
	/// ninth.
	/// </summary>
	private float doorsDelta = 0.35f;
	private float doorsSpeed = 0.04f;
	
	public string whereBobToGo = "left";
	public string whereToExit = "left";
	
	public AudioClip openDoorsSound;
	public AudioClip closeDoorsSound;
	
	void Start () {
		leftDoorOpen  = new Vector2(leftDoor.position.x-doorsDelta, leftDoor.position.y);
		leftDoorClose = new Vector2(leftDoor.position.x, leftDoor.position.y);
		// The right door takes its y from the left door, so both rest at the same height.
		rightDoorOpen  = new Vector2(rightDoor.position.x+doorsDelta, leftDoor.position.y);
		rightDoorClose = new Vector2(rightDoor.position.x, leftDoor.position.y);
		someOneInLift = "none";
	}

	void Update () {
	
		// While time runs faster than 1.1, the car is emptied and the doors are told to close
		// every frame. Passing "none" always satisfies the occupant check in CloseDoors.
		if(Time.timeScale > 1.1){
			someOneInLift = "none";
			CloseDoors("none");
		}
		
		if(openDoor){
			//Doors moving
			if(leftDoor.position.x > leftDoorOpen.x){
				leftDoor.position = new Vector2 (leftDoor.position.x - doorsSpeed, leftDoor.position.y);
				rightDoor.position = new Vector2 (rightDoor.position.x + doorsSpeed, rightDoor.position.y);
			}
			
			doorsDelta -= doorsSpeed;
			if(doorsDelta <= 0){
				doorsDelta = 0.35f;
				openDoor = false;
				// Snapping to the stored positions removes any drift left by the fixed steps.
				leftDoor.position = leftDoorOpen;
				rightDoor.position =  rightDoorOpen;
				doorStatus = "opened";
			}
		}
		
		if(closeDoor){
			//Doors moving
			if(leftDoor.position.x < leftDoorClose.x){
				leftDoor.position = new Vector2 (leftDoor.position.x + doorsSpeed, leftDoor.position.y);
				rightDoor.position = new Vector2 (rightDoor.position.x - doorsSpeed, rightDoor.position.y);
			}
			
			doorsDelta -= doorsSpeed;
			if(doorsDelta <= 0){
				doorsDelta = 0.35f;
				closeDoor = false;
				leftDoor.position = leftDoorClose;
				rightDoor.position =  rightDoorClose;
				doorStatus = "closed";
	
			}
		}
	}
	
	public void OpenDoors(){
		// Opening from "closing" reverses the doors mid-slide, and the snap at the end still lands
		// them on the open positions.
		if(doorStatus == "closed" || doorStatus == "closing"){
			doorStatus = "opening";
			doorsDelta = 0.35f;
			closeDoor = false;
			openDoor = true;
			GetComponent<AudioSource>().PlayOneShot(openDoorsSound);
		}
	}
	
	public void CloseDoors(string whoCloses){
		// "none" may always close the doors. Otherwise only the current occupant may, or
		// "detective" when the car is empty.
		if((whoCloses == someOneInLift || whoCloses == "none") || (someOneInLift == "none" && whoCloses == "detective")){
			if(doorStatus == "opened" || doorStatus == "opening"){
				doorStatus = "closing";
				doorsDelta = 0.35f;
				openDoor = false;
				closeDoor = true;
				GetComponent<AudioSource>().PlayOneShot(closeDoorsSound);
			}
		}
	}
	
	public void EndLoop(){
		gameObject.GetComponent<AudioSource>().loop = false;
		gameObject.GetComponent<AudioSource>().Stop();
	}
	
	public void setBusy(string whoInLift){
	   someOneInLift = whoInLift;
	   // exitLift must carry its own ElevatorScript, and both cars end up holding the same
	   // occupant.
	   exitLift.GetComponent<ElevatorScript>().someOneInLift = whoInLift;
	   if(whoInLift != "none"){
	       GameObject.Find("BobHero").GetComponent<BobScript>().hideBobIcons();
	       // The paired car's occupant was just set to whoInLift, so its CloseDoors check passes.
	       exitLift.GetComponent<ElevatorScript>().CloseDoors(whoInLift);
	   }
	}
}
