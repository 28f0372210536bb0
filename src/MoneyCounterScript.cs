/*
 * Draws a number of up to six digits with six sprite renderers and can animate it counting up.
 * showScore splits the value into decimal digits and hides leading zeros. For the total-money
 * counter, it also shifts the whole object right once for each extra digit shown. setScore raises
 * a target that Update counts toward by 10 per frame, and setScoreAfterRewind restarts that count
 * from zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoneyCounterScript : MonoBehaviour {
	/// <summary>
	/// Indexed by digit value, so entry k must be the sprite for k; showScore indexes it with each
	/// digit and with f, the quotient by 100000.
	/// </summary>
	public List<Sprite> digits = new List<Sprite>();
	private SpriteRenderer mdc1;
	private SpriteRenderer mdc2;
	private SpriteRenderer mdc3;
	private SpriteRenderer mdc4;
	private SpriteRenderer mdc5;
	private SpriteRenderer mdc6;
	private int currentScoreToSpini;
	public int currentScore;
	private bool startSpini;
	public bool isTotalMoneyCounter;
	private Vector3 startPos;
	private float deltaCenterX = 0.08f;
	// Use this for initialization
	void Start () {
		startPos = this.transform.localPosition;
		// Found by fixed scene-wide names, so every instance of this script drives the same six
		// renderers; mdc1 holds the ones digit and mdc6 the hundred-thousands.
		mdc1 = GameObject.Find("mdc1").GetComponent<SpriteRenderer>();
		mdc2 = GameObject.Find("mdc2").GetComponent<SpriteRenderer>();
		mdc3 = GameObject.Find("mdc3").GetComponent<SpriteRenderer>();
		mdc4 = GameObject.Find("mdc4").GetComponent<SpriteRenderer>();
		mdc5 = GameObject.Find("mdc5").GetComponent<SpriteRenderer>();
		mdc6 = GameObject.Find("mdc6").GetComponent<SpriteRenderer>();
		currentScoreToSpini = 0;
		currentScore = 0;
		startSpini = false;
		if (isTotalMoneyCounter) {
			refreshTotalMoney();
		}		
	}
	
	// Update is called once per frame
	void Update () {	
		// Counts up 10 per frame until currentScore passes the target, then shows the exact
		// target. Example: from 0 with target 25 the frames show 10, 20, 30, then 25.
		if (startSpini) {
			if (currentScore > currentScoreToSpini) {
				startSpini = false;
				showScore(currentScoreToSpini);				
			}
			else {
				currentScore+=10;
				showScore(currentScore);
			}	
		}		
	}
	public void refreshTotalMoney() {		
		showScore(GlobalGameSettings.SharedInstance.totalMoney);
	}
	public void hideNumbers(){
		mdc1.color = new Color(1f,1f,1f,0f);
		mdc2.color = new Color(1f,1f,1f,0f);
		mdc3.color = new Color(1f,1f,1f,0f);
		mdc4.color = new Color(1f,1f,1f,0f);
		mdc5.color = new Color(1f,1f,1f,0f);
		mdc6.color = new Color(1f,1f,1f,0f);
	}
	public void setScore(int score){
		// Adds to the target instead of replacing it, so repeated calls accumulate, and the count
		// resumes from the current currentScore.
		currentScoreToSpini += score;
		startSpini = true;
	}
	public void setScoreAfterRewind(int score){
		currentScoreToSpini = 0;
		currentScore = 0;
		setScore(score);
	}
	public void showScore(int score) {
		bool dim = false;		
		// Reset first so the per-digit shifts below start from startPos on every call instead of
		// piling up.
		this.transform.localPosition = startPos;
		int d,c,b,a,e;		
		// score must be non-negative, since a negative digit would be a negative list index.
		// Digits run f (hundred-thousands), e, a, b, c, d (ones); for example 4070 gives f 0, e 0,
		// a 4, b 0, c 7, d 0.
		int f = score / 100000;				
		e = (score - f*100000) / 10000;		
		a = (score - (f*100000+e*10000)) / 1000;		
		b = (score - (f*100000+e*10000+a*1000)) / 100;		
		c = (score - (f*100000+e*10000+a*1000+b*100)) / 10;	
		d = score - (f*100000+ e*10000 +a*1000+b*100+c*10);		
		// The ones digit is always shown, so 0 displays as a single 0.
		mdc1.color = new Color(1f,1f,1f,1f);
		// dim turns true at the first non-zero digit from the left, and every lower digit shows
		// after that, zeros included. For 4070, mdc6 and mdc5 hide while mdc4, mdc3 and mdc2 show.
		// With isTotalMoneyCounter the object then sits 3 × 0.08 = 0.24 right of startPos, with z
		// set to 10.
		if (f == 0) {
			mdc6.color = new Color(1f,1f,1f,0f);
		}
		else {
			if (isTotalMoneyCounter) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);
			}
			mdc6.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (e == 0 && !dim) {
			mdc5.color = new Color(1f,1f,1f,0f);
		}
		else {
			if (isTotalMoneyCounter) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);	
			}	
			mdc5.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (a == 0 && !dim) {
			mdc4.color = new Color(1f,1f,1f,0f);
		}
		else {
			if (isTotalMoneyCounter) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);		
			}
			mdc4.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (b == 0 && !dim) {
			mdc3.color = new Color(1f,1f,1f,0f);
		}
		else {
			if (isTotalMoneyCounter) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);				
			}
			mdc3.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (c == 0 && !dim) {
			mdc2.color = new Color(1f,1f,1f,0f);
		}
		else {
			if (isTotalMoneyCounter) {
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);	
			}
			mdc2.color = new Color(1f,1f,1f,1f);
			dim = true;
		}	
		mdc6.sprite = digits[f];
		mdc5.sprite = digits[e];
		mdc4.sprite = digits[a];
		mdc3.sprite = digits[b];
		mdc2.sprite = digits[c];
		mdc1.sprite = digits[d];
	}
}
