/*
 * Drives a level's start or exit door, chosen by doorType, along with four arrow sprites that bob
 * around the exit. A start door opens itself in Start, calls startDoorOut once fully open, then
 * closes after closeStopTime. An exit door opens when fOpenDoor is called, which also hides the
 * arrows, calls goToExit once open, and loads the LevelMap scene when a close finishes. Both
 * slides use a fixed step per frame against a distance budget. The arrows are moved by coroutines
 * restarted every arrowsStopTime with the direction flipped each time, so they swing out and back.
 */
using UnityEngine;
using System.Collections;

public class ExitDoorScript : MonoBehaviour {
	
    private Transform doorToSlide;
    private bool openDoor;
    private bool closeDoor;
    public string doorType;
    public string whereToSlide;
    
    /// <summary>
    /// Distance budget per slide: at 0.02 per frame, 0.7 takes about 35 frames, and it is reset to
    /// 0.7 when each slide ends.
    /// </summary>
    private float doorDelta = 0.7f;
    private float doorSpeed = 0.02f;
    
    private string doorStatus = "closed";
    
    private BobScript bob;
    
    /// <summary>
    /// Counts down only while a start door stays opened, and is refilled on expiry for the next
    /// time.
    /// </summary>
    private float closeTimer;
    private float closeStopTime = 1.2f;
    
    private Transform arrow1;
    private Transform arrow2;
    private Transform arrow3;
    private Transform arrow4;
    
    private float arrowsTimer;
    private float arrowsStopTime = 0.3f;
    
    /// <summary>
    /// The sign chooses the outward or return swing. Start flips it after the first outward move,
    /// so Update begins with the return.
    /// </summary>
    private int arrowDir = 1;
    
	void Start () {
	    bob = GameObject.Find("BobHero").GetComponent<BobScript>();
		// A start door uses startDoor and begins opening at once; any other type uses endDoor and
		// waits.
		if(doorType == "start"){
		    doorToSlide = GameObject.Find("startDoor").transform;
		    fOpenDoor();
		}
		else {
		    doorToSlide = GameObject.Find("endDoor").transform;
		}
		
		closeTimer = closeStopTime;
		
		arrow1 = GameObject.Find("exitTarget1").transform;
		arrow2 = GameObject.Find("exitTarget2").transform;
		arrow3 = GameObject.Find("exitTarget3").transform;
		arrow4 = GameObject.Find("exitTarget4").transform;
		
		// Each arrow moves 0.1 diagonally in local space: arrow1 up-left, arrow2 down-left, arrow3
		// down-right, arrow4 up-right.
		StartCoroutine(MoveMapElementBy(arrow1, -0.1f, 0.1f, arrowsStopTime, 0));
	   	StartCoroutine(MoveMapElementBy(arrow2, -0.1f, -0.1f, arrowsStopTime, 0));
	   	StartCoroutine(MoveMapElementBy(arrow3, 0.1f, -0.1f, arrowsStopTime, 0));
	   	StartCoroutine(MoveMapElementBy(arrow4, 0.1f, 0.1f, arrowsStopTime, 0));
	   	
	   	arrowsTimer = arrowsStopTime;
	   	arrowDir *= -1;
	   	
	 	// The arrows begin fully transparent until showArrows makes them opaque.
	 	arrow1.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   	arrow2.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   	arrow3.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   	arrow4.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	}

	void Update () {
		arrowsTimer -= Time.deltaTime;
	   	// Each coroutine lasts arrowsStopTime, the same as this timer, so a new swing starts about
	   	// when the last one ends.
	   	if(arrowsTimer <= 0){
	   		arrowsTimer = arrowsStopTime;
	   		if(arrowDir > 0){
	   	   		StartCoroutine(MoveMapElementBy(arrow1, -0.1f, 0.1f, arrowsStopTime, 0));
	   	  		StartCoroutine(MoveMapElementBy(arrow2, -0.1f, -0.1f, arrowsStopTime, 0));
	   	   		StartCoroutine(MoveMapElementBy(arrow3, 0.1f, -0.1f, arrowsStopTime, 0));
	   	   		StartCoroutine(MoveMapElementBy(arrow4, 0.1f, 0.1f, arrowsStopTime, 0));
	   	   	}
	   	   	else {
	   	   		StartCoroutine(MoveMapElementBy(arrow1, 0.1f, -0.1f, arrowsStopTime, 0));
	   	   		StartCoroutine(MoveMapElementBy(arrow2, 0.1f, 0.1f, arrowsStopTime, 0));
	   	   		StartCoroutine(MoveMapElementBy(arrow3, -0.1f, 0.1f, arrowsStopTime, 0));
	   	   		StartCoroutine(MoveMapElementBy(arrow4, -0.1f, -0.1f, arrowsStopTime, 0));
	   	   	}
	   	   	
	   	   	arrowDir *= -1;
	   	}
	   	
	   	// Only a start door closes on a timer; an exit door closes only through fCloseDoor.
	   	if(doorStatus == "opened" && doorType == "start"){
	   		closeTimer -= Time.deltaTime;
			if(closeTimer <= 0){
				closeTimer = closeStopTime;
				fCloseDoor();
			}
		}
		if(openDoor){
			// A "left" door opens leftward, and the close branch moves it the other way by the
			// same budget, returning it to about where it began.
			if(whereToSlide == "left"){
				doorToSlide.position = new Vector2(doorToSlide.position.x - doorSpeed, doorToSlide.position.y);
			}
			else {
				doorToSlide.position = new Vector2(doorToSlide.position.x + doorSpeed, doorToSlide.position.y);
			}
			
			doorDelta -= doorSpeed;
		    if(doorDelta <= 0){
		        doorDelta = 0.7f;
		    	openDoor = false;
		    	doorStatus = "opened";
		    	// These callbacks run once, in the frame the opening finishes.
		    	if(doorType == "start")
		    	{
		    	    bob.startDoorOut();
		    	}
		    	if(doorType == "exit"){
		    		bob.goToExit();
		    	}
		    }
		}
		if(closeDoor){
			if(whereToSlide == "left"){
				doorToSlide.position = new Vector2(doorToSlide.position.x + doorSpeed, doorToSlide.position.y);
			}
			else {
				doorToSlide.position = new Vector2(doorToSlide.position.x - doorSpeed, doorToSlide.position.y);
			}
			
			doorDelta -= doorSpeed;
		    if(doorDelta <= 0){
		        doorDelta = 0.7f;
		    	closeDoor = false;
		    	doorStatus = "closed";
		    	if(doorType == "exit"){
		    		Application.LoadLevel("LevelMap");
		    	}
		    }
		}
	}
	
	public void fOpenDoor(){
	    // Only a closed door starts opening; calls while opening, opened or closing are ignored.
	    if(doorStatus == "closed"){
	        doorStatus = "opening";
	        closeDoor = false;
	        openDoor = true;
	        if(doorType == "exit"){
		 	   arrow1.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   		   arrow2.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   		   arrow3.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   		   arrow4.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	    	}
	    }
	}
	public void fCloseDoor(){
		if(doorStatus == "opened"){
	        doorStatus = "closing";
	        openDoor = false;
	        closeDoor = true;
	    }
	}
	
	public void showArrows(){
	   // The tag stays endLevel afterwards, because hideArrows and fOpenDoor only fade the arrows.
	   tag = "endLevel";
	   arrow1.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	   arrow2.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	   arrow3.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	   arrow4.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	public void hideArrows(){
	   arrow1.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   arrow2.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   arrow3.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	   arrow4.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	}
	
	/// <summary>
	/// Moves element by (moveX, moveY) in local space from wherever it sits after the delay, over
	/// time seconds. With time 0.3, rate is about 3.33, so i reaches 1 after about 0.3 s of frame
	/// time. Vector3.Lerp clamps i to 1, so an overshooting last step still ends exactly on the
	/// target.
	/// </summary>
	private IEnumerator MoveMapElementBy(Transform element, float moveX, float moveY, float time, float delay){
		yield return new WaitForSeconds(delay);
		float i = 0.0f;
		float rate = 1.0f / time;

		Vector3 startPos = element.localPosition;
		Vector3 endPos = startPos; 
		endPos.x += moveX;
		endPos.y += moveY;
		while (i < 1.0) {
			i += Time.deltaTime * rate;
			element.localPosition = Vector3.Lerp(startPos, endPos, i); 
			// Waits one frame before the next step.
			yield return 0;
		}
	}
}
