using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score panel of the level complete screen: the level's money counts up, then the time left on
/// the level's countdown, then GetStars reveals the stars. showTotal shows the figures at once.
/// </summary>
public class TVScoreScript : MonoBehaviour {

	public bool showTotal;

	private Text moneyText;
	private Text timeText;

	private string status = "money";
	private float timer;
	private float countTime = 1.0f;

	private int money;
	private int seconds;

	// Use this for initialization
	void Start () {

		moneyText = GameObject.Find ("tvMoneyText").GetComponent<Text> ();
		timeText = GameObject.Find ("tvTimeText").GetComponent<Text> ();

		money = GlobalGameSettings.SharedInstance.levelMoney;
		seconds = GlobalGameSettings.SharedInstance.currentLevelTime;

		moneyText.text = "0";
		timeText.text = formatTime (0);
	}
	
	// Update is called once per frame
	void Update () {

		// showTotal is set just after the panel is made, so it is read here rather than in Start.
		if (showTotal && status != "stars") {
			moneyText.text = "" + money;
			timeText.text = formatTime (seconds);
			GetComponent<GetStars> ().startShow ();
			status = "stars";
		}

		// Each figure counts up from zero over countTime seconds.
		if (status == "money") {
			timer += Time.deltaTime;
			if (timer >= countTime) {
				moneyText.text = "" + money;
				timer = 0.0f;
				status = "time";
			} else {
				moneyText.text = "" + (int)(money * timer / countTime);
			}
		} else if (status == "time") {
			timer += Time.deltaTime;
			if (timer >= countTime) {
				timeText.text = formatTime (seconds);
				GetComponent<GetStars> ().startShow ();
				status = "stars";
			} else {
				timeText.text = formatTime ((int)(seconds * timer / countTime));
			}
		}
	}

	// 75 seconds show as "1:15".
	private string formatTime(int time){
		return (time / 60) + ":" + (time % 60).ToString ("00");
	}

}
