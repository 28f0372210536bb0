using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hacker kit screen: cracks the door's code one digit every digitTime seconds, then opens the
/// door, frees Bob and closes.
/// </summary>
public class HackerKitScript : MonoBehaviour {

	private Text hackerText;

	private string door_name;
	private string doorCode;

	private int crackedDigits;
	private float digitTime = 0.5f;
	private float timer;

	private BobScript bob;

	// Use this for initialization
	void Start () {

		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();
		hackerText = GameObject.Find ("HackerText").GetComponent<Text> ();
		timer = digitTime;
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalGameSettings.SharedInstance.gameover) {
			Destroy(gameObject);
		}

		// Digits not cracked yet show as stars. After the last digit the code stays on screen for
		// one more digitTime before the door opens.
		hackerText.text = doorCode.Substring (0, crackedDigits) + "****".Substring (crackedDigits);

		timer -= Time.deltaTime;
		if (timer <= 0.0f) {
			timer = digitTime;
			if (crackedDigits < 4) {
				crackedDigits++;
			} else {
				GameObject.Find (door_name).GetComponent<DoorScript> ().openDoor ();
				bob.UnFreezeBob (true);
				Destroy (gameObject);
			}
		}
	}

	/// <summary>
	/// doorName must name a scene object with a DoorScript (the hacker door itself).
	/// </summary>
	public void addDoorName(string doorName, bool withoutTip){

		door_name = doorName;
		doorCode = GameObject.Find (doorName).GetComponent<DoorScript> ().getDoorCode ();

		if (withoutTip) {
			Destroy (GameObject.Find ("hackerKitTip"));
		}
	}

}
