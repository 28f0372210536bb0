/*
 * Drives the room scene's input. Each frame it turns a left-button press into a 2D point hit test
 * and acts on the name or tag of the collider found there. Clicks open and close the costume,
 * gadget and trophy panels, claim the daily money bonus and then fetch a server timestamp, or page
 * through a four-slot costume list whose slots are relabelled by refreshCostumePrice. Buying takes
 * two steps: tapping an unowned costume opens a confirmation dialog and records the chosen button
 * and costume, and the confirm button then applies the costume, charges its price and reports the
 * purchase to Unity Analytics and Firebase Analytics. Money, ownership flags and prices live in
 * the shared GlobalGameSettings instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class BobRoomInputManagerScript : MonoBehaviour {

    /// <summary>
    /// Result of the hit test under the pointer, overwritten on every Update.
    /// </summary>
    private RaycastHit2D hit;
    private Vector3 inputPos;
    private Camera guiCamera;
    private Vector3 mousePos;

    /// <summary>
    /// Descriptions indexed from 0 by costume number minus one; refreshCostumePrice reads four
    /// consecutive entries starting at currentPosInCostumeList-1, so the array must reach the
    /// highest index a page can show.
    /// </summary>
    public string[] costumeDescText;

    private Text costumeText1;
    private Text costumeText2;
    private Text costumeText3;
    private Text costumeText4;

    private Text costumePriceText1;
    private Text costumePriceText2;
    private Text costumePriceText3;
    private Text costumePriceText4;

    /// <summary>
    /// The same four slot objects serve every page; refreshCostumePrice renames them
    /// costumeButtonN, where N is the costume they show, and Update reads the costume back from
    /// that name.
    /// </summary>
    private GameObject costumeButton1;
    private GameObject costumeButton2;
    private GameObject costumeButton3;
    private GameObject costumeButton4;

    private Text confirmPrice;

    /// <summary>
    /// Panel backs are shown at the origin and hidden by parking them at y -20.
    /// </summary>
    private Transform costumeBack;
    private Transform gadgetBack;
    private Transform trophiesBack;
    private Transform MainButtons;

    private GameObject CostumeCanvas;
    private GameObject TrophyCanvas;
    private GameObject GadgetCanvas;

    private GameObject confirmCostumeDialog;

    private CostumeManagerScript Costumes;

    private Transform costumesList;
    private Transform costumeLineLeft;
    private Transform costumeLine;
    private Transform costumeLineRight;
    /// <summary>
    /// Distance the line indicators slide per page; only refreshCostumeLine sets it, so until that
    /// runs it is 0 and the indicators stay where they are.
    /// </summary>
    private float deltaXCostumeLine;
    /// <summary>
    /// Pending page turns queued by arrow clicks; Update consumes at most one per frame, and only
    /// while no slide is running.
    /// </summary>
    private int leftClickCount = 0;
    private int rightClickCount = 0;
    /// <summary>
    /// True from the start of a page turn until MoveElementByX on costumesList finishes; while set,
    /// new turns and new arrow clicks are ignored.
    /// </summary>
    private bool costumesMove = false;
    private float costumeLineSideBasePositionsX = 2.86f;

    /// <summary>
    /// True while the purchase dialog is open; it gates the whole group of list, close and
    /// costume-tap handlers in Update.
    /// </summary>
    private bool confirmationShow;
    private bool changesShow;

    /// <summary>
    /// 1-based number of the costume last tapped; the price and ownership arrays are indexed with
    /// it minus one.
    /// </summary>
    public int currentCostumeNumber = 0;

    /// <summary>
    /// 1-based costume number shown in the first slot; it moves in steps of 4, so it takes the
    /// values 1, 5, 9 and so on.
    /// </summary>
    private int currentPosInCostumeList = 1;

    /// <summary>
    /// Name of the slot tapped to open the dialog, kept so the confirm handler can find that slot
    /// again by name.
    /// </summary>
    private string buttonPriceName;
    private string costumePriceName;

    private MoneyCounterScript MoneyCounter;

    private SpriteRenderer changeCostume;
    private SpriteRenderer manageTrophiesButton;
    private SpriteRenderer getGadget;

    private GameObject changeCostumeBut;
    private GameObject manageTrophiesBut;
    private GameObject getGadgetBut;

    private Transform takeMoneyButton;
    private Transform newCostumeWindow;

    /// <summary>
    /// -1 sets every bit, so unless the inspector changes it the hit test considers all layers.
    /// </summary>
    public LayerMask mask = -1;
    
    /// <summary>
    /// Request started by the last bonus claim; WaitForRequest receives it and stores its response.
    /// </summary>
    WWW www;
    public string url = "http://timestamp-service.example/utility/timestamp.php"; 

    // Use this for initialization
    void Start () {
        // Every lookup below uses GameObject.Find, which returns only active objects, so the
        // canvases and the dialog are found before they are deactivated further down.
        GlobalGameSettings.SharedInstance.currentGameScene = "BobsRoom";

        guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

        changeCostumeBut = GameObject.Find("changeCostume");
        manageTrophiesBut = GameObject.Find("manageTrophiesButton");
        getGadgetBut = GameObject.Find("getGadget");

        costumeBack = GameObject.Find("costumeBack").transform;
        gadgetBack = GameObject.Find("gadgetBack").transform;
        trophiesBack = GameObject.Find("trophiesBack").transform;
        MainButtons = GameObject.Find("MainButtons").transform;

        CostumeCanvas = GameObject.Find("CostumeCanvas");
        TrophyCanvas = GameObject.Find("TrophyCanvas");
        GadgetCanvas = GameObject.Find("GadgetCanvas");

        confirmCostumeDialog = GameObject.Find("confirmCostumeDialog");

        Costumes = GameObject.Find("Costumes").GetComponent<CostumeManagerScript>();

        costumesList = GameObject.Find("costumesList").transform;
        costumeLineLeft = GameObject.Find("costumeLineLeft").transform;
        costumeLine = GameObject.Find("costumeLine").transform;
        costumeLineRight = GameObject.Find("costumeLineRight").transform;

        changeCostume = GameObject.Find("changeCostume").GetComponent<SpriteRenderer>();
        manageTrophiesButton = GameObject.Find("manageTrophiesButton").GetComponent<SpriteRenderer>();
        getGadget = GameObject.Find("getGadget").GetComponent<SpriteRenderer>();

        costumeButton1 = GameObject.Find("costumeButton1");
        costumeButton2 = GameObject.Find("costumeButton2");
        costumeButton3 = GameObject.Find("costumeButton3");
        costumeButton4 = GameObject.Find("costumeButton4");

        confirmPrice = GameObject.Find("costumeConfirmPrice").GetComponent<Text>();

        costumeText1 = GameObject.Find("costumeText1").GetComponent<Text>();
        costumeText2 = GameObject.Find("costumeText2").GetComponent<Text>();
        costumeText3 = GameObject.Find("costumeText3").GetComponent<Text>();
        costumeText4 = GameObject.Find("costumeText4").GetComponent<Text>();

        costumePriceText1 = GameObject.Find("costumePriceText1").GetComponent<Text>();
        costumePriceText2 = GameObject.Find("costumePriceText2").GetComponent<Text>();
        costumePriceText3 = GameObject.Find("costumePriceText3").GetComponent<Text>();
        costumePriceText4 = GameObject.Find("costumePriceText4").GetComponent<Text>();

        takeMoneyButton = GameObject.Find("takeMoneyButton").transform;
        newCostumeWindow = GameObject.Find("newCostumeWindow").GetComponent<Transform>();

        CostumeCanvas.SetActive(false);
        TrophyCanvas.SetActive(false);
        GadgetCanvas.SetActive(false);

        confirmCostumeDialog.SetActive(false);

        // Отключаем панельки для первой петрушки
        if (GlobalGameSettings.SharedInstance.levels[0] == 0) {
            // When the first entry of levels is 0, the main button bar is parked at y -20, the
            // position this file uses to hide objects.
            GameObject.Find("MainButtons").transform.position = new Vector3(0, -20, 0);
        }
        MoneyCounter = GameObject.Find("MoneyCounter").GetComponent<MoneyCounterScript>();

        // Start on the first page and give the four slots costume numbers 1 to 4; their names and
        // texts keep their scene values until refreshCostumePrice first runs.
        currentPosInCostumeList = 1;
            
        // Назначаем петрушкам costumeNumber
        costumeButton1.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList;
        costumeButton2.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList+1;
        costumeButton3.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList+2;
        costumeButton4.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList+3;

    }
	
	// Update is called once per frame
	void Update () {
        // The claim button is shown only while a bonus is waiting; once the takeMoneyButton
        // handler zeroes dailyMoneyBonus, this parks the button on the next frame.
        if (GlobalGameSettings.SharedInstance.dailyMoneyBonus == 0) {
            takeMoneyButton.transform.localPosition = new Vector3(0, -20, 0); 
        } else {
            takeMoneyButton.transform.localPosition = new Vector3(0, -0.6f, 0);
        }
        // ===== Список костюмов ===== //
        if ((leftClickCount > 0) && !costumesMove) {
            // A left turn needs a previous page. At position 1 nothing happens and the queued
            // count stays. From 5 the position goes to 1, the list slides 8 units right, and the
            // indicators slide back by deltaXCostumeLine.
            if (currentPosInCostumeList >1) {
                costumesMove = true;
                currentPosInCostumeList = currentPosInCostumeList - 4;
                leftClickCount--;
                // All four slides last 0.5 s, but only the costumesList slide clears costumesMove
                // when it ends.
                StartCoroutine(MoveElementByX(costumesList, 8f, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLine, -deltaXCostumeLine, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLineLeft, -deltaXCostumeLine, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLineRight, -deltaXCostumeLine, 0.5f, 0));
                // The slots are relabelled for the new page at once, while the slide is still
                // running.
                refreshCostumePrice();
            }
        }

        if ((rightClickCount > 0) && !costumesMove) {
            // A right turn is allowed while position+1 is below totalCostumes-2. With 8 costumes,
            // position 1 gives 2 < 6 and moves to 5; at 5 the test 6 < 6 fails, so the second page
            // is the last.
            if (currentPosInCostumeList +1 < GlobalGameSettings.SharedInstance.totalCostumes -2) {
                costumesMove = true;
                currentPosInCostumeList = currentPosInCostumeList + 4;
                rightClickCount--;
                StartCoroutine(MoveElementByX(costumesList, -8f, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLine, deltaXCostumeLine, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLineLeft, deltaXCostumeLine, 0.5f, 0));
                StartCoroutine(MoveElementByX2(costumeLineRight, deltaXCostumeLine, 0.5f, 0));
                refreshCostumePrice();
            }
        }
        // =========================== //

        mousePos = GetInputPosition();
        
        // Converts the pixel position to world space and sets z to 0 so the 2D test runs in the
        // plane of the colliders.
        inputPos = guiCamera.ScreenToWorldPoint(mousePos);
        inputPos.z = 0;

        // A zero direction turns this into a point test that returns a collider under inputPos,
        // limited to the layers in mask.
        hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 1.5f, mask);

        // Only the frame on which the left button goes down counts. Each handler below is a
        // separate if, so one press runs every block whose name matches, in this order.
        if (HasInput() && hit.collider != null) {
            // Completes a purchase opened by a costume tap, using the currentCostumeNumber and
            // buttonPriceName that the tap stored.
            if (hit.collider.name == "confirmButton") {
                confirmPrice.text = "";
                confirmationShow = false;
                confirmCostumeDialog.SetActive(false);
                CostumeCanvas.SetActive(true);
                // Returns the four slots to layer 5, undoing the switch to layer 1 made when the
                // dialog opened.
                costumeButton1.layer = 5;
                costumeButton2.layer = 5;
                costumeButton3.layer = 5;
                costumeButton4.layer = 5;
                // The costume is hung and the tapped slot gets its owned sprite before the slots
                // are relabelled, and only after that is the price taken from totalMoney. Example:
                // 300 coins and a price of 120 leave 180 on the counter.
                Costumes.hangCostume(currentCostumeNumber);
                GameObject.Find(buttonPriceName).GetComponent<ButtonScript>().changeSpritesManual(true);
                refreshCostumePrice();
                GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentCostumeNumber-1];
                GameObject.Find("MoneyCounter").GetComponent<MoneyCounterScript>().showScore(GlobalGameSettings.SharedInstance.totalMoney);

                // The costume number is 1-based here, so a purchase from costumeButton7 is
                // reported as costume7.
                string itemName = "costume" + (currentCostumeNumber);

                Analytics.CustomEvent("item_bought", new Dictionary<string, object> {
                                            {"item_name", itemName},
                                            {"item_type", "costume"},
                                            {"item_price", GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentCostumeNumber-1]}
                                        });

                // The price is cast to long so Firebase receives it as an integer parameter.
                FirebaseAnalytics.LogEvent("item_bought",
                    new Parameter("item_name", itemName),
                    new Parameter("item_type", "costume"),
                    new Parameter("item_price", (long)GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentCostumeNumber-1])
                );
            }

            // Cancel runs the same dialog reset as confirm, but nothing is hung or charged.
            if (hit.collider.name == "confirmCloseButton") {
                confirmPrice.text = "";
                confirmationShow = false;
                confirmCostumeDialog.SetActive(false);
                CostumeCanvas.SetActive(true);
                costumeButton1.layer = 5;
                costumeButton2.layer = 5;
                costumeButton3.layer = 5;
                costumeButton4.layer = 5;
            }

            if (!changesShow) {
                // Room progress is saved before the asynchronous load of the map scene begins.
                if (hit.collider.name == "roomBackButton") {
                    hit.collider.gameObject.GetComponent<ButtonScript>().playClick();
                    GlobalGameSettings.SharedInstance.saveBobsRoomProgress();
                    Application.LoadLevelAsync("LevelMap");
                }

                // Both the shop button and the new-costume popup's confirm button open the costume
                // panel. refreshMainButtons hides every panel first, so the costume panel has to
                // be shown after that call, not before.
                if (hit.collider.name == "changeCostume" || hit.collider.name == "newCostumeConfirmButton") {
                    GameObject.Find("newGadgetWindow").transform.position = new Vector3(0, -20, 0);
                    GameObject.Find("newCostumeWindow").transform.position = new Vector3(0, -20, 0);

                    MainButtons.position = new Vector3(0, 0, 0);
                    refreshMainButtons("changeCostume");
                    refreshCostumePrice();
                    costumeBack.position = new Vector3(0, 0, 0);
                    CostumeCanvas.SetActive(true);
                    hit.collider.gameObject.GetComponent<ButtonScript>().playClick();

                    GameObject.Find("NewGadgetWindowText").GetComponent<Text>().text = "";

                    Analytics.CustomEvent("store_click", new Dictionary<string , object> { 
                                            {"store_type", "costume"}
                    });

                    FirebaseAnalytics.LogEvent("store_click", new Parameter("store_type", "costume"));
                }

                if (hit.collider.name == "newCostumeCloseButton") {
                    newCostumeWindow.localPosition = new Vector3(0, -20, 0);
                    MainButtons.position = new Vector3(0, 0, 0);
                }
                
                if (hit.collider.name == "newGadgetCloseButton") {
                    GameObject.Find("newGadgetWindow").transform.position = new Vector3(0, -20, 0);
                    MainButtons.position = new Vector3(0, 0, 0);
                    GameObject.Find("NewGadgetWindowText").GetComponent<Text>().text = "";
                }

                // Opens the gadget panel the same way: close both popups, reset the main buttons,
                // then show the gadget back and canvas.
                if (hit.collider.name == "getGadget" || hit.collider.name == "newGadgetConfirmButton") {
                    GameObject.Find("newCostumeWindow").transform.localPosition = new Vector3(0, -20, 0);
                    GameObject.Find("newGadgetWindow").transform.position = new Vector3(0, -20, 0);
                    MainButtons.position = new Vector3(0, 0, 0);
                    GameObject.Find("NewGadgetWindowText").GetComponent<Text>().text = "";
                    refreshMainButtons("getGadget");
                    gadgetBack.position = new Vector3(0, 0, 0);
                    GadgetCanvas.SetActive(true);
                    hit.collider.gameObject.GetComponent<ButtonScript>().playClick();

                    Analytics.CustomEvent("store_click", new Dictionary<string , object> { 
                                            {"store_type", "gadget"}
                    });

                    FirebaseAnalytics.LogEvent("store_click", new Parameter("store_type", "gadget"));
                }

                // The trophy panel's own script checks for new trophies before its canvas is
                // enabled.
                if (hit.collider.name == "manageTrophiesButton") {
                    refreshMainButtons(hit.collider.name);
                    trophiesBack.position = new Vector3(0, 0, 0);
                    trophiesBack.GetComponent<TrophyShopScript>().checkForNewTrophies();
                    TrophyCanvas.SetActive(true);

                    Analytics.CustomEvent("store_click", new Dictionary<string , object> { 
                                            {"store_type", "trophies"}
                    });

                    FirebaseAnalytics.LogEvent("store_click", new Parameter("store_type", "trophies"));
                }

                // Moves the waiting bonus into totalMoney and zeroes it. Example: 500 coins and a
                // bonus of 50 give 550 and a stored bonus of 0, which also hides this button from
                // the next frame on.
                if (hit.collider.name == "takeMoneyButton") {

                    GlobalGameSettings.SharedInstance.totalMoney = GlobalGameSettings.SharedInstance.totalMoney + GlobalGameSettings.SharedInstance.dailyMoneyBonus;
                    MoneyCounter.showScore(GlobalGameSettings.SharedInstance.totalMoney);

                    GlobalGameSettings.SharedInstance.dailyMoneyBonus = 0;
                    GameObject.Find("StorageMoneyCounter").GetComponent<UniversalCounterScript>().showScore(0);

                    GameObject.Find("takeMoneyButton").GetComponent<ButtonScript>().playClick();

                    // WaitForRequest stores the response once it arrives, a frame or more after
                    // this click.
                    www = new WWW(url);
                    StartCoroutine(WaitForRequest(www));
                }
            }

            // While the purchase dialog is open, every handler in this group is skipped, so the
            // list can't be paged and no other costume can be chosen.
            if (!confirmationShow) {
                if (hit.collider.name == "costumeWindowCloseButton") {
                     changesShow = false;
                     // An empty name hides all three panels and restores all three main buttons to
                     // their normal look without selecting any.
                     refreshMainButtons("");
                     hit.collider.gameObject.GetComponent<ButtonScript>().playClick();
                }

                if (hit.collider.name == "closeGadgetsButton") {
                    changesShow = false;
                    refreshMainButtons("");
                }

                if (hit.collider.name == "closeTrophiesButton") {
                    changesShow = false;
                    refreshMainButtons("");
                    hit.collider.gameObject.GetComponent<ButtonScript>().playClick();
                }

                // Arrow clicks only queue turns, and a click in one direction drops any turns
                // queued in the other. Clicks made during a slide are ignored.
                if ((hit.collider.name == "arrowButtonLeft") && (!costumesMove)) {
                    rightClickCount = 0;
                    leftClickCount++;
                }

                if ((hit.collider.name == "arrowButtonRight") && (!costumesMove)) {
                    leftClickCount = 0;
                    rightClickCount++;
                }

                // Only filled slots carry the Robot tag, because refreshCostumePrice untags and
                // deactivates the empty ones.
                if (hit.collider.tag == "Robot") {
                    // Once refreshCostumePrice has renamed the slots, their names carry the
                    // costume number, and this chain maps costumeButton1 to costumeButton22 onto
                    // it. Any other name with the Robot tag leaves currentCostumeNumber unchanged.
                    buttonPriceName = hit.collider.name;

                    if (buttonPriceName == "costumeButton1") { currentCostumeNumber = 1; }
                    if (buttonPriceName == "costumeButton2") { currentCostumeNumber = 2; }
                    if (buttonPriceName == "costumeButton3") { currentCostumeNumber = 3; }
                    if (buttonPriceName == "costumeButton4") { currentCostumeNumber = 4; }

                    if (buttonPriceName == "costumeButton5") { currentCostumeNumber = 5; }
                    if (buttonPriceName == "costumeButton6") { currentCostumeNumber = 6; }
                    if (buttonPriceName == "costumeButton7") { currentCostumeNumber = 7; }
                    if (buttonPriceName == "costumeButton8") { currentCostumeNumber = 8; }

                    if (buttonPriceName == "costumeButton9") { currentCostumeNumber = 9; }
                    if (buttonPriceName == "costumeButton10") { currentCostumeNumber = 10; }
                    if (buttonPriceName == "costumeButton11") { currentCostumeNumber = 11; }
                    if (buttonPriceName == "costumeButton12") { currentCostumeNumber = 12; }

                    if (buttonPriceName == "costumeButton13") { currentCostumeNumber = 13; }
                    if (buttonPriceName == "costumeButton14") { currentCostumeNumber = 14; }
                    if (buttonPriceName == "costumeButton15") { currentCostumeNumber = 15; }
                    if (buttonPriceName == "costumeButton16") { currentCostumeNumber = 16; }

                    if (buttonPriceName == "costumeButton17") { currentCostumeNumber = 17; }
                    if (buttonPriceName == "costumeButton18") { currentCostumeNumber = 18; }
                    if (buttonPriceName == "costumeButton19") { currentCostumeNumber = 19; }
                    if (buttonPriceName == "costumeButton20") { currentCostumeNumber = 20; }

                    if (buttonPriceName == "costumeButton21") { currentCostumeNumber = 21; }
                    if (buttonPriceName == "costumeButton22") { currentCostumeNumber = 22; }

                    // Tapping an owned costume hangs it, unless getCostumeNumber already equals
                    // this costume's index, in which case costume 1 is hung. Example: if
                    // getCostumeNumber returns 2, tapping costumeButton3 gives 3-1 = 2 and hangs
                    // costume 1.
                    if (GlobalGameSettings.SharedInstance.franceCostumes[currentCostumeNumber-1] == 1) {
                        if ((currentCostumeNumber - 1) == GlobalGameSettings.SharedInstance.getCostumeNumber()) {
                            Costumes.hangCostume(1);
                        } else {
                            Costumes.hangCostume(currentCostumeNumber);
                        }
                    } else {
                            // The dialog opens only if coins would not go below zero after paying.
                            // With 100 coins, a price of 100 is offered and a price of 101 is
                            // refused.
                            if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentCostumeNumber-1] >= 0) {
                                // Opening the dialog hides the costume canvas and moves the slots
                                // to layer 1; nothing is charged until confirmButton is pressed.
                                confirmationShow = true;
                                confirmCostumeDialog.SetActive(true);
                                CostumeCanvas.SetActive(false);
                                costumeButton1.layer = 1;
                                costumeButton2.layer = 1;
                                costumeButton3.layer = 1;
                                costumeButton4.layer = 1;
                                confirmPrice.text = (GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentCostumeNumber-1]).ToString();
                             }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Relabels the four slots for the page that starts at currentPosInCostumeList. Slot k (1 to 4)
    /// shows costume pos+k-1 using array index pos+k-2, so at pos 5 the slots show costumes 5 to 8
    /// from indices 4 to 7. Slots 1 and 2 get their owned or unowned sprite first, and slots 3 and
    /// 4 get theirs at the end.
    /// </summary>
    private void refreshCostumePrice() {
        if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList-1] == 1) {
            costumeButton1.GetComponent<ButtonScript>().changeSpritesManual(true);
        } else {
            costumeButton1.GetComponent<ButtonScript>().changeSpritesManual(false);
        }
        if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList] == 1) {
            costumeButton2.GetComponent<ButtonScript>().changeSpritesManual(true);
        } else {
            costumeButton2.GetComponent<ButtonScript>().changeSpritesManual(false);
        }

        // franceFirstCostumes decides whether a slot is filled. A filled slot is renamed, tagged
        // Robot and activated, and it shows a price only while franceCostumes marks the costume as
        // 0 (unowned).
        if (GlobalGameSettings.SharedInstance.franceFirstCostumes[currentPosInCostumeList-1] == 1) {
            costumeText1.text = costumeDescText [currentPosInCostumeList-1];
            costumeButton1.name = "costumeButton" + currentPosInCostumeList;
            costumeButton1.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList;
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList-1] == 0) {
                costumePriceText1.text = (GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentPosInCostumeList-1]).ToString();
            } else {
                costumePriceText1.text = "";
            }
            costumeButton1.tag = "Robot";
            costumeButton1.SetActive(true);
        } else {
            // An empty slot is renamed empty, untagged and deactivated, so neither the hit test
            // nor the Robot handler reaches it.
            costumeText1.text = "";
            costumeButton1.name = "empty";
            costumeButton1.SetActive(false);
            costumeButton1.tag = "Untagged";
            costumePriceText1.text = "";
        }

        if (GlobalGameSettings.SharedInstance.franceFirstCostumes[currentPosInCostumeList] == 1) {
            costumeText2.text = costumeDescText[currentPosInCostumeList];
            costumeButton2.name = "costumeButton" + (currentPosInCostumeList +1);
            costumeButton2.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList +1;
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList] == 0) {
                costumePriceText2.text = (GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentPosInCostumeList]).ToString();
            } else {
                costumePriceText2.text = "";
            }
            costumeButton2.tag = "Robot";
            costumeButton2.SetActive(true);
        } else {
            costumeText2.text = "";
            costumeButton2.name = "empty";
            costumeButton2.SetActive(false);
            costumeButton2.tag = "Untagged";
            costumePriceText2.text = "";
        }


        if (GlobalGameSettings.SharedInstance.franceFirstCostumes[currentPosInCostumeList+1] == 1) {
            costumeText3.text = costumeDescText[currentPosInCostumeList+1];
            costumeButton3.name = "costumeButton" + (currentPosInCostumeList+2);
            costumeButton3.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList+2;
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList+1] == 0) {
                costumePriceText3.text = (GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentPosInCostumeList+1]).ToString();
            } else {
                costumePriceText3.text = "";
            }
            costumeButton3.tag = "Robot";
            costumeButton3.SetActive(true);
        } else {
            costumeText3.text = "";
            costumeButton3.name = "empty";
            costumeButton3.SetActive(false);
            costumeButton3.tag = "Untagged";
            costumePriceText3.text = "";
        }

        if (GlobalGameSettings.SharedInstance.franceFirstCostumes[currentPosInCostumeList+2] == 1) {
            costumeText4.text = costumeDescText[currentPosInCostumeList+2];
            costumeButton4.name = "costumeButton" + (currentPosInCostumeList+3);
            costumeButton4.GetComponent<ButtonScript>().costumeNumber = currentPosInCostumeList+3;
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList+2] == 0) {
                costumePriceText4.text = (GlobalGameSettings.SharedInstance.franceSeasonCostumePrice[currentPosInCostumeList+2]).ToString();
            } else {
                costumePriceText4.text = "";
            }
            costumeButton4.tag = "Robot";
            costumeButton4.SetActive(true);
        } else {
            costumeText4.text = "";
            costumeButton4.name = "empty";
            costumeButton4.SetActive(false);
            costumeButton4.tag = "Untagged";
            costumePriceText4.text = "";
        }

        // ======================================== //
        if (currentPosInCostumeList < 21) {
            // The sprite update for slots 3 and 4 runs only while pos is below 21; at pos 21 they
            // keep the sprite state from the previous refresh.
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList+1] == 1) {
                costumeButton3.GetComponent<ButtonScript>().changeSpritesManual(true);
            } else {
                costumeButton3.GetComponent<ButtonScript>().changeSpritesManual(false);
            }
            if (GlobalGameSettings.SharedInstance.franceCostumes[currentPosInCostumeList+2] == 1) {
                costumeButton4.GetComponent<ButtonScript>().changeSpritesManual(true);
            } else {
                costumeButton4.GetComponent<ButtonScript>().changeSpritesManual(false);
            }
        }
    }

    /// <summary>
    /// Sizes the line indicator by list length. 5 to 8 costumes give a 2.8 step and a line scaled
    /// to 35, and more than 8 give a 1.9 step and scale 23.3. With 4 or fewer, deltaXCostumeLine
    /// keeps its current value. Each call scales costumeLineSideBasePositionsX again, so repeated
    /// calls compound the factor.
    /// </summary>
    public void refreshCostumeLine() {
        if ((GlobalGameSettings.SharedInstance.totalCostumes > 4) && (GlobalGameSettings.SharedInstance.totalCostumes < 9)) {
            deltaXCostumeLine = 2.8f;
            costumeLineSideBasePositionsX = costumeLineSideBasePositionsX * 0.5f;
            costumeLine.localPosition = new Vector2(-deltaXCostumeLine * 0.5f, -2.02f);
            costumeLine.localScale = new Vector3(35f, 1, 1);
            costumeLineRight.localPosition = new Vector3(0.05f, -2.02f, 0);
        } else if (GlobalGameSettings.SharedInstance.totalCostumes > 8) {
            deltaXCostumeLine = 1.9f;
            costumeLineSideBasePositionsX = costumeLineSideBasePositionsX * 0.33f;
            costumeLine.localPosition = new Vector2(-deltaXCostumeLine, -2.02f);
            costumeLine.localScale = new Vector3(23.3f, 1, 1);
            costumeLineRight.localPosition = new Vector3(-0.91f, -2.02f, 0);
        }
    }

    /// <summary>
    /// Puts the room back to no open panel: all three panel backs are parked at y -20, their
    /// canvases are disabled, and the three main buttons get white tint and clickability back. A
    /// non-empty name then tints that object 30% grey and marks it not clickable; the object must
    /// have both a SpriteRenderer and a ButtonScript. Callers show their own panel after this call.
    /// </summary>
    void refreshMainButtons(string currentSelectedButton) {
            costumeBack.position = new Vector3(0, -20, 0);
            gadgetBack.position = new Vector3(0, -20, 0);
            trophiesBack.position = new Vector3(0, -20, 0);
            
            CostumeCanvas.SetActive(false);
            TrophyCanvas.SetActive(false);
            GadgetCanvas.SetActive(false);

            changeCostume.color = new Color(1f, 1f, 1f, 1f);
            manageTrophiesButton.color = new Color(1f, 1f, 1f, 1f);
            getGadget.color = new Color(1f, 1f, 1f, 1f);

            changeCostumeBut.GetComponent<ButtonScript>().notClickable = false;
            manageTrophiesBut.GetComponent<ButtonScript>().notClickable = false;
            getGadgetBut.GetComponent<ButtonScript>().notClickable = false;

            if (currentSelectedButton != "") {
                GameObject.Find(currentSelectedButton).GetComponent<SpriteRenderer>().color = new Color(.3f, .3f, .3f, 1f);
                GameObject.Find(currentSelectedButton).GetComponent<ButtonScript>().notClickable = true;
            }
    }

    /// <summary>
    /// True only on the frame the left mouse button goes down, so holding the button triggers a
    /// single action.
    /// </summary>
    private bool HasInput() {
        return Input.GetMouseButtonDown(0);
    }

    private bool InputReleased() {
        return Input.GetMouseButtonUp(0);
    }

    /// <summary>
    /// Pixel position on screen; Update converts it to world space through guiCamera.
    /// </summary>
    private Vector3 GetInputPosition() {
        return Input.mousePosition;
    }

    /// <summary>
    /// Slides element's local x by moveAmmount over time seconds, after waiting delay. i grows by
    /// deltaTime/time each frame and Lerp clamps, so the last step lands exactly on the end
    /// position: with time 0.5 at 60 frames per second, i rises about 0.033 per frame and the slide
    /// takes about 30 frames. When it finishes it clears costumesMove, which lets the next queued
    /// page turn start.
    /// </summary>
    private IEnumerator MoveElementByX(Transform element, float moveAmmount, float time, float delay)
    {
        yield return new WaitForSeconds(delay);

        float i = 0.0f;
        float rate = 1.0f / time;
        Vector3 startPos = element.localPosition;
        Vector3 endPos = startPos;

        endPos.x += moveAmmount;

        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            element.localPosition = Vector3.Lerp(startPos, endPos, i);

            yield return 0;
        }

        costumesMove = false;
    }

    /// <summary>
    /// The same slide without touching costumesMove. The line indicators use it, and they finish
    /// along with the list because all four slides share the same duration.
    /// </summary>
    private IEnumerator MoveElementByX2(Transform element, float moveAmmount, float time, float delay)
    {
        yield return new WaitForSeconds(delay);

        float i = 0.0f;
        float rate = 1.0f / time;
        Vector3 startPos = element.localPosition;
        Vector3 endPos = startPos;

        endPos.x += moveAmmount;

        while (i < 1.0)
        {
            i += Time.deltaTime * rate;
            element.localPosition = Vector3.Lerp(startPos, endPos, i);

            yield return 0;
        }

    }

    /// <summary>
    /// Waits for the request to finish. On success the response text becomes both currentTime and
    /// timestamp and is saved. On error both are set to the string 0 and saved, so a failed fetch
    /// still overwrites the stored value.
    /// </summary>
    IEnumerator WaitForRequest(WWW www) {
        yield return www;

        if (www.error == null) {
            GlobalGameSettings.SharedInstance.currentTime = www.data;
            GlobalGameSettings.SharedInstance.timestamp = GlobalGameSettings.SharedInstance.currentTime;
            GlobalGameSettings.SharedInstance.saveTimestamp();
            Debug.Log("currentTime " + GlobalGameSettings.SharedInstance.currentTime);
            Debug.Log("timestamp " + GlobalGameSettings.SharedInstance.timestamp);
        } else {
            GlobalGameSettings.SharedInstance.currentTime = "0";
            GlobalGameSettings.SharedInstance.timestamp = "0";
            GlobalGameSettings.SharedInstance.saveTimestamp();
        }
    }
}
