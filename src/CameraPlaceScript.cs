/*
 * Unity component holding a camera reference, with empty lifecycle methods.
 */
using UnityEngine;


public class CameraPlaceScript : MonoBehaviour {

	public GameObject camera;

	void Start () {
		
	}
	
	void Update () {
		

		
	}
}
