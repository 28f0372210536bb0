using UnityEngine;

/// <summary>
/// "Well done" banner, transparent until startWellDone at the exit door.
/// </summary>
public class WellDoneScript : MonoBehaviour {

	private SpriteRenderer wellDoneSprite;

	void Start () {
		wellDoneSprite = GetComponent<SpriteRenderer>();
		wellDoneSprite.color = new Color(1f, 1f, 1f, 0f);
	}

	public void startWellDone(){
		wellDoneSprite.color = new Color(1f, 1f, 1f, 1f);
	}
}
