/*
 * Moves a grate between two heights. Start records the open local position and sets the closed one
 * closeDistance lower. closeGrate and openGrate only set a status, and Update then moves the grate
 * at moveSpeed units per second. With the defaults, closing takes 1 / 2 = 0.5 seconds.
 */
using UnityEngine;

/// <summary>
/// Grate that drops by closeDistance when the alert door opens and slides back up on openGrate.
/// </summary>
public class GrateScript : MonoBehaviour {

	public float closeDistance = 1.0f;
	private float moveSpeed = 2.0f;
	private Vector3 openPosition;
	private Vector3 closedPosition;
	/// <summary>
	/// A new call can reverse the grate midway, because each move starts from its current position.
	/// </summary>
	private string grateStatus = "open";

	void Start () {
		openPosition = transform.localPosition;
		closedPosition = new Vector3(openPosition.x, openPosition.y - closeDistance, openPosition.z);
	}

	void Update () {
		if(grateStatus == "closing"){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - moveSpeed * Time.deltaTime, transform.localPosition.z);
			// Snapping to the end point removes any overshoot from a long frame before the status
			// changes.
			if(transform.localPosition.y <= closedPosition.y){
				transform.localPosition = closedPosition;
				grateStatus = "closed";
			}
		}
		if(grateStatus == "opening"){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + moveSpeed * Time.deltaTime, transform.localPosition.z);
			if(transform.localPosition.y >= openPosition.y){
				transform.localPosition = openPosition;
				grateStatus = "open";
			}
		}
	}

	public void closeGrate(){
		grateStatus = "closing";
	}

	public void openGrate(){
		grateStatus = "opening";
	}
}
