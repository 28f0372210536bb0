using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger on the detective's way (tag "remove_by_detective"): openDoors opens the code or hacker
/// doors (DoorScript) and padlocked side doors (PadScript) named in doorNames, so he can follow Bob
/// through them. Each opening is recorded for the rewind as Bob's own openings are.
/// </summary>
public class RemoveDetectivePoint : MonoBehaviour {

	public List<string> doorNames = new List<string>();

	public void openDoors(){
		BobScript bob = GameObject.Find("BobHero").GetComponent<BobScript>();
		foreach (string doorName in doorNames) {
			GameObject door = GameObject.Find(doorName);
			// An opened door or pad is "Untagged", so one Bob already opened is left alone.
			if(door.tag != "Untagged"){
				bob.writeEventForRewind(doorName, door.tag);
				if(door.GetComponent<DoorScript>() != null){
					door.GetComponent<DoorScript>().openDoor();
				}else{
					door.GetComponent<PadScript>().openSidedoor();
				}
			}
		}
	}
}
