/*
 * Runs the main menu scene. Start records scene state, fires analytics events, requests the
 * current server time through a coroutine, brings up Firebase, and reads price, loot and time
 * tables from the database into the shared GlobalGameSettings instance. Each frame, Update
 * raycasts at the mouse position and enlarges the play button while it is under the pointer. It
 * also fades in the intro comic and, on a click, either starts that comic or loads Level0 or
 * LevelMap depending on levels[0]. The price load needs Firebase to be usable first, so it is
 * started either at the end of Start or in the continuation of the async dependency fix.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Firebase;
using Firebase.Unity.Editor;
using System;

using Firebase.Database;


public class MainMenuInputManager : MonoBehaviour
{

    // The maximum number of characters to display in the log view.
    private const int kMaxLogSize = 16382;

    /// <summary>
    /// All bits are set, so the raycast in Update tests colliders on every layer unless the
    /// Inspector narrows the mask.
    /// </summary>
    public LayerMask mask = -1;
    private RaycastHit2D hit;
    private Vector3 inputPos;

    private Camera guiCamera;
    private Vector3 mousePos;

    /// <summary>
    /// Set once the comic is fully shown; while the skip button still exists, it lets any click
    /// leave the scene.
    /// </summary>
    private bool showComix = false;
    /// <summary>
    /// True while the comic is fading in; Update raises its colour each frame until red reaches 1.
    /// </summary>
    private bool startShowComix = false;
    private SpriteRenderer franceComix;
    /// <summary>
    /// Added to red, green and blue once per frame, not scaled by frame time; from black, the comic
    /// reaches full brightness after about 100 frames.
    /// </summary>
    private float colorSpeed = 0.01f;
    private Text LoadingText;
    private Transform menuPlayButton;
    /// <summary>
    /// Fetched once in Start; WaitForRequest stores the response body as the current time.
    /// </summary>
    public string url = "http://timeservice.example/utility/timestamp.php";
    private WWW www;

    // Use this for initialization
    void Start()
    {

        GlobalGameSettings.SharedInstance.currentGameScene = "menu";
        // Time.time here is the number of seconds since the app started, taken when the menu
        // starts.
        GlobalGameSettings.SharedInstance.adsTimestamp = Time.time;

        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

        UnityEngine.Analytics.Analytics.CustomEvent("all_assets_load");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("all_assets_load");



        // The time request starts before the Firebase setup and runs alongside it; WaitForRequest
        // handles the result whenever the download finishes.
        www = new WWW(url);
        StartCoroutine(WaitForRequest(www));

        // CheckDependencies answers synchronously; on any status other than Available, the fix
        // runs asynchronously and the rest of Start continues without waiting for it.
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            // The continuation checks again after the fix and, only on success, initializes
            // analytics and loads the prices; otherwise it logs the status and neither step
            // happens.
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                    loadPricesFromDatabase();
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            // Prices are not loaded here; the check near the end of Start loads them after the
            // scene objects and settings have been set up.
            InitializeFirebase();
        }

        // Scene objects are looked up by exact name; if one is missing, Find returns null, the
        // following member access throws, and the rest of Start does not run.
        guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

        franceComix = GameObject.Find("franceComix").GetComponent<SpriteRenderer>();
        LoadingText = GameObject.Find("LoadingText").GetComponent<Text>();

        // The shared settings are initialized only when initComplete is false; this runs before
        // the synchronous price load further down.
        if (GlobalGameSettings.SharedInstance.initComplete == false)
            GlobalGameSettings.SharedInstance.initVariables();


        menuPlayButton = GameObject.Find("menuPlayButton").transform;



        // Prices are loaded here when Firebase is usable at once; otherwise the async fix loads
        // them once it has made Firebase usable.
        if (dependencyStatus == Firebase.DependencyStatus.Available)
            loadPricesFromDatabase();


        // The flag is only ever set to true here; on a smaller screen it keeps whatever value it
        // already had.
        if (Screen.currentResolution.height >= 1024)
            GlobalGameSettings.SharedInstance.hiResScreen = true;
    }
    void Update()
    {
        mousePos = GetInputPosition();
        // The mouse position carries z 0, and z is then forced to 0 so the world point lies on the
        // z = 0 plane.
        inputPos = guiCamera.ScreenToWorldPoint(mousePos);
        // The raycast below uses a zero direction, so it acts as a point test: it returns a
        // collider on the mask's layers that contains inputPos.
        inputPos.z = 0f;

        // You need to actually hit this object
        hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 1.5f, mask);

        // The fade advances one step per frame until red reaches 1.
        if (startShowComix == true)
        {
            // Only red, green and blue rise; the three-argument Color constructor sets alpha to 1.
            // For example, from (0,0,0) the sprite is at about (0.5,0.5,0.5) after 50 frames.
            franceComix.color = new Color(franceComix.color.r + colorSpeed, franceComix.color.g + colorSpeed, franceComix.color.b + colorSpeed);
            // Red alone decides completion, and the colour is then snapped to exact white so the
            // repeated 0.01 additions can't leave it just short of 1.
            if (franceComix.color.r >= 1)
            {
                startShowComix = false;
                franceComix.color = new Color(1f, 1f, 1f);
                showComix = true;
            }
        }


        if (hit.collider != null)
        {
            // The button gets this script's own object scale plus 0.1, not its own scale plus 0.1;
            // with this object at (1,1), the hovered button is drawn at (1.1,1.1). It is reset to
            // 1 only when the pointer is over no collider at all; over another collider it keeps
            // its last scale.
            if (hit.collider.name == "menuPlayButton")
                menuPlayButton.transform.localScale = new Vector3(gameObject.transform.localScale.x + 0.1f, gameObject.transform.localScale.y + 0.1f, 1f);
        }
        else
        {
            menuPlayButton.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // This check comes before the button checks, so a click after the comic has fully shown
        // leaves the scene even if it also lands on a collider. The skip button is removed when
        // the load is asked for, so later clicks while the scene loads do nothing.
        if (HasInput() && showComix == true && GameObject.Find("skipButton") != null)
        {
            // When levels[0] is 0, the player goes to Level0 with currentLevelNumber set to 0; any
            // other value loads LevelMap and leaves currentLevelNumber unchanged.
            if (GlobalGameSettings.SharedInstance.levels[0] == 0)
            {
                GlobalGameSettings.SharedInstance.currentLevelNumber = 0;
                LoadingText.text = "Loading...";
                franceComix.color = new Color(0f, 0f, 0f);
                Destroy(GameObject.Find("skipButton").gameObject);
                Application.LoadLevelAsync("Level0");
            }
            else
            {
                LoadingText.text = "Loading...";
                franceComix.color = new Color(0f, 0f, 0f);
                Destroy(GameObject.Find("skipButton").gameObject);
                Application.LoadLevelAsync("LevelMap");
            }
        }

        // HasInput is true only in the frame the left button goes down, so holding the button does
        // not repeat these clicks.
        if (HasInput())
        {

            if (hit.collider != null)
            {

                if (hit.collider.name == "menuPlayButton")
                {
                    // When levels[0] is 0, this click does not leave the menu: the camera jumps to
                    // (16, 0, -10) and the fade starts, and the scene changes only on a later
                    // click.
                    if (GlobalGameSettings.SharedInstance.levels[0] == 0)
                    {
                        guiCamera.transform.position = new Vector3(16f, 0f, -10f);
                        startShowComix = true;
                    }
                    else
                    {
                        Application.LoadLevelAsync("LevelMap");
                    }
                }

                // Skipping puts the comic into its finished state at once, with the fade stopped
                // and showComix set. It then loads the same scene the finished comic would, chosen
                // by levels[0] as above.
                if (hit.collider.name == "skipButton")
                {
                    if (GlobalGameSettings.SharedInstance.levels[0] == 0)
                    {
                        startShowComix = false;
                        franceComix.color = new Color(1f, 1f, 1f);
                        showComix = true;
                        GlobalGameSettings.SharedInstance.currentLevelNumber = 0;
                        LoadingText.text = "Loading...";
                        franceComix.color = new Color(0f, 0f, 0f);
                        Application.LoadLevelAsync("Level0");
                        Destroy(hit.collider.gameObject);
                    }
                    else
                    {
                        startShowComix = false;
                        franceComix.color = new Color(1f, 1f, 1f);
                        showComix = true;
                        LoadingText.text = "Loading...";
                        franceComix.color = new Color(0f, 0f, 0f);
                        Application.LoadLevelAsync("LevelMap");
                        Destroy(hit.collider.gameObject);
                    }
                }


            }


        }

    }

    #region Firebase

    /// <summary>
    /// Starts as UnavailableOther; it is overwritten by the check in Start and again by the async
    /// fix's continuation, and the last check in Start reads it to decide whether to load prices
    /// there.
    /// </summary>
    protected DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    /// <summary>
    /// Enables analytics collection and then logs the standard login event, echoing both steps
    /// through DebugLog.
    /// </summary>
    void InitializeFirebase()
    {
        DebugLog("Enabling data collection.");
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        DebugLog("Logging a login event.");
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);
    }

    // Log the message and also add it to the scroll view.
    public void DebugLog(string s)
    {
        print(s);
        logText += s + "\n";

        // Drops whole lines from the front until the buffer holds at most kMaxLogSize characters.
        // For example, at 16,400 characters with a 30-character first line (newline included), one
        // pass leaves 16,370. Every message appended above ends in a newline, so IndexOf always
        // finds one and the loop ends, at worst with an empty string.
        while (logText.Length > kMaxLogSize)
        {
            int index = logText.IndexOf("\n");
            logText = logText.Substring(index + 1);
        }
        // Pins the scroll position at the largest value so that a scroll view reading it shows the
        // newest lines.
        scrollViewVector.y = int.MaxValue;


    }

    void OnGUI()
    {
    }

    #endregion

    public GUISkin fb_GUISkin;
    private Vector2 scrollViewVector = Vector2.zero;
    private string logText = string.Empty;


    private Vector2 controlsScrollViewVector = Vector2.zero;

    /// <summary>
    /// Starts five independent reads of database nodes, and each continuation parses the node's
    /// children as integers into GlobalGameSettings. The reads are not awaited and may finish in
    /// any order, so the values are not guaranteed to be in place when this method returns.
    /// </summary>
    private void loadPricesFromDatabase()
    {
        Debug.Log("Load prices from database");

        Firebase.FirebaseApp app = Firebase.FirebaseApp.DefaultInstance;

        // NOTE: You'll need to replace this url with your Firebase App's database
        // path in order for the database connection to work correctly in editor.
        app.SetEditorDatabaseUrl("https://YOUR-FIREBASE-PROJECT-ID.firebaseio.com/");
        // Whenever the app's options carry a database URL, it replaces the literal set just above;
        // the literal is used only when they don't.
        if (app.Options.DatabaseUrl != null)
            app.SetEditorDatabaseUrl(app.Options.DatabaseUrl);

        // special_belt goes to gadgetSlotPrice, and the other five children fill gadgetsPrice[0]
        // through [4] in the order shown.
        FirebaseDatabase.DefaultInstance.GetReference("mobile_gadgetsPrice").GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted)
            {
                Debug.Log("Get gadgetsPrice error");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                // Each child's value goes through ToString and int.Parse. A missing child or a
                // non-integer value throws, and the fields after it in this block keep their
                // previous values.
                GlobalGameSettings.SharedInstance.gadgetSlotPrice       = int.Parse(snapshot.Child("special_belt").Value.ToString());
                GlobalGameSettings.SharedInstance.gadgetsPrice[0]       = int.Parse(snapshot.Child("advanced_belt").Value.ToString());
                GlobalGameSettings.SharedInstance.gadgetsPrice[1]       = int.Parse(snapshot.Child("lockpick").Value.ToString());
                GlobalGameSettings.SharedInstance.gadgetsPrice[2]       = int.Parse(snapshot.Child("photo").Value.ToString());
                GlobalGameSettings.SharedInstance.gadgetsPrice[3]       = int.Parse(snapshot.Child("box").Value.ToString());
                GlobalGameSettings.SharedInstance.gadgetsPrice[4]       = int.Parse(snapshot.Child("shocker").Value.ToString());


            }
        });

        // Reads prices only for trophy slots 2 and 3.
        FirebaseDatabase.DefaultInstance.GetReference("mobile_trophies").GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted)
            {
                Debug.Log("Get gadgetsPrice error");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                GlobalGameSettings.SharedInstance.trophySlotPrice2 = int.Parse(snapshot.Child("trophySlot2").Value.ToString());
                GlobalGameSettings.SharedInstance.trophySlotPrice3 = int.Parse(snapshot.Child("trophySlot3").Value.ToString());

            }
        });



        FirebaseDatabase.DefaultInstance.GetReference("mobile_franceCostumes").GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted)
            {
                Debug.Log("Get gadgetsPrice error");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                // Children costume1 to costume10 map to indices 1 to 10 of
                // franceSeasonCostumePrice; index 0 is not written here.
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[1] = int.Parse(snapshot.Child("costume1").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[2] = int.Parse(snapshot.Child("costume2").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[3] = int.Parse(snapshot.Child("costume3").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[4] = int.Parse(snapshot.Child("costume4").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[5] = int.Parse(snapshot.Child("costume5").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[6] = int.Parse(snapshot.Child("costume6").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[7] = int.Parse(snapshot.Child("costume7").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[8] = int.Parse(snapshot.Child("costume8").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[9] = int.Parse(snapshot.Child("costume9").Value.ToString());
                GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[10] = int.Parse(snapshot.Child("costume10").Value.ToString());

            }
        });



        FirebaseDatabase.DefaultInstance.GetReference("mobile_franceLevelsMoney").GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted)
            {
                Debug.Log("Get gadgetsPrice error");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                // level0 feeds trainingLevelLoot, and levelN for N from 1 to 13 feeds
                // levelsLoot[N-1]; for example, level5 lands in levelsLoot[4].
                GlobalGameSettings.SharedInstance.trainingLevelLoot = int.Parse(snapshot.Child("level0").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[0] = int.Parse(snapshot.Child("level1").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[1] = int.Parse(snapshot.Child("level2").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[2] = int.Parse(snapshot.Child("level3").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[3] = int.Parse(snapshot.Child("level4").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[4] = int.Parse(snapshot.Child("level5").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[5] = int.Parse(snapshot.Child("level6").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[6] = int.Parse(snapshot.Child("level7").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[7] = int.Parse(snapshot.Child("level8").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[8] = int.Parse(snapshot.Child("level9").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[9] = int.Parse(snapshot.Child("level10").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[10] = int.Parse(snapshot.Child("level11").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[11] = int.Parse(snapshot.Child("level12").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsLoot[12] = int.Parse(snapshot.Child("level13").Value.ToString());

            }
        });



        FirebaseDatabase.DefaultInstance.GetReference("mobile_levelTime").GetValueAsync().ContinueWith(task => {
            if (task.IsFaulted)
            {
                Debug.Log("Get gadgetsPrice error");
            }
            else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                // Uses the same offset as the loot table: levelN goes to levelsTime[N-1], and no
                // level0 child is read.
                GlobalGameSettings.SharedInstance.levelsTime[0] = int.Parse(snapshot.Child("level1").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[1] = int.Parse(snapshot.Child("level2").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[2] = int.Parse(snapshot.Child("level3").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[3] = int.Parse(snapshot.Child("level4").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[4] = int.Parse(snapshot.Child("level5").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[5] = int.Parse(snapshot.Child("level6").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[6] = int.Parse(snapshot.Child("level7").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[7] = int.Parse(snapshot.Child("level8").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[8] = int.Parse(snapshot.Child("level9").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[9] = int.Parse(snapshot.Child("level10").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[10] = int.Parse(snapshot.Child("level11").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[11] = int.Parse(snapshot.Child("level12").Value.ToString());
                GlobalGameSettings.SharedInstance.levelsTime[12] = int.Parse(snapshot.Child("level13").Value.ToString());

            }
        });

    }




    /// <summary>
    /// Yielding the WWW object suspends the coroutine until the download has finished, successfully
    /// or not.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            // On success, the raw response text becomes currentTime, and the daily bonus check
            // runs after it is stored.
            GlobalGameSettings.SharedInstance.currentTime = www.data;
            GlobalGameSettings.SharedInstance.checkDailyMoneyBonus();
            Debug.Log("currentTime " + GlobalGameSettings.SharedInstance.currentTime);
            Debug.Log("timestamp " + GlobalGameSettings.SharedInstance.timestamp);

            // When the stored timestamp is the string "0", the fetched time replaces it and is
            // saved; any other stored value is kept.
            if (GlobalGameSettings.SharedInstance.timestamp == "0")
            {
                GlobalGameSettings.SharedInstance.timestamp = GlobalGameSettings.SharedInstance.currentTime;
                GlobalGameSettings.SharedInstance.saveTimestamp();
            }

        }
        else
        {
            // On a failed request, currentTime is set to "0" and checkDailyMoneyBonus is not
            // called.
            GlobalGameSettings.SharedInstance.currentTime = "0";
        }

    }

    private bool HasInput()
    {
        return Input.GetMouseButtonDown(0);
    }
    /// <summary>
    /// True only in the frame the left button is released.
    /// </summary>
    private bool InputReleased()
    {
        return Input.GetMouseButtonUp(0);
    }

    //определили положение, где было нажатие
    private Vector3 GetInputPosition()
    {
        // Returns pixel coordinates with z 0; Update converts them to world space with the menu
        // camera.
        return Input.mousePosition;
    }

}
