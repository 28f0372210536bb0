using UnityEngine;

/// <summary>
/// One end of a stair pair. isBusy is set on both ends by setBusy while someone is passing through;
/// whereBobToGo is the side Bob left it by, which the detective follows.
/// </summary>
public class StairsScript : MonoBehaviour {

	public Transform exitStair;
	public bool isBusy;

	public string whereBobToGo = "left";
	public string whereToExit = "left";

	public void setBusy(bool busy){
		isBusy = busy;
		// The exit stair gets the same state, so the pair stay in step.
		exitStair.GetComponent<StairsScript>().isBusy = busy;
		if(busy){
			GameObject.Find("BobHero").GetComponent<BobScript>().hideBobIcons();
		}
	}
}
