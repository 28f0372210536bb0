/*
 * Shows a collected money sprite that grows and rises, pauses, then flies to the FlyMoneyGUI
 * object while fading, and banks its amount on arrival. FixedUpdate steps through three states,
 * up, delay and the flight, with deltaColor counting each phase down. setMoney sets the amount,
 * which stays zero until it is called. On arrival the amount is added to levelMoney and passed to
 * the MoneyCounter's setScore, then the object destroys itself.
 */
using UnityEngine;

public class FlyMoneyScript : MonoBehaviour {
	
	private SpriteRenderer moneyColor;
	private Vector3 endPoint;
	private float rastX, rastY;
	private float deltaColor = 1f;
	private float showSpeed = 0.02f;
	
	private float deltaX = 0.2f;
	private float deltaY = 0.2f;
	private float flySpeed = 0.025f;
	
    private string status = "up";
    
	private int money;
	
	MoneyCounterScript moneyText;
	
	void Start () {
		moneyColor = GetComponent<SpriteRenderer>();
		endPoint = GameObject.Find("FlyMoneyGUI").transform.position;
		moneyText = GameObject.Find("MoneyCounter").GetComponent<MoneyCounterScript>();
		if(GlobalGameSettings.SharedInstance.hiResScreen){
		    deltaX *= 2f;
		    deltaY *= 2f;
		}
	}

	void FixedUpdate () {
		if(status == "up"){
		    gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + showSpeed, gameObject.transform.localScale.y + showSpeed, 1);
		    transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
		    // Falling by 0.1 from 1, deltaColor goes below zero after about ten fixed steps,
		    // ending the rise.
		    deltaColor -= 0.1f;
		    if(deltaColor < 0){
		       deltaColor = 1f;
		       status = "delay";
		       
		       // The distance is measured once, from where the rise ended, and the target is not
		       // tracked after this.
		       rastX = Mathf.Abs(endPoint.x - transform.position.x);
			   rastY = Mathf.Abs(endPoint.y - transform.position.y);
			   // Step is flySpeed (2.5%) of the distance, so the flight takes about 40 steps, as
			   // deltaColor does.
			   deltaX = rastX*flySpeed;
			   deltaY = rastY*flySpeed;
		       // These signs point each step toward the target; a target to the left makes deltaX
		       // negative.
		       if(endPoint.x < transform.position.x){
		           deltaX *= -1;
		       }
		       if(endPoint.y < transform.position.y){
		           deltaY *= -1;
		       }
		    }
		}
		else if(status == "delay"){
		    gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + showSpeed, gameObject.transform.localScale.y + showSpeed, 1);
		    deltaColor -= 0.1f;
		    if(deltaColor < 0){
		       deltaColor = 1f;
		       status = "none";
		    }
		}
	    else {
		    // Alpha falls 0.001 per step, so over about 40 steps the sprite only dims to about
		    // 0.96.
		    moneyColor.color = new Color(1, 1, 1, moneyColor.color.a - 0.001f);
		    deltaColor -= flySpeed;
		    transform.position = new Vector3(transform.position.x + deltaX, transform.position.y + deltaY, transform.position.z);
		    if(deltaColor < 0){
		    	// The amount is banked and the sprite destroyed in the same step, so it counts
		    	// once.
		    	GlobalGameSettings.SharedInstance.levelMoney += money;
		    	moneyText.setScore(money);
		        Destroy(gameObject);
		    }
	    }
	}
	
	/// <summary>
	/// Both bonuses are taken from the original amount, not compounded. For example, 100 with a
	/// gold bar coefficient of 0.1 and a more-money coefficient of 0.2 gives 100 + 10 + 20 = 130.
	/// </summary>
	public void setMoney(int amount){
		float a = amount;
		money = amount;
		if(GlobalGameSettings.SharedInstance.checkTrophyInSlots(12)){
		   money += Mathf.RoundToInt( a * GlobalGameSettings.SharedInstance.goldBarCoef);
		}
		
		if(GlobalGameSettings.SharedInstance.skin9LupenMoreMoney){
		   money += Mathf.RoundToInt( a * GlobalGameSettings.SharedInstance.moreMoneyCoef);
		}
	}
	
	/// <summary>
	/// Builds the thousands, hundreds, tens and ones of levelMoney in that order; here digit3 holds
	/// the hundreds and digit2 the tens. For 1205 the digits are 1, 2, 0 and 5, giving "1205". From
	/// 10000 up, the thousands part has two or more digits and the string grows longer.
	/// </summary>
	private string ConvertMoneyToString(){
	   int startMoney = GlobalGameSettings.SharedInstance.levelMoney;
	   string moneyStr = string.Empty;
	   int digit1, digit2, digit3, digit4;
	   
	   digit1 = startMoney / 1000;
	   digit3 = (startMoney - (digit1 * 1000)) / 100;
	   digit2 = (startMoney - (digit1 * 1000 + digit3 * 100)) / 10;
	   digit4 = startMoney - (digit1 * 1000 + digit3 * 100 + digit2 * 10);
		
	   if(digit1 > 0){
	       moneyStr += digit1;
	   }
	   else {
	       moneyStr += "0";
	   }
	   
	   if(digit3 > 0){
	       moneyStr += digit3;
	   }
	   else {
	       moneyStr += "0";
	   }
	   
	   if(digit2 > 0){
	       moneyStr += digit2;
	   }
	   else {
	       moneyStr += "0";
	   }
	   
	   if(digit4 > 0){
	       moneyStr += digit4;
	   }
	   else {
	       moneyStr += "0";
	   }
	   return moneyStr;
	}
}
