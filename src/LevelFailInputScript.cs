/*
 * Runs the level-fail screen. Start sends a "level_end" event with won false and a stash-based
 * progress value to both Unity Analytics and Firebase, then registers an ad listener that calls
 * nextScreen when the interstitial hides, fails or fails to fetch. In Update, a tap on nextButton
 * either shows an ad or goes straight to the map, depending on the 5 s gap since adsTimestamp. A
 * tap on restartButton reloads the level's scene. nextScreen restores the volume, plays the button
 * click and loads "LevelMap".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class LevelFailInputScript : MonoBehaviour {
	
	public LayerMask mask = -1;
	private RaycastHit2D hit;
	
	private Vector3 inputPos;
	private Camera guiCamera;
	private Vector3 mousePos;

	private Text LoadingText;
	
	void Start () {
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
		LoadingText = GameObject.Find("LoadingText").GetComponent<Text>();

		// Both stash values are floats, so this neither truncates nor throws; a level with no
		// stash (0 of 0) gives NaN.
		float progress = GlobalGameSettings.SharedInstance.current_hidden_stash / GlobalGameSettings.SharedInstance.hidden_stash * 0.5f;

        // The same three values go to both services. Firebase gets won as the long 0. As an
        // example, 3 of 6 stash items gives progress 0.25, and a full stash gives 0.5.
        Analytics.CustomEvent(
            "level_end", new Dictionary<string, object>
            {
                { "level", GlobalGameSettings.SharedInstance.currentLevelNumber },
                { "won", false},
                { "progress", progress}
            }
        );

        FirebaseAnalytics.LogEvent("level_end",
			new Parameter("level", GlobalGameSettings.SharedInstance.currentLevelNumber),
			new Parameter("won", 0L),
			new Parameter("progress", progress));

        Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("hide"))
            {
                nextScreen();
            }

            if (adState.Equals("failed"))
            {
                nextScreen();
            }

            if (adState.Equals("fetch_failed"))
            {
                nextScreen();
            }
        };

        Heyzap.HZInterstitialAd.SetDisplayListener(listener);
    }

    /// <summary>
    /// Uses the same point-raycast tap check as the level-complete screen.
    /// </summary>
    private void Update () {
		mousePos = GetInputPosition();
		inputPos = guiCamera.ScreenToWorldPoint(mousePos);
		inputPos.z = 0;

		hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 1.5f, mask);
		
		if(HasInput())
        {
			if(hit.collider != null)
            {
				// Muting the audio for the ad also blocks further next taps until nextScreen sets
				// the volume back to 1. The restart check below has no such gate.
				if(hit.collider.name == "nextButton" && AudioListener.volume > 0)
                {
                    if (Time.time - GlobalGameSettings.SharedInstance.adsTimestamp > 5)
                    {
                        // Only colors change here: the background turns opaque black and both
                        // buttons turn fully transparent while "Loading..." shows.
                        GameObject.Find("failBackground").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
                        GameObject.Find("restartButton").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        GameObject.Find("nextButton").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        LoadingText.text = "Loading...";
                        AudioListener.volume = 0;
                        Heyzap.HZInterstitialAd.Show();
                    }
                    else
                    {
                        nextScreen();
                    }
                }
                
				if(hit.collider.name == "restartButton")
                {
					hit.collider.gameObject.GetComponent<ButtonScript>().playClick();
					GameObject.Find("failBackground").GetComponent<SpriteRenderer>().color = new Color(0,0,0,1);						
					GameObject.Find("restartButton").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
					GameObject.Find("nextButton").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);	
					LoadingText.text = "Loading...";
					// Level scenes are named "France" plus the level number, for example "France5"
					// for level 5.
					Application.LoadLevelAsync("France"+GlobalGameSettings.SharedInstance.currentLevelNumber);
				}
			}
		}
	}

    /// <summary>
    /// Called directly and from the ad listener, so the "nextButton" object must still exist when
    /// the ad closes.
    /// </summary>
    private void nextScreen()
    {
        AudioListener.volume = 1;
        GameObject.Find("nextButton").GetComponent<ButtonScript>().playClick();
        Application.LoadLevelAsync("LevelMap");
    }

    private bool HasInput() {
        return Input.GetMouseButtonDown(0);
    }
	
	private bool InputReleased() {
        return Input.GetMouseButtonUp(0);
    }
	
	private Vector3 GetInputPosition() {
        return Input.mousePosition;
    }
}
