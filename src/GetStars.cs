/*
 * Shows the stars a level earned in two places. When the loaded scene is "LevelMap", Start swaps
 * in the full-star sprite on up to three map stars, based on the saved star count for levelNumber.
 * On other screens nothing runs until startShow is called. startShow looks up the three "tvStar"
 * Spine animations and moves status out of "wait". Update then plays each star's "action"
 * animation and sound one after another, 0.3 s apart, stopping after currentLevelStars stars.
 */
using UnityEngine;
using Spine.Unity;

public class GetStars : MonoBehaviour {
	public Sprite starFull;
	
	public AudioClip star1;
	public AudioClip star2;
	public AudioClip star3;
	
	/// <summary>
	/// Holds "wait", "star1", "star2" or "star3". Only startShow moves it out of "wait", and it
	/// assigns the three animations first, so Update never reaches a null animation.
	/// </summary>
	private string status = "wait";
	
	private float timer;
	private float starShowSpeed = 0.3f;
	public int levelNumber;
	
	private SkeletonAnimation star1Anim;
	private SkeletonAnimation star2Anim;
	private SkeletonAnimation star3Anim;
	
	private void Start () {
		// Makes the first star wait a full interval after startShow, just like the later stars.
		timer = starShowSpeed;
		
		if(Application.loadedLevelName == "LevelMap")
		{
			// levelNumber is 1-based, so level 3 reads index 2. With 2 stars, the objects
			// "mapStar13" and "mapStar23" get starFull and "mapStar33" keeps its sprite.
			if(GlobalGameSettings.SharedInstance.levels[levelNumber-1] >= 1)
			{
				if(GlobalGameSettings.SharedInstance.levelsStars[levelNumber-1] > 0)
				{
					GameObject.Find("mapStar1"+levelNumber).GetComponent<SpriteRenderer>().sprite = starFull;
				}
				if(GlobalGameSettings.SharedInstance.levelsStars[levelNumber-1] > 1)
				{
					GameObject.Find("mapStar2"+levelNumber).GetComponent<SpriteRenderer>().sprite = starFull;
				}
				if(GlobalGameSettings.SharedInstance.levelsStars[levelNumber-1] > 2)
				{
					GameObject.Find("mapStar3"+levelNumber).GetComponent<SpriteRenderer>().sprite = starFull;
				}
			}
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if(status == "star1")
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				timer = starShowSpeed;
				// Decides whether the chain goes on. With currentLevelStars = 2, star1 moves to
				// "star2", star2 falls back to "wait", and the third star never plays.
				if(GlobalGameSettings.SharedInstance.currentLevelStars > 1)
				{
					status = "star2";
				}
				else
				{
					status = "wait";
				}
				star1Anim.AnimationName = "action";
				GetComponent<AudioSource>().PlayOneShot(star1);
			}
		}
		
		// These are separate ifs, not else-ifs. On the frame star1 fires, this block also runs and
		// takes that frame's deltaTime off the freshly reset timer.
		if(status == "star2")
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				timer = starShowSpeed;
				if(GlobalGameSettings.SharedInstance.currentLevelStars > 2)
				{
					status = "star3";
				}
				else
				{
					status = "wait";
				}
				star2Anim.AnimationName = "action";
				GetComponent<AudioSource>().PlayOneShot(star2);
			}
		}
		
		if(status == "star3")
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				timer = starShowSpeed;
				status = "wait";
				star3Anim.AnimationName = "action";
				GetComponent<AudioSource>().PlayOneShot(star3);
			}
		}
	}
	
	public void startShow()
	{
		star1Anim = GameObject.Find("tvStar1").GetComponent<SkeletonAnimation>();
		star2Anim = GameObject.Find("tvStar2").GetComponent<SkeletonAnimation>();
		star3Anim = GameObject.Find("tvStar3").GetComponent<SkeletonAnimation>();
		if(GlobalGameSettings.SharedInstance.currentLevelStars > 0)
		{
			status = "star1";
		}
	}
}
