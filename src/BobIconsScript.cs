using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hint icon over Bob's head: showIcon(n) shows icons[n], hideIcon makes it transparent. It follows
/// BobHero every frame.
/// </summary>
public class BobIconsScript : MonoBehaviour {

	/// <summary>
	/// Indexed by icon number, so entries 1 to 13 are used.
	/// </summary>
	public List<Sprite> icons = new List<Sprite>();
	public float heightOverBob = 1.1f;

	private SpriteRenderer iconSprite;
	private Transform bob;

	void Start () {
		iconSprite = GetComponent<SpriteRenderer>();
		bob = GameObject.Find("BobHero").transform;
		hideIcon();
	}

	void Update () {
		transform.position = new Vector3(bob.position.x, bob.position.y + heightOverBob, transform.position.z);
	}

	public void showIcon(int iconNumber){
		iconSprite.sprite = icons[iconNumber];
		iconSprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void hideIcon(){
		iconSprite.color = new Color(1f, 1f, 1f, 0f);
	}
}
