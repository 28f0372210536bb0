/*
 * Runs the level-complete screen and saves progress on start. Update moves through a timed
 * sequence: "dictor" for 2.5 s, then "trophy" for 1.8 s, then "scores", which spawns the TVScore
 * prefab. A tap on nextButton jumps straight to the scores. On the scores screen, a tap shows an
 * interstitial ad when more than 5 s have passed since adsTimestamp and audio is on; otherwise it
 * moves on. The ad listener calls nextScreen whenever the ad hides, fails or fails to fetch.
 */
using UnityEngine;
using Spine.Unity;
using Firebase.Analytics;

public class LevelCompleteInputScript : MonoBehaviour {
    public LayerMask mask = -1;
	private RaycastHit2D hit;
	
	private Vector3 inputPos;
	private Camera guiCamera;
	private Vector3 mousePos;
	
	void Start () {
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();		
        Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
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

        GlobalGameSettings.SharedInstance.saveBobsRoomProgress();
	}
	
	/// <summary>
	/// The two timers run in sequence, so the scores appear 4.3 s after the screen opens unless the
	/// player skips ahead.
	/// </summary>
	float dictorTimer = 2.5f;
	float trophyTimer = 1.8f;
	
	private string currentScreen = "dictor";
	
	private void Update () {
		if(currentScreen == "dictor")
		{
			dictorTimer -= Time.deltaTime;
			if(dictorTimer <= 0){
				currentScreen = "trophy";
				Destroy(GameObject.Find("TVDictor"));
				GameObject.Find("StolenTrophy").transform.position = new Vector3(-0.3f,-0.6f,0);
			}
		}
		if(currentScreen == "trophy"){
			trophyTimer -= Time.deltaTime;
			if(trophyTimer <= 0){
				currentScreen = "scores";
				GameObject tvScore = Instantiate(Resources.Load("TVScore"),new Vector3(-0.3f,1.3f,0),transform.rotation) as GameObject;
				Destroy(GameObject.Find("StolenTrophy"));
			}
		}
		
		mousePos = GetInputPosition();
		inputPos = guiCamera.ScreenToWorldPoint(mousePos);
		inputPos.z = 0;

		// A zero direction makes this a point query at the tapped world position.
		hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 1.5f, mask);
		
		if(HasInput()){
			if(hit.collider != null){
				if(hit.collider.name == "nextButton"){
					nextButtonAction();
				}
			}
		}
	}
	
	/// <summary>
	/// Skipping ahead sets showTotal on the spawned TVScore and destroys both earlier objects. The
	/// timed path does neither.
	/// </summary>
	private void nextButtonAction(){
        if (currentScreen != "scores") 
        {
            currentScreen = "scores";
            GameObject tvScore = Instantiate(Resources.Load("TVScore"), new Vector3(-0.3f, 1.3f, 0), transform.rotation) as GameObject;
            tvScore.GetComponent<TVScoreScript>().showTotal = true;
            Destroy(GameObject.Find("StolenTrophy"));
            Destroy(GameObject.Find("TVDictor"));
        }
        else if (Time.time - GlobalGameSettings.SharedInstance.adsTimestamp > 5 && AudioListener.volume > 0)
        {
            // Moves the button off screen so it can't be hit while the ad runs. The muted volume
            // also keeps this branch from running again until nextScreen restores it.
            GameObject.Find("nextButton").transform.position = new Vector2(0, -20);
            AudioListener.volume = 0;
            Heyzap.HZInterstitialAd.Show();
        }
        else
        {
            nextScreen();
        }
    }


    /// <summary>
    /// Restores the volume muted for the ad. After level 13 it loads "SeasonEnd"; after any other
    /// level it loads "BobsRoom".
    /// </summary>
    private void nextScreen()
    {
        AudioListener.volume = 1;
        if(GlobalGameSettings.SharedInstance.currentLevelNumber == 13)
        {
            Application.LoadLevelAsync("SeasonEnd");
        } else {
            Application.LoadLevelAsync("BobsRoom");
        }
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
