/*
 * Reveals a level's building on the map by clearing the fences around it in stages. Start finds
 * two or three front/back fence pairs by name, hides the level number sprite at y = -20, and sets
 * buildStatus. The status is closed while the level is locked, open with the fences destroyed at
 * once if the level was revealed before, or an animated removal the first time. Update and the
 * coroutines then hand control back and forth through buildStatus strings, with fencesKol counting
 * stages down until the number sprite returns to y = 0.
 */
using UnityEngine;
using System.Collections;

public class MapBuildScript : MonoBehaviour {

	public int fencesKol;
	public int levelNumber;

	public string buildStatus = "close";
	private Transform frontFence1;
	private Transform frontFence2;
	private Transform frontFence3;

	private Transform backFence1;
	private Transform backFence2;
	private Transform backFence3;

	private float openSpeed = 0.5f;

	/// <summary>
	/// Keeps the original fence count, because fencesKol is reused as a stage counter during the
	/// animation.
	/// </summary>
	private int qFences;

	public AudioClip house_unhide;

	// Use this for initialization
	void Start () {
		qFences = fencesKol;

		frontFence1 = GameObject.Find("level"+levelNumber+"FenceFront1").transform;
		frontFence2 = GameObject.Find("level"+levelNumber+"FenceFront2").transform;
		backFence1 = GameObject.Find("level"+levelNumber+"FenceBack1").transform;
		backFence2 = GameObject.Find("level"+levelNumber+"FenceBack2").transform;

		if (fencesKol > 2)
		{
			frontFence3 = GameObject.Find("level"+levelNumber+"FenceFront3").transform;
			backFence3 = GameObject.Find("level"+levelNumber+"FenceBack3").transform;
		}



		GameObject.Find("levelBuildNumber"+levelNumber).transform.localPosition = new Vector3(0, -20f, 0);


		// levelNumber is 1-based, while levels and firstOpenLevel are read from index 0; for
		// example, level 3 reads index 2.
		if (GlobalGameSettings.SharedInstance.levels[levelNumber-1] > 0)
		{

			if (GlobalGameSettings.SharedInstance.firstOpenLevel[levelNumber-1] == 0)
			{
				// Setting the flag here makes the animation play only once; on later loads the
				// else branch destroys the fences directly.
				GlobalGameSettings.SharedInstance.firstOpenLevel[levelNumber-1] = 1;

				if (fencesKol == 3)
				{
					buildStatus = "startRemoveFences3";
					GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(house_unhide);
				}
				else
				{
					buildStatus = "startRemoveFences2";
					GameObject.Find("MapBuilds").GetComponent<AudioSource>().PlayOneShot(house_unhide);
				}
			}
			else
			{
				buildStatus = "open";
				Destroy(frontFence1.gameObject);
				Destroy(frontFence2.gameObject);
				Destroy(backFence1.gameObject);
				Destroy(backFence2.gameObject);

				if (qFences > 2)
				{
					Destroy(frontFence3.gameObject);
					Destroy(backFence3.gameObject);
				}


				GameObject.Find("levelBuildNumber"+levelNumber).transform.localPosition = new Vector3(0, 0f, 0);

			}

		}
		else
		{
			buildStatus = "close";
		}


	}
	
	// Update is called once per frame
	void Update () {

		if (buildStatus == "startRemoveFences3")
		{
			// Both coroutines of a stage decrement fencesKol when they finish, so it is set one
			// above the next stage. With three fences: 4 → 2 gives startRemoveFences2, then 3 → 1
			// gives startRemoveFences1, and the last pair gives -1. The pair starts in the same
			// frame with the same duration, so both finish before the next Update.
			buildStatus = "removeFence"+fencesKol;
			fencesKol = 4;
			StartCoroutine(MoveElementByY(frontFence3, .44f, openSpeed, 0));
			StartCoroutine(MoveElementByY(backFence3, .44f, openSpeed, 0));
		}

		if (buildStatus == "startRemoveFences2")
		{
			buildStatus = "removeFence"+fencesKol;
			if (qFences > 2)
			{
				Destroy(frontFence3.gameObject);
				Destroy(backFence3.gameObject);
			}
			fencesKol = 3;
			StartCoroutine(MoveElementByY(frontFence2, .44f, openSpeed, 0));
			StartCoroutine(MoveElementByY(backFence2, .44f, openSpeed, 0));
		}

		if (buildStatus == "startRemoveFences1")
		{
			buildStatus = "removeLastFence";
			Destroy(frontFence2.gameObject);
			Destroy(backFence2.gameObject);

			StartCoroutine(RemoveLastFence(frontFence1, .44f, openSpeed, 0));
			StartCoroutine(RemoveLastFence(backFence1, .44f, openSpeed, 0));
		}

		if (buildStatus == "startRemoveFences-1")
		{
			buildStatus = "open";
			Destroy(frontFence1.gameObject);
			Destroy(backFence1.gameObject);

			GameObject.Find("levelBuildNumber"+levelNumber).transform.localPosition = new Vector3(0, 0f, 0);
		}
	}

	IEnumerator MoveElementByY(Transform element, float moveAmmount, float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float i = 0.0f;
		// With openSpeed 0.5 the rate is 2, so i reaches 1 after about half a second; the fence
		// slides 0.44 units down while losing 0.015 alpha each frame.
		float rate = 1.0f/time;
		Vector3 startPos = element.localPosition;
		Vector3 endPos = startPos;
		endPos.y -= moveAmmount;
		
		while (i < 1.0) 
		{
			i += Time.deltaTime * rate;
			
			element.localPosition = Vector3.Lerp(startPos, endPos, i);
			element.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, element.GetComponent<SpriteRenderer>().color.a-.015f);
			yield return 0;


		}
		fencesKol--;
		buildStatus = "startRemoveFences"+fencesKol;
	}

	IEnumerator RemoveLastFence(Transform element, float moveAmmount, float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float i = 0.0f;
		float rate = 1.0f/time;
		Vector3 startPos = element.localPosition;
		Vector3 endPos = startPos;
		endPos.y -= moveAmmount;
		
		while (i < 1.0) 
		{
			i += Time.deltaTime * rate;
			
			// Only fades, by 0.025 alpha each frame, for the same half second; the fence itself is
			// destroyed in the startRemoveFences-1 stage.
			element.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, element.GetComponent<SpriteRenderer>().color.a-.025f);
			yield return 0;
			
			
		}
		fencesKol--;
		buildStatus = "startRemoveFences"+fencesKol;
	}
}
