/*
 * Shows the trophy for the current scene. It rises and grows, pauses, then flies to a fixed point
 * while shrinking to about half size, and stays there. Start picks a sprite from trophies by scene
 * name, and for the France levels it also records the trophy number in the global settings. Update
 * runs the states up, delay and fly, and ends in installed, where nothing moves any more.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyTrophyScript : MonoBehaviour {
	
	/// <summary>
	/// The list is indexed by trophy number; Level0 and Russia1 use 14 and 15, so it needs at least
	/// 16 entries.
	/// </summary>
	public List <Sprite> trophies = new List<Sprite>();
	private SpriteRenderer moneyColor;
	private Vector3 endPoint;
	private float rastX, rastY;
	private float deltaColor = 1f;
	private float showSpeed = 0.02f;
	
	private float deltaScale = 1f;
	private float scaleSpeed = 0.02f;
	
	private float deltaX = 0.2f;
	private float deltaY = 0.2f;
	
    private string status = "up";
    
	void Start () {
		moneyColor = GetComponent<SpriteRenderer>();
		// The fixed world point the trophy flies to.
		endPoint = new Vector3(-0.98f, 3.52f, 0f);
		// Level0 and Russia1 set only the sprite, leaving currentLevelTrophy as it was.
		if(Application.loadedLevelName == "Level0")
		{
		    moneyColor.sprite = trophies[14];
		}
		if(Application.loadedLevelName == "Russia1")
		{
		    moneyColor.sprite = trophies[15];
		}
		// France1 to France13 use the same number for the sprite index and for currentLevelTrophy.
		if(Application.loadedLevelName == "France1")
		{
		    moneyColor.sprite = trophies[1];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 1;
		}
		if(Application.loadedLevelName == "France2")
		{
		    moneyColor.sprite = trophies[2];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 2;
		}
		if(Application.loadedLevelName == "France3")
		{
		    moneyColor.sprite = trophies[3];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 3;
		}
		if(Application.loadedLevelName == "France4")
		{
		    moneyColor.sprite = trophies[4];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 4;
		}
		if(Application.loadedLevelName == "France5")
		{
		    moneyColor.sprite = trophies[5];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 5;
		}
		if(Application.loadedLevelName == "France6")
		{
		    moneyColor.sprite = trophies[6];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 6;
		}
		if(Application.loadedLevelName == "France7")
		{
		    moneyColor.sprite = trophies[7];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 7;
		}
		if(Application.loadedLevelName == "France8")
		{
		    moneyColor.sprite = trophies[8];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 8;
		}
		if(Application.loadedLevelName == "France9")
		{
		    moneyColor.sprite = trophies[9];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 9;
		}
		if(Application.loadedLevelName == "France10")
		{
		    moneyColor.sprite = trophies[10];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 10;
		}
		if(Application.loadedLevelName == "France11")
		{
		    moneyColor.sprite = trophies[11];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 11;
		}
		if(Application.loadedLevelName == "France12")
		{
		    moneyColor.sprite = trophies[12];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 12;
		}
		if(Application.loadedLevelName == "France13")
		{
		    moneyColor.sprite = trophies[13];
		    GlobalGameSettings.SharedInstance.currentLevelTrophy = 13;
		}
		if(GlobalGameSettings.SharedInstance.hiResScreen){
		    deltaX *= 2f;
		    deltaY *= 2f;
		}
	}
	
	void Update () {
	   if(status == "up"){
		   transform.position = new Vector3(transform.position.x, transform.position.y + 0.015f, transform.position.z);
		   gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + scaleSpeed, gameObject.transform.localScale.y + scaleSpeed, 1);
		   // deltaScale starts at 1 and gains 0.02 per frame, so the rise lasts about 35 frames
		   // until it passes 1.7. Over that time the trophy climbs about 0.5 and its scale grows
		   // by about 0.7.
		   deltaScale += scaleSpeed;
		   if(deltaScale > 1.7f){
		      deltaColor = 1f;
		      status = "delay";
		      rastX = Mathf.Abs(endPoint.x - transform.position.x);
		      rastY = Mathf.Abs(endPoint.y - transform.position.y);
		      // Each fly step is 2.5% of the measured distance, so about 40 steps reach the
		      // target.
		      deltaX = rastX*0.025f;
		      deltaY = rastY*0.025f;
		      if(endPoint.x < transform.position.x){
		          deltaX *= -1;
		      }
		      if(endPoint.y < transform.position.y){
		          deltaY *= -1;
		      }		      
		   }
	   }
	   else if(status == "delay"){
	       // At 0.1 per frame from 1, the pause lasts about ten frames.
	       deltaColor -= 0.1f;
	       if(deltaColor < 0){
	           deltaColor = 1f;
	           status = "fly";
	       }
	   }
	   else if(status == "fly"){
	       // Each axis shrinks by 0.02 per frame only while it is above 0.5, so it settles at or
	       // just below 0.5.
	       if(gameObject.transform.localScale.x > 0.5f){
		      gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - scaleSpeed, gameObject.transform.localScale.y, 1);
		   }
		   if(gameObject.transform.localScale.y > 0.5f){
		      gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y - scaleSpeed, 1);
		   }
	       
           transform.position = new Vector3(transform.position.x + deltaX, transform.position.y + deltaY, transform.position.z);
           // Arrival needs both axes within 0.02. The position then snaps to endPoint and the
           // state leaves fly, so later frames change nothing.
           if(Mathf.Abs(transform.position.x - endPoint.x) < 0.02f){
           	  if(Mathf.Abs(transform.position.y - endPoint.y) < 0.02f){
           	 	 if(status != "installed"){
           	     	  transform.position = endPoint;
           	     	  status = "installed";
           	      }
           	  }
           }
	   }
	}
}
