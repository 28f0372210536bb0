/*
 * Opens the secret-room fences on the map, driven by a string state in buildStatus. Start parks
 * the room button. When levels[0] is positive, the first visit saves the firstOpenSecretRoom flag
 * and plays the opening, and later visits remove the fences and show the button at once. Update
 * acts only on the "startRemoveFences" states, and each coroutine it starts writes the next state
 * when it ends, so control passes between them until the status reaches "open".
 */
using UnityEngine;
using System.Collections;

public class OpenSecretRoomScript : MonoBehaviour {
	public string buildStatus = "close";	
	public int fencesKol;
	private Transform frontFence1;
	private Transform frontFence2;
	private Transform backFence1;
	private Transform backFence2;
	private int qFences;
	private float openSpeed = 0.5f; 
	// Use this for initialization
	void Start () {
		qFences = fencesKol;
		frontFence1 = GameObject.Find("secretRoomFenceFront1").transform;
		frontFence2 = GameObject.Find("secretRoomFenceFront2").transform;
		backFence1 = GameObject.Find("secretRoomFenceBack1").transform;
		backFence2 = GameObject.Find("secretRoomFenceBack2").transform;
		GameObject.Find("levelsSecretRoom").transform.localPosition = new Vector3(0f, -20f, 0f);
		if (GlobalGameSettings.SharedInstance.levels[0] > 0) {
			// The flag is saved before the animation runs, so a later visit takes the else branch.
			if (GlobalGameSettings.SharedInstance.firstOpenSecretRoom == 0) {
				GlobalGameSettings.SharedInstance.firstOpenSecretRoom = 1;
				GlobalGameSettings.SharedInstance.saveParam("bob4_firstOpenSecretRoom", 1);
				buildStatus = "startRemoveFences2";	
			}
			else {
				buildStatus = "open";	
				Destroy(frontFence1.gameObject);	
				Destroy(frontFence2.gameObject);	
				Destroy(backFence1.gameObject);	
				Destroy(backFence2.gameObject);	
				GameObject.Find("levelsSecretRoom").transform.localPosition = new Vector3(0f, 0.6f, 0f);						
			}
		}
		else {
			buildStatus = "close";			
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if (buildStatus == "startRemoveFences2") {
			// The "removeFence…" status matches no branch, so Update idles while the coroutines
			// run. fencesKol is set to 3 because both coroutines decrement it: 3 → 2 → 1 gives
			// "startRemoveFences1", then 1 → 0 → -1 gives "startRemoveFences-1". Each pair starts
			// in one frame with the same timing, so both coroutines end in the same frame and the
			// intermediate status is overwritten before Update reads it.
			buildStatus = "removeFence" + fencesKol;
			fencesKol = 3;
			StartCoroutine(MoveElementByY(frontFence2, 0.44f,openSpeed,0f));
			StartCoroutine(MoveElementByY(backFence2, 0.44f,openSpeed,0f));
		}
		if (buildStatus == "startRemoveFences1") {
			buildStatus = "removeLastFence";
			Destroy(frontFence2.gameObject);	
			Destroy(backFence2.gameObject);	
			StartCoroutine(RemoveLastFence(frontFence1, 0.44f,openSpeed,0f));
			StartCoroutine(RemoveLastFence(backFence1, 0.44f,openSpeed,0f));
		}
		if (buildStatus == "startRemoveFences-1") {
			buildStatus = "open";
			Destroy(frontFence1.gameObject);
			Destroy(backFence1.gameObject);			
			GameObject.Find("levelsSecretRoom").transform.localPosition = new Vector3(0f, 0.6f, 0f);						
		}
	}

	/// <summary>
	/// After delay seconds, moves element down by moveAmmount over time seconds. rate is 1/time, so
	/// with time 0.5 i reaches 1 after 0.5 s, and Vector3.Lerp clamps any overshoot to the end
	/// point. Alpha drops by 0.015 per frame, so the fade depends on frame count, 0.45 over 30
	/// frames at 60 fps.
	/// </summary>
	private IEnumerator MoveElementByY(Transform element, float moveAmmount, float time, float delay){
		 yield return new WaitForSeconds(delay);	         	        
        float i = 0.0f;
    	float rate = 1.0f / time;       
        Vector3 startPos = element.localPosition;
        Vector3 endPos = startPos; 
        endPos.y -= moveAmmount;       
        while (i < 1.0f) {
            i += Time.deltaTime * rate;
			element.localPosition = Vector3.Lerp(startPos, endPos, i);  
			element.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, element.GetComponent<SpriteRenderer>().color.a - 0.015f);	
			yield return 0;
        }			
		// Steps the shared counter and sets the next state for Update to pick up.
		fencesKol--;
		buildStatus = "startRemoveFences" + fencesKol;
	}

	/// <summary>
	/// Same timing as MoveElementByY, but the element only fades, by 0.025 per frame.
	/// </summary>
	private IEnumerator RemoveLastFence(Transform element, float moveAmmount, float time, float delay){
		 yield return new WaitForSeconds(delay);	         	        
        float i = 0.0f;
    	float rate = 1.0f / time;       
        Vector3 startPos = element.localPosition;
        Vector3 endPos = startPos; 
        endPos.y -= moveAmmount;       
        while (i < 1.0f) {
            i += Time.deltaTime * rate;			
			element.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, element.GetComponent<SpriteRenderer>().color.a - 0.025f);	
			yield return 0;
        }			
		fencesKol--;
		buildStatus = "startRemoveFences" + fencesKol;
	}
}
