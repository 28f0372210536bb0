using UnityEngine;

/// <summary>
/// A stash Bob can search. Every stash holding money counts into the level's hidden_stash, which
/// ScreensInput sets back to 0 in Awake.
/// </summary>
public class HiddenMoneyScript : MonoBehaviour {

	public int moneyAmount;

	void Start () {
		if(moneyAmount > 0){
			GlobalGameSettings.SharedInstance.hidden_stash++;
		}
	}
}
