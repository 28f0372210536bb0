/*
 * Works the door named doorName for a padlock: openSidedoor untags this pad, hides its sprite and
 * lifts the door to local y 10, while closeSidedoor restores the tag, the sprite and the door
 * position read in Start.
 */
using UnityEngine;

public class PadScript : MonoBehaviour {
	
	public string doorName;
	private Vector3 baseSidedoorPosition;
	private string prevTag;

	private SpriteRenderer padlockSprite;
	public int padLevel = 1;
	
	// Use this for initialization
	void Start () {
		
		prevTag = tag;
		baseSidedoorPosition = GameObject.Find (doorName).transform.position;
		padlockSprite = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void openSidedoor(){
		tag = "Untagged";
		GameObject.Find (doorName).transform.localPosition = new Vector3 (baseSidedoorPosition.x, 10.0f, 0.0f);
		padlockSprite.color = new Color (1, 1, 1, 0);
	}
	
	public void closeSidedoor(){
		tag = prevTag;
		GameObject.Find (doorName).transform.localPosition = baseSidedoorPosition;
		padlockSprite.color = new Color (1, 1, 1, 1);
	}

}
