using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial tip board: ShowTip(n) shows tips[n] (0 to 14), HideTip makes it transparent.
/// </summary>
public class TipsMachineScript : MonoBehaviour {

	public List<Sprite> tips = new List<Sprite>();

	private SpriteRenderer tipSprite;

	void Start () {
		tipSprite = GetComponent<SpriteRenderer>();
		HideTip();
	}

	public void ShowTip(int tipNumber){
		tipSprite.sprite = tips[tipNumber];
		tipSprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void HideTip(){
		tipSprite.color = new Color(1f, 1f, 1f, 0f);
	}
}
