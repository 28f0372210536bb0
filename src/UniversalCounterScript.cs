using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The six-digit display of the money counter for any number. Its digit sprites are the objects
/// digitsName + place, place 1 (ones) to 6 (hundred-thousands); leading zeros are hidden.
/// </summary>
public class UniversalCounterScript : MonoBehaviour {
	/// <summary>
	/// digits must hold ten sprites, indexed 0 to 9.
	/// </summary>
	public List<Sprite> digits = new List<Sprite>();
	public string digitsName;
	/// <summary>
	/// When set, Start shows the daily money bonus waiting to be taken.
	/// </summary>
	public bool isDailyBonusCounter;
	private SpriteRenderer[] places = new SpriteRenderer[6];
	private Vector3 startPos;
	private float deltaCenterX = 0.1f;

	// Use this for initialization
	void Start () {
		startPos = this.transform.localPosition;
		for (int i = 0; i < 6; i++) {
			places[i] = GameObject.Find(digitsName+(i+1)).GetComponent<SpriteRenderer>();
		}
		if (isDailyBonusCounter) {
			showScore(GlobalGameSettings.SharedInstance.dailyMoneyBonus);
		}
	}

	/// <summary>
	/// Shows score from 0 to 999999, shifting the counter right by deltaCenterX for each visible
	/// digit above the ones.
	/// </summary>
	public void showScore(int score) {
		bool dim = false;
		this.transform.localPosition = startPos;
		int divider = 100000;
		for (int i = 5; i >= 0; i--) {
			int digit = (score / divider) % 10;
			if (digit == 0 && !dim && i > 0) {
				places[i].color = new Color(1f,1f,1f,0f);
			}
			else {
				if (i > 0) {
					this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,this.transform.localPosition.z);
				}
				places[i].color = new Color(1f,1f,1f,1f);
				dim = true;
			}
			places[i].sprite = digits[digit];
			divider = divider / 10;
		}
	}
}
