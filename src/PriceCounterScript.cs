/*
 * Shows a shop price with six digit renderers chosen by gameobjectNameNumber, using the same digit
 * split and count-up as the money counter. Start picks the price source: numbers below 12 read
 * gadgetsPrice, 12 and 13 read the trophy slot prices. For numbers below 12, the digits are then
 * hidden when the item is already owned or placed in a gadget slot. That hide takes effect only
 * because it runs after showScore has set the colours.
 */
using UnityEngine;
using System.Collections.Generic;

public class PriceCounterScript : MonoBehaviour {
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
	/// <summary>
	/// Picks both the renderers, gpc&lt;N&gt;1 to gpc&lt;N&gt;6, and the price source; for example
	/// 3 uses gpc31 to gpc36 and gadgetsPrice[3].
	/// </summary>
	public int gameobjectNameNumber;
	private Vector3 startPos;
	private float deltaCenterX = 0.1f;
	// Use this for initialization
	void Start () {
		startPos = this.transform.localPosition;
		mdc1 = GameObject.Find("gpc"+gameobjectNameNumber+"1").GetComponent<SpriteRenderer>();
		mdc2 = GameObject.Find("gpc"+gameobjectNameNumber+"2").GetComponent<SpriteRenderer>();
		mdc3 = GameObject.Find("gpc"+gameobjectNameNumber+"3").GetComponent<SpriteRenderer>();
		mdc4 = GameObject.Find("gpc"+gameobjectNameNumber+"4").GetComponent<SpriteRenderer>();
		mdc5 = GameObject.Find("gpc"+gameobjectNameNumber+"5").GetComponent<SpriteRenderer>();
		mdc6 = GameObject.Find("gpc"+gameobjectNameNumber+"6").GetComponent<SpriteRenderer>();
		if (gameobjectNameNumber < 12) {
			showScore(GlobalGameSettings.SharedInstance.gadgetsPrice[gameobjectNameNumber]);
		}
		// Numbers of 14 and above match neither branch here, so Start shows no price for them.
		if (gameobjectNameNumber >= 12) {
			if (gameobjectNameNumber == 12) {
				showScore(GlobalGameSettings.SharedInstance.trophySlotPrice2);
			}
			if (gameobjectNameNumber == 13) {
				showScore(GlobalGameSettings.SharedInstance.trophySlotPrice3);			
			}	
		}		
		else {
			// Entry 0 hides its price while gadgetSlots[2] is 0 or more. Other entries track
			// gadget N at gadgets[N-1], and their price hides when that is 1 or when N is in any
			// of the three slots.
			if (gameobjectNameNumber == 0) {
				if (GlobalGameSettings.SharedInstance.gadgetSlots[2] >= 0) {
					hideNumbers();				
				}				
			}
			else {
				if (GlobalGameSettings.SharedInstance.gadgets[gameobjectNameNumber - 1] == 1) {
					hideNumbers();				
				}
				if (GlobalGameSettings.SharedInstance.gadgetSlots[0] == gameobjectNameNumber || GlobalGameSettings.SharedInstance.gadgetSlots[1] ==  gameobjectNameNumber || GlobalGameSettings.SharedInstance.gadgetSlots[2] == gameobjectNameNumber) {
					hideNumbers();					
				}			
			}
		}
		// The count-up state is reset after the first display, which does not use it.
		currentScoreToSpini = 0;
		currentScore = 0;
		startSpini = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Same count-up as the money counter: 10 per frame toward the accumulated target, then the
		// exact target.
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
	public void hideNumbers(){
		mdc1.color = new Color(1f,1f,1f,0f);
		mdc2.color = new Color(1f,1f,1f,0f);
		mdc3.color = new Color(1f,1f,1f,0f);
		mdc4.color = new Color(1f,1f,1f,0f);
		mdc5.color = new Color(1f,1f,1f,0f);
		mdc6.color = new Color(1f,1f,1f,0f);
	}
	public void setScore(int score){
		currentScoreToSpini += score;
		startSpini = true;
	}
	/// <summary>
	/// Unlike the money counter, this never sets mdc1's colour, so the ones digit keeps whatever
	/// colour it had, including after hideNumbers.
	/// </summary>
	public void showScore(int score) {
		bool dim = false;		
		this.transform.localPosition = startPos;
		int d,c,b,a,e;		
		int f = score / 100000;				
		e = (score - f*100000) / 10000;		
		a = (score - (f*100000+e*10000)) / 1000;		
		b = (score - (f*100000+e*10000+a*1000)) / 100;		
		c = (score - (f*100000+e*10000+a*1000+b*100)) / 10;	
		d = score - (f*100000+ e*10000 +a*1000+b*100+c*10);		
		if (f == 0) {
			mdc6.color = new Color(1f,1f,1f,0f);
		}
		else {
			mdc6.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (e == 0 && !dim) {
			mdc5.color = new Color(1f,1f,1f,0f);
		}
		else {
			// Every shown digit from e down moves the object right by 0.1 from startPos, and the f
			// digit adds no shift. Example: 350 shows mdc3 and mdc2 and shifts 0.2; 150000 shows e
			// through c and shifts 0.4.
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);					
			mdc5.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (a == 0 && !dim) {
			mdc4.color = new Color(1f,1f,1f,0f);
		}
		else {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);					
			mdc4.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (b == 0 && !dim) {
			mdc3.color = new Color(1f,1f,1f,0f);
		}
		else {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);					
			mdc3.color = new Color(1f,1f,1f,1f);
			dim = true;
		}
		if (c == 0 && !dim) {
			mdc2.color = new Color(1f,1f,1f,0f);
		}
		else {
			this.transform.localPosition = new Vector3(this.transform.localPosition.x + deltaCenterX,this.transform.localPosition.y,10);					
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
