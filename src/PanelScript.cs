/*
 * Panel linked by name to the object doorName: openPanel shifts it 0.15 right, shows
 * openPanelSprite and untags it, and removeMessage marks it used and untags both it and
 * messageWithCode. backMessage clears isUsed and restores the tag from Start. For an "Electrics"
 * panel it also restores the first sprite and the linked object's recorded position; otherwise it
 * gives messageWithCode back its "Messages" tag.
 */
using UnityEngine;

public class PanelScript : MonoBehaviour {
	
	public string doorName;
	
	public bool isUsed;
	public Sprite openPanelSprite;
	public Transform messageWithCode;
	
	private string prevTag;
	private Sprite prevSprite;

	private Vector3 laserLinePosition;
	
	// Use this for initialization
	void Start () {
		
		prevTag = tag;
		prevSprite = GetComponent<SpriteRenderer>().sprite;

		// Only "Electrics" panels record this, the only case in which backMessage uses it.
		if (prevTag == "Electrics") {
			laserLinePosition = GameObject.Find (doorName).transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void openPanel(){
		transform.localPosition = new Vector3(transform.localPosition.x + 0.15f, transform.localPosition.y, transform.localPosition.z);
		GetComponent<SpriteRenderer>().sprite = openPanelSprite;
		tag = "Untagged";
	}

	public void removeMessage(){
		isUsed = true;
		tag = "Untagged";
		messageWithCode.tag = "Untagged";
	}
	
	public void backMessage(){
		
		isUsed = false;
		tag = prevTag;

		if (prevTag == "Electrics") {
			GetComponent<SpriteRenderer>().sprite = prevSprite;
			GameObject.Find (doorName).transform.position = laserLinePosition;
		} else {
			messageWithCode.tag = "Messages";
		}

	}
}
