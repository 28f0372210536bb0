using UnityEngine;

/// <summary>
/// Mobile control marker: showCross puts it where the tap sent Bob, hideCross makes it transparent
/// once he gets there or stops.
/// </summary>
public class CrossScript : MonoBehaviour {

	private SpriteRenderer crossSprite;

	void Start () {
		crossSprite = GetComponent<SpriteRenderer>();
		hideCross();
	}

	public void showCross(Vector3 point){
		transform.position = new Vector3(point.x, point.y, transform.position.z);
		crossSprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void hideCross(){
		crossSprite.color = new Color(1f, 1f, 1f, 0f);
	}
}
