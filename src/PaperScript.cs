using UnityEngine;

public class PaperScript : MonoBehaviour {

	public string doorName;
	public string stairName;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Destroying a door-tagged paper unlocks its stair; the null check skips a stair that no
	/// longer exists.
	/// </summary>
	void OnDestroy(){
		if (GameObject.Find (stairName) != null) {
			if (tag == "HackerDoors" || tag == "Doors") {
				GameObject.Find (stairName).tag = "Stairs";
			}
		}
	}
}
