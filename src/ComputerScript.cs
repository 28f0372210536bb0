using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Computer screen showing a door's code; the arrow keys (in BobScript) or, in mobile control,
/// the close button close it.
/// </summary>
public class ComputerScript : MonoBehaviour {

	private RaycastHit2D hit;

	private Vector3 inputPos;
	private Vector3 mousePos;
	private Camera guiCamera;
	public LayerMask layerMask = -1;

	private BobScript bob;

	// Use this for initialization
	void Start () {

		if (!GlobalGameSettings.SharedInstance.mobileControl) {
			Destroy (GameObject.Find ("closeComputer"));
		}

		guiCamera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (GlobalGameSettings.SharedInstance.gameover) {
			Destroy(gameObject);
		}

		mousePos = GetInputPosition ();
		inputPos = guiCamera.ScreenToWorldPoint (mousePos);
		inputPos.z = 0f;

		hit = Physics2D.Raycast (inputPos, new Vector2 (0.0f, 0.0f), 1.5f, layerMask);

		if (HasInput () && hit.collider != null) {
			if (hit.collider.name == "closeComputer") {
				bob.UnFreezeBob (false);
				Destroy (gameObject);
			}
		}
	}

	/// <summary>
	/// doorName must name a scene object with a DoorScript; the screen shows that door's code.
	/// </summary>
	public void addDoorCode(string doorName, bool withoutTip){

		if (withoutTip) {
			Destroy (GameObject.Find ("computerTip"));
		}

		GameObject.Find ("ComputerText").GetComponent<Text> ().text = GameObject.Find (doorName).GetComponent<DoorScript> ().getDoorCode ();
	}

	private bool HasInput(){
		return Input.GetMouseButtonDown(0);
	}

	private Vector3 GetInputPosition(){
		return Input.mousePosition;
	}

}
