using UnityEngine;

/// <summary>
/// Wiring puzzle of an electrics panel: tap a wire end, then the socket of the same colour. When
/// every wire is plugged in the laser is moved away, the panel opens and the screen closes; the
/// close button gives up. The builder skin plays it with two wires instead of three.
/// </summary>
public class WiresScript : MonoBehaviour {

	private RaycastHit2D hit;

	private Vector3 inputPos;
	private Vector3 mousePos;
	private Camera guiCamera;
	public LayerMask layerMask = -1;

	private int wiresCount = 3;
	private int pluggedCount;
	private bool[] plugged = new bool[4];
	// 0 while no wire end is picked, otherwise the number of the picked wire.
	private int selectedWire;

	private string laser_name;
	private string panel_name;

	private BobScript bob;

	// Use this for initialization
	void Start () {

		guiCamera = GameObject.Find ("MainCamera").GetComponent<Camera> ();
		bob = GameObject.Find ("BobHero").GetComponent<BobScript> ();

		if (GlobalGameSettings.SharedInstance.skin13BuilderElectricEasy) {
			wiresCount = 2;
			Destroy (GameObject.Find ("wireEnd3"));
			Destroy (GameObject.Find ("wireSocket3"));
		}

		// The sockets swap places, so the colours, not the order, tell which socket takes which
		// wire.
		for (int i = 1; i <= wiresCount; i++) {
			Transform socket = GameObject.Find ("wireSocket" + i).transform;
			Transform other = GameObject.Find ("wireSocket" + UnityEngine.Random.Range (1, wiresCount + 1)).transform;
			Vector3 socketPos = socket.localPosition;
			socket.localPosition = other.localPosition;
			other.localPosition = socketPos;
		}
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

			if (hit.collider.name == "closeWires") {
				bob.UnFreezeBob (false);
				Destroy (gameObject);
				return;
			}

			for (int n = 1; n <= wiresCount; n++) {
				if (hit.collider.name == "wireEnd" + n && !plugged[n]) {
					selectWire (n);
				} else if (hit.collider.name == "wireSocket" + n && selectedWire > 0) {
					plugWire (n);
				}
			}
		}

		if (pluggedCount == wiresCount) {
			// The laser goes up out of the level; PanelScript.backMessage puts it back on rewind.
			Transform laser = GameObject.Find (laser_name).transform;
			laser.position = new Vector3 (laser.position.x, 10.0f, 0.0f);
			GameObject.Find (panel_name).GetComponent<PanelScript> ().openPanel ();

			bob.UnFreezeBob (true);
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// laserName must name the laser object, panelName the panel with a PanelScript.
	/// </summary>
	public void addLaserName(string laserName, string panelName, bool withoutTip){

		laser_name = laserName;
		panel_name = panelName;

		if (withoutTip) {
			Destroy (GameObject.Find ("wiresTip"));
		}
	}

	// The picked wire end is shown a little larger.
	private void selectWire(int n){
		if (selectedWire > 0) {
			GameObject.Find ("wireEnd" + selectedWire).transform.localScale = new Vector3 (1, 1, 1);
		}
		selectedWire = n;
		GameObject.Find ("wireEnd" + n).transform.localScale = new Vector3 (1.2f, 1.2f, 1);
	}

	// The right socket takes the wire end onto itself; a wrong one drops the picked wire.
	private void plugWire(int n){
		Transform wireEnd = GameObject.Find ("wireEnd" + selectedWire).transform;
		wireEnd.localScale = new Vector3 (1, 1, 1);

		if (n == selectedWire) {
			wireEnd.position = GameObject.Find ("wireSocket" + n).transform.position;
			plugged[n] = true;
			pluggedCount++;
			GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript> ().playSound ("lockDoneSound");
		} else {
			GameObject.Find ("topBar").GetComponent<SoundsCollectionsScript> ().playSound ("lockFailSound");
		}
		selectedWire = 0;
	}

	private bool HasInput(){
		return Input.GetMouseButtonDown(0);
	}

	private Vector3 GetInputPosition(){
		return Input.mousePosition;
	}

}
