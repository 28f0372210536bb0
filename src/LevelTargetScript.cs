/*
 * Drives a level target: four arrow sprites pulse diagonally in and out, and a progress bar fills
 * after startProgress hides them. When the bar has moved 0.73 units it calls BobScript.gotTarget,
 * stops the pulse, resets the bar and deactivates this object. Each arrow move is a
 * MoveMapElementBy coroutine lasting 0.3 seconds, started whenever arrowsTimer runs out, and
 * arrowDir flips each time so every outward move is followed by a move back. backTimer returns the
 * arrows to their resting spots and restarts the pulse; Start also removes "levelTargetTrophy"
 * depending on the saved level entries.
 */
using UnityEngine;
using System.Collections;


public class LevelTargetScript : MonoBehaviour {

	private Transform arrow1;
	private Transform arrow2;
	private Transform arrow3;
	private Transform arrow4;
	
	private Vector3 arrowCoor1;
	private Vector3 arrowCoor2;
	private Vector3 arrowCoor3;
	private Vector3 arrowCoor4;

	private float arrowsTimer;
	/// <summary>
	/// Length of each arrow move and also the gap between moves; being equal, the moves run back to
	/// back.
	/// </summary>
	private float arrowsStopTime = 0.3f;

	private bool showAnimArrows = true;
	private int arrowDir = 1;

	private Transform progress;
	private SpriteRenderer progressBack;
	private SpriteRenderer progressLine;
	private float showSpeed = 0.2f;
	public bool isProgress;
	/// <summary>
	/// Distance the bar has moved since the last reset; at 0.2 per second the 0.73 limit takes
	/// about 3.7 seconds.
	/// </summary>
	private float progressDelta = 0.0f;
	private Vector3 progressStartPos;

	private BobScript bob;

	public Transform progressMask;
	private Vector3 progressMaskPos;
	
	// Use this for initialization
	void Start () {

		progressMaskPos = progressMask.position;
		// Parks the mask at y 20 until startProgress puts it back at its scene position;
		// resetProgress parks it again.
		progressMask.position = new Vector3 (progressMaskPos.x, 20.0f, progressMaskPos.z);

		arrow1 = GameObject.Find ("GadgetTarget1").transform;
		arrow2 = GameObject.Find ("GadgetTarget2").transform;
		arrow3 = GameObject.Find ("GadgetTarget3").transform;
		arrow4 = GameObject.Find ("GadgetTarget4").transform;

		StartCoroutine(MoveMapElementBy(arrow1, -0.1f, 0.1f, arrowsStopTime, 0.0f));
		StartCoroutine(MoveMapElementBy(arrow2, -0.1f, -0.1f, arrowsStopTime, 0.0f));
		StartCoroutine(MoveMapElementBy(arrow3, 0.1f, -0.1f, arrowsStopTime, 0.0f));
		StartCoroutine(MoveMapElementBy(arrow4, 0.1f, 0.1f, arrowsStopTime, 0.0f));
		arrowsTimer = arrowsStopTime;
		// The first outward move starts here, so the next one from Update, with arrowDir now -1,
		// takes the arrows back.
		arrowDir = arrowDir * (-1);



		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();

		progress = GameObject.Find ("progressLine").transform;
		progressBack = GameObject.Find ("progressBack").GetComponent<SpriteRenderer>();
		progressLine = GameObject.Find ("progressLine").GetComponent<SpriteRenderer>();

		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		isProgress = false;
		progressDelta = 0.0f;
		progressStartPos = progress.position;


		if (GlobalGameSettings.SharedInstance.currentLevelNumber > 0) {
			// Above level 0 the entry read is levels[currentLevelNumber - 1], so level 3 reads
			// levels[2] and compares it with 2; level 0 reads levels[0] and compares it with 1.
			if(GlobalGameSettings.SharedInstance.levels[GlobalGameSettings.SharedInstance.currentLevelNumber - 1] == 2){
				Destroy(GameObject.Find("levelTargetTrophy"));
			}
		}
		else if(GlobalGameSettings.SharedInstance.levels[0] == 1) {
			Destroy(GameObject.Find("levelTargetTrophy"));
		}

		// Each coroutine started above stops at WaitForSeconds before reading or moving its arrow,
		// so these are still the arrows' starting positions.
		arrowCoor1 = arrow1.position;
		arrowCoor2 = arrow2.position;
		arrowCoor3 = arrow3.position;
		arrowCoor4 = arrow4.position;

	}
	
	// Update is called once per frame
	void Update () {

		arrowsTimer -= Time.deltaTime;

		if(isProgress){

			progress.position = new Vector2 (progress.position.x + showSpeed * Time.deltaTime, progress.position.y);
			progressDelta += showSpeed * Time.deltaTime;

			if (progressDelta >= 0.73f) {
				isProgress = false;

				progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		
				bob.gotTarget();
				tag = "Untagged";
				showAnimArrows = false;
				resetProgress();

				// Deactivating stops this object's Update and any running arrow coroutines until
				// it is activated again.
				gameObject.SetActive (false);
			}
		}


		if (arrowsTimer <= 0.0f &&showAnimArrows) {
			arrowsTimer = arrowsStopTime;
			if (arrowDir > 0) {
				StartCoroutine(MoveMapElementBy(arrow1, -0.1f, 0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow2, -0.1f, -0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow3, 0.1f, -0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow4, 0.1f, 0.1f, arrowsStopTime, 0.0f));
			} else {
				StartCoroutine(MoveMapElementBy(arrow1, 0.1f, -0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow2, 0.1f, 0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow3, -0.1f, 0.1f, arrowsStopTime, 0.0f));
				StartCoroutine(MoveMapElementBy(arrow4, -0.1f, -0.1f, arrowsStopTime, 0.0f));
			}
			arrowDir = arrowDir * (-1);
		}
	}


	public void backTimer(){
		
		arrow1.position = arrowCoor1;
		arrow2.position = arrowCoor2;
		arrow3.position = arrowCoor3;
		arrow4.position = arrowCoor4;
		
		showAnimArrows = true;
		// Set to 1 so the first move after a restart takes the outward branch in Update.
		arrowDir = 1;
		
	}

	public void hideArrows(){

		arrow1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow3.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow4.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
	}


	public void startProgress(){
		
		isProgress = true;

		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);

		progressMask.position = progressMaskPos;

		arrow1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow3.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		arrow4.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);

	}
	
	public void resetProgress(){
		
		isProgress = false;
		progressDelta = 0.0f;
		progress.position = progressStartPos;

		progressMask.position = new Vector3 (progressMaskPos.x, 20.0f, progressMaskPos.z);

		progressBack.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		progressLine.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);

		arrow1.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		arrow2.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		arrow3.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		arrow4.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);

	}

	/// <summary>
	/// Moves element by (moveX, moveY) from wherever it is when the delay ends, taking time
	/// seconds: i grows by Time.deltaTime / time, so with time 0.3 it reaches 1 after 0.3 seconds,
	/// and Vector3.Lerp clamps the overshooting last step onto endPos.
	/// </summary>
	IEnumerator MoveMapElementBy(Transform element, float moveX, float moveY, float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float i = 0.0f;
		float rate = 1.0f/time;
		
		Vector3 startPos = element.localPosition;
		Vector3 endPos = startPos;
		endPos.x = endPos.x + moveX;
		endPos.y = endPos.y + moveY;
		
		while(i < 1.0)
		{
			i += Time.deltaTime * rate;
			element.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return 0;
		}
	}
}
