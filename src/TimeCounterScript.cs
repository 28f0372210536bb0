using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level countdown from levelsTime (trainingLevelTime in Level0), shown as minutes and seconds with
/// the digit sprites tdc4 tdc3 (minutes) and tdc2 tdc1 (seconds). It stops at 0 and while the game
/// is over.
/// </summary>
public class TimeCounterScript : MonoBehaviour {
	/// <summary>
	/// digits must hold ten sprites, indexed 0 to 9.
	/// </summary>
	public List<Sprite> digits = new List<Sprite>();
	public int trainingLevelTime = 120;
	private SpriteRenderer tdc1;
	private SpriteRenderer tdc2;
	private SpriteRenderer tdc3;
	private SpriteRenderer tdc4;
	private int seconds;
	private float secondTimer;

	void Start () {
		tdc1 = GameObject.Find("tdc1").GetComponent<SpriteRenderer>();
		tdc2 = GameObject.Find("tdc2").GetComponent<SpriteRenderer>();
		tdc3 = GameObject.Find("tdc3").GetComponent<SpriteRenderer>();
		tdc4 = GameObject.Find("tdc4").GetComponent<SpriteRenderer>();
		// levelsTime is indexed by currentLevelNumber - 1, so the training level (number 0) has its
		// own time.
		if(GlobalGameSettings.SharedInstance.currentLevelNumber > 0){
			setTimer(GlobalGameSettings.SharedInstance.levelsTime[GlobalGameSettings.SharedInstance.currentLevelNumber - 1]);
		}else{
			setTimer(trainingLevelTime);
		}
	}

	void Update () {
		if(seconds > 0 && !GlobalGameSettings.SharedInstance.gameover){
			secondTimer += Time.deltaTime;
			if(secondTimer >= 1f){
				secondTimer -= 1f;
				seconds--;
				showTime();
			}
		}
	}

	public int getSeconds(){
		return seconds;
	}

	public void setTimer(int sec){
		seconds = sec;
		secondTimer = 0f;
		showTime();
	}

	/// <summary>
	/// 125 seconds shows as 02 05. Up to 99 minutes fit.
	/// </summary>
	private void showTime(){
		int minutes = seconds / 60;
		int sec = seconds - minutes * 60;
		tdc4.sprite = digits[minutes / 10];
		tdc3.sprite = digits[minutes - (minutes / 10) * 10];
		tdc2.sprite = digits[sec / 10];
		tdc1.sprite = digits[sec - (sec / 10) * 10];
	}
}
