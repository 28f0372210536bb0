/*
 * Runs a gadget shop screen. Start finds scene objects by name and lays out each gadget card as
 * buyable, as a "New Item" teaser, or removed, based on GlobalGameSettings progress values; it
 * also shows a one-time new-gadget window. Update raycasts each mouse press and acts on the hit
 * collider's GameObject name. The shared state lives in GlobalGameSettings.SharedInstance:
 * gadgetSlots holds three equip slots (-1 not yet bought, 0 empty, 1–6 a gadget number), gadgets
 * holds per-gadget flags, gadgetsPrice holds the slot price at index 0 and gadget N's price at
 * index N, and totalMoney holds the coins. setSlot and removeSlot change the slots, then
 * refreshGadgetsSlots re-skins and renames the buttons so the next press matches a new name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Firebase.Analytics;

public class GadgetsShopScript : MonoBehaviour
{

	RaycastHit2D hit;
	/// <summary>
	/// ~0 sets every bit, so by default the raycast in Update tests colliders on all layers.
	/// </summary>
	public LayerMask mask = ~0;


	/// <summary>
	/// World-space press point: the screen position converted by guiCamera with z forced to 0 for
	/// the 2D raycast.
	/// </summary>
	Vector3 inputPos;
	Camera guiCamera;
	Vector3 mousePos;

	/// <summary>
	/// Sprite assets assigned in the Inspector. The equip/remove pairs are swapped onto the card
	/// buttons by refreshGadgetsSlots, and the slot sprites show whether an equip slot is filled,
	/// empty or not yet bought.
	/// </summary>
	public Sprite slotGadget;
	public Sprite slotGadgetEmpty;
	public Sprite slotGadgetNumber1;
	public Sprite slotGadgetNumber2;
	public Sprite slotGadgetNumber3;
	public Sprite equipGadget;
	public Sprite equipGadgetDown;
	public Sprite removeGadget;
	public Sprite removeGadgetDown;
	public Sprite gadgetPlate;
	public Sprite gadgetPlateEmpty;

	/// <summary>
	/// Indexed by gadget number. Index 0 is drawn for any slot or table spot that holds no gadget,
	/// and indexes 1–6 are drawn for a slot holding that gadget number.
	/// </summary>
	public List<Sprite> gadgetsSprites = new List<Sprite>();

	Text BeltTitleText;
	Text BeltDescText;
	public Sprite belt3;

	/// <summary>
	/// Icon for the one-time new-gadget window. Start uses indexes 0–3, one per first-open block,
	/// in the order of firstOpenGadget.
	/// </summary>
	public List<Sprite> newGadgetsSprites = new List<Sprite>();
	public Sprite newItem;


	SpriteRenderer tableGadget1;
	SpriteRenderer tableGadget2;
	SpriteRenderer tableGadget3;
	SpriteRenderer gadgetSlot1;
	SpriteRenderer gadgetSlot2;
	SpriteRenderer gadgetSlot3;
	SpriteRenderer slotGadget1;
	SpriteRenderer slotGadget2;
	SpriteRenderer slotGadget3;
	SpriteRenderer gadgetSlotNumber1;
	SpriteRenderer gadgetSlotNumber2;
	SpriteRenderer gadgetSlotNumber3;
	/// <summary>
	/// Scratch value shared by Update and setSlot: the gadget number being taken out of a slot
	/// before its gadgets flag is set back to 1.
	/// </summary>
	int gadgetNumberRemove;
	Transform gadgetSlotRemove1;
	Transform gadgetSlotRemove2;
	Transform gadgetSlotRemove3;

	SpriteRenderer buyGadget1;
	SpriteRenderer buyGadget2;
	SpriteRenderer buyGadget3;
	SpriteRenderer buyGadget4;
	SpriteRenderer buyGadget5;
	SpriteRenderer buyGadget6;
	SpriteRenderer belt;
	SpriteRenderer gadgetPlate1;
	SpriteRenderer gadgetPlate2;
	SpriteRenderer gadgetPlate3;
	SpriteRenderer gadgetPlate4;
	SpriteRenderer gadgetPlate5;
	SpriteRenderer gadgetPlate6;
	/// <summary>
	/// One press flag per gadget card, indexes 0–5. Update clears all six on each press and sets
	/// the flag of the card that was hit. refreshGadgetsSlots then calls
	/// changeSpritesManual(false,true) only on that card's button, and only when the button is
	/// being re-skinned.
	/// </summary>
	int[] gadgetButtonDown = new int[6];

	GameObject buyGadget1Button;
	GameObject buyGadget2Button;
	GameObject buyGadget3Button;
	GameObject buyGadget4Button;
	GameObject buyGadget5Button;
	GameObject buyGadget6Button;

	Text gadgetPriceText1;
	Text gadgetPriceText2;
	Text gadgetPriceText3;
	Text gadgetPriceText4;
	Text gadgetPriceText5;
	Text gadgetPriceText6;
	Text beltPriceText;

	Text NewGadgetWindowText;

	MoneyCounterScript MoneyCounter;
	Transform newGadgetWindow;
	SpriteRenderer newGadgetIcon;
	/// <summary>
	/// Set by the first locked card Start meets, in the order gadget 2, 3, 4. That card becomes the
	/// single "New Item" teaser, and later locked cards are blanked and have their plates
	/// destroyed.
	/// </summary>
	bool firstGadgetNewItem;



	/// <summary>
	/// Start depends on scene objects with these exact names. GameObject.Find returns only active
	/// objects, so a renamed or inactive object here leaves its field null.
	/// </summary>
	void Start()
	{
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

		newGadgetWindow = GameObject.Find("newGadgetWindow").transform;
		newGadgetIcon = GameObject.Find("newGadgetIcon").GetComponent<SpriteRenderer>();



		tableGadget1 = GameObject.Find("tableGadget1").GetComponent<SpriteRenderer>();
		tableGadget2 = GameObject.Find("tableGadget2").GetComponent<SpriteRenderer>();
		tableGadget3 = GameObject.Find("tableGadget3").GetComponent<SpriteRenderer>();
		gadgetSlot1 = GameObject.Find("gadgetSlot1").GetComponent<SpriteRenderer>();
		gadgetSlot2 = GameObject.Find("gadgetSlot2").GetComponent<SpriteRenderer>();
		gadgetSlot3 = GameObject.Find("gadgetSlot3").GetComponent<SpriteRenderer>();
		slotGadget1 = GameObject.Find("slotGadget1").GetComponent<SpriteRenderer>();
		slotGadget2 = GameObject.Find("slotGadget2").GetComponent<SpriteRenderer>();
		slotGadget3 = GameObject.Find("slotGadget3").GetComponent<SpriteRenderer>();
		gadgetSlotNumber1 = GameObject.Find("gadgetSlotNumber1").GetComponent<SpriteRenderer>();
		gadgetSlotNumber2 = GameObject.Find("gadgetSlotNumber2").GetComponent<SpriteRenderer>();
		gadgetSlotNumber3 = GameObject.Find("gadgetSlotNumber3").GetComponent<SpriteRenderer>();
		gadgetSlotRemove1 = GameObject.Find("gadgetSlotRemove1").transform;
		gadgetSlotRemove2 = GameObject.Find("gadgetSlotRemove2").transform;
		gadgetSlotRemove3 = GameObject.Find("gadgetSlotRemove3").transform;

		buyGadget1 = GameObject.Find("buyGadget1").GetComponent<SpriteRenderer>();
		buyGadget2 = GameObject.Find("buyGadget2").GetComponent<SpriteRenderer>();
		buyGadget3 = GameObject.Find("buyGadget3").GetComponent<SpriteRenderer>();
		buyGadget4 = GameObject.Find("buyGadget4").GetComponent<SpriteRenderer>();
		BeltTitleText = GameObject.Find("BeltTitleText").GetComponent<Text>();
		BeltDescText = GameObject.Find("BeltDescText").GetComponent<Text>();
		belt = GameObject.Find("belt").GetComponent<SpriteRenderer>();
		gadgetPlate1 = GameObject.Find("gadgetPlate1").GetComponent<SpriteRenderer>();
		gadgetPlate2 = GameObject.Find("gadgetPlate2").GetComponent<SpriteRenderer>();
		gadgetPlate3 = GameObject.Find("gadgetPlate3").GetComponent<SpriteRenderer>();
		gadgetPlate4 = GameObject.Find("gadgetPlate4").GetComponent<SpriteRenderer>();
		gadgetPlate5 = GameObject.Find("gadgetPlate5").GetComponent<SpriteRenderer>();
		gadgetPlate6 = GameObject.Find("gadgetPlate6").GetComponent<SpriteRenderer>();
		buyGadget1Button = GameObject.Find("buyGadget1");
		buyGadget2Button = GameObject.Find("buyGadget2");
		buyGadget3Button = GameObject.Find("buyGadget3");
		buyGadget4Button = GameObject.Find("buyGadget4");
		gadgetPriceText1 = GameObject.Find("gadgetPriceText1").GetComponent<Text>();
		gadgetPriceText2 = GameObject.Find("gadgetPriceText2").GetComponent<Text>();
		gadgetPriceText3 = GameObject.Find("gadgetPriceText3").GetComponent<Text>();
		gadgetPriceText4 = GameObject.Find("gadgetPriceText4").GetComponent<Text>();
		gadgetPriceText5 = GameObject.Find("gadgetPriceText5").GetComponent<Text>();
		gadgetPriceText6 = GameObject.Find("gadgetPriceText6").GetComponent<Text>();
		beltPriceText = GameObject.Find("beltPriceText").GetComponent<Text>();
		NewGadgetWindowText = GameObject.Find("NewGadgetWindowText").GetComponent<Text>();

		// Cleared first so the new-gadget window text stays empty unless one of the first-open
		// blocks below fills it.
		NewGadgetWindowText.text = "";
		// gadgetsPrice[0] is reset to gadgetSlotPrice once slot index 1 has been bought (value 0
		// or higher). While that slot is still -1, the stored price is left as it is.
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] >= 0)
		{
			GlobalGameSettings.SharedInstance.gadgetsPrice[0] = GlobalGameSettings.SharedInstance.gadgetSlotPrice;
		}
		// The belt price is shown only while the last slot (index 2) is still unbought.
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] < 0)
		{
			beltPriceText.text = GlobalGameSettings.SharedInstance.gadgetsPrice[0].ToString();
		}
		// Runs before the first-open blocks below, so a gadget that setSlot equips further down in
		// Start is not drawn into its slot until the next refresh.
		refreshGadgetsSlots();

		MoneyCounter = GameObject.Find("MoneyCounter").GetComponent<MoneyCounterScript>();


		// First-open block for gadget 1. It moves MainButtons down to y -20, places the new-gadget
		// window at the origin and marks the flag so it runs once. When several first-open blocks
		// run in the same Start, the last one decides the window's icon and text.
		if(GlobalGameSettings.SharedInstance.firstOpenGadget[0] == 0)
		{
			GameObject.Find("MainButtons").transform.position = new Vector3(0,-20,0);
			GlobalGameSettings.SharedInstance.firstOpenGadget[0] = 1;
			newGadgetWindow.position = new Vector3(0,0,0);
			newGadgetIcon.sprite = newGadgetsSprites[0];
			NewGadgetWindowText.text = "Master key";
			Destroy(GameObject.Find("photoTitle"));
			Destroy(GameObject.Find("boxTitle"));
			Destroy(GameObject.Find("shockerTitle"));
		}

		// Gadget 2's card depends on levels[3]. At 0, its buy button is moved down to y -60 and
		// the card becomes the "New Item" teaser. Otherwise the info text is cleared and the card
		// stays buyable.
		if(GlobalGameSettings.SharedInstance.levels[3] == 0)
		{
			buyGadget2Button.transform.position = new Vector3(-0.05f,-60,0);
			gadgetPlate2.sprite = gadgetPlateEmpty;
			GameObject.Find("pgadget2").GetComponent<SpriteRenderer>().sprite = newItem;
			GameObject.Find("GadgetTitleText2").GetComponent<Text>().text = "New Item";
			GameObject.Find("GadgetDescText2").GetComponent<Text>().text = "Not available yet";
			firstGadgetNewItem = true;
		}else{
			GameObject.Find("g2textInfo").GetComponent<Text>().text = "";

			if(GlobalGameSettings.SharedInstance.firstOpenGadget[1] == 0)
			{
				GameObject.Find("MainButtons").transform.position = new Vector3(0,-20,0);
				GlobalGameSettings.SharedInstance.firstOpenGadget[1] = 1;
				newGadgetWindow.position = new Vector3(0,0,0);
				newGadgetIcon.sprite = newGadgetsSprites[1];
				NewGadgetWindowText.text = "Instant Photo";
				Destroy(GameObject.Find("lockpickTitle"));
				Destroy(GameObject.Find("boxTitle"));
				Destroy(GameObject.Find("shockerTitle"));
				// When levels[3] is below 2 at first open, gadget 2 is given for free. Its price
				// text is cleared, its flag is set to 1, and setSlot equips it if a slot can take
				// it, which sets the flag back to 0.
				if(GlobalGameSettings.SharedInstance.levels[3] < 2)
				{
					gadgetPriceText2.text = "";
					GlobalGameSettings.SharedInstance.gadgets[1] = 1;
					setSlot(2);
				}
			}
		}

		// Same pattern for gadget 3 with levels[6]. If gadget 2 already became the teaser, this
		// card is blanked and its plate destroyed instead.
		if(GlobalGameSettings.SharedInstance.levels[6] == 0)
		{
			buyGadget3Button.transform.position = new Vector3(2.76f,-60,0);
			if(!firstGadgetNewItem)
			{
				gadgetPlate3.sprite = gadgetPlateEmpty;
				GameObject.Find("pgadget3").GetComponent<SpriteRenderer>().sprite = newItem;
				GameObject.Find("GadgetTitleText3").GetComponent<Text>().text = "New Item";
				GameObject.Find("GadgetDescText3").GetComponent<Text>().text = "Not available yet";
				firstGadgetNewItem = true;
			}else{
				GameObject.Find("GadgetTitleText3").GetComponent<Text>().text = "";
				GameObject.Find("GadgetDescText3").GetComponent<Text>().text = "";
				GameObject.Find("g3textInfo").GetComponent<Text>().text = "";
				Destroy(GameObject.Find("gadgetPlate3"));
			}
		}else{
			GameObject.Find("g3textInfo").GetComponent<Text>().text = "";

			if(GlobalGameSettings.SharedInstance.firstOpenGadget[2] == 0)
			{
				GameObject.Find("MainButtons").transform.position = new Vector3(0,-20,0);
				GlobalGameSettings.SharedInstance.firstOpenGadget[2] = 1;
				newGadgetWindow.position = new Vector3(0,0,0);
				newGadgetIcon.sprite = newGadgetsSprites[2];
				NewGadgetWindowText.text = "Box";
				Destroy(GameObject.Find("lockpickTitle"));
				Destroy(GameObject.Find("photoTitle"));
				Destroy(GameObject.Find("shockerTitle"));
				if(GlobalGameSettings.SharedInstance.levels[6] < 2)
				{
					gadgetPriceText3.text = "";
					GlobalGameSettings.SharedInstance.gadgets[2] = 1;
					setSlot(3);
				}
			}
		}

		// Gadget 4 follows levels[10] and also decides card 5. While gadget 4 is locked, card 5 is
		// blanked and its plate destroyed in both branches. Once gadget 4 is unlocked, card 5
		// becomes a "New Item" teaser.
		if(GlobalGameSettings.SharedInstance.levels[10] == 0)
		{
			buyGadget4Button.transform.position = new Vector3(-2.9f,-60,0);
			if(!firstGadgetNewItem)
			{
				gadgetPlate4.sprite = gadgetPlateEmpty;
				GameObject.Find("pgadget4").GetComponent<SpriteRenderer>().sprite = newItem;
				GameObject.Find("GadgetTitleText4").GetComponent<Text>().text = "New Item";
				GameObject.Find("GadgetDescText4").GetComponent<Text>().text = "Not available yet";
				firstGadgetNewItem = true;
				GameObject.Find("g5textInfo").GetComponent<Text>().text = "";
				Destroy(GameObject.Find("gadgetPlate5"));
			}else{
				GameObject.Find("GadgetTitleText4").GetComponent<Text>().text = "";
				GameObject.Find("GadgetDescText4").GetComponent<Text>().text = "";
				GameObject.Find("g4textInfo").GetComponent<Text>().text = "";
				Destroy(GameObject.Find("gadgetPlate4"));
				GameObject.Find("GadgetTitleText5").GetComponent<Text>().text = "";
				GameObject.Find("GadgetDescText5").GetComponent<Text>().text = "";
				GameObject.Find("g5textInfo").GetComponent<Text>().text = "";
				Destroy(GameObject.Find("gadgetPlate5"));
			}
			
		}else{
			GameObject.Find("g4textInfo").GetComponent<Text>().text = "";

			if(GlobalGameSettings.SharedInstance.firstOpenGadget[3] == 0)
			{
				GameObject.Find("MainButtons").transform.position = new Vector3(0,-20,0);
				GlobalGameSettings.SharedInstance.firstOpenGadget[3] = 1;
				newGadgetWindow.position = new Vector3(0,0,0);
				newGadgetIcon.sprite = newGadgetsSprites[3];
				NewGadgetWindowText.text = "Stun gun";
				Destroy(GameObject.Find("lockpickTitle"));
				Destroy(GameObject.Find("photoTitle"));
				Destroy(GameObject.Find("boxTitle"));
				if(GlobalGameSettings.SharedInstance.levels[10] < 2)
				{
					gadgetPriceText4.text = "";
					GlobalGameSettings.SharedInstance.gadgets[3] = 1;
					setSlot(4);
				}
			}

			// Card 5 is shown as a teaser whenever levels[10] is nonzero. No branch here makes it
			// buyable.
			gadgetPlate5.sprite = gadgetPlateEmpty;
			GameObject.Find("pgadget5").GetComponent<SpriteRenderer>().sprite = newItem;
			GameObject.Find("GadgetTitleText5").GetComponent<Text>().text = "New Item";
			GameObject.Find("GadgetDescText5").GetComponent<Text>().text = "Not available yet";

		}
		// Card 6 is destroyed on every Start.
		Destroy(GameObject.Find("gadgetPlate6"));

	}

	void Update()
	{

		// The M key adds 5000 coins on every press, in the editor and development builds only.
		if(Debug.isDebugBuild && Input.GetKeyDown(KeyCode.M))
		{
			GlobalGameSettings.SharedInstance.totalMoney += 5000;
			MoneyCounter.showScore(GlobalGameSettings.SharedInstance.totalMoney);
		}

		//Get current Finger or Mouse position
		mousePos = GetInputPosition();
		// ScreenToWorldPoint keeps the camera's depth in z. Setting z to 0 puts the point on the
		// 2D plane the colliders sit on.
		inputPos = guiCamera.ScreenToWorldPoint(mousePos);
        inputPos.z = 0;

		// A zero direction makes this raycast return the collider under the point itself. The 1.5
		// distance does not matter for a zero-length cast.
		hit = Physics2D.Raycast(inputPos, new Vector2(0,0), 1.5f, mask);

		//Input Button Down to get Button colliders
		if (HasInput() && hit.collider != null)
		{
			// Cleared before dispatch, so only the card hit this frame can show its pressed sprite
			// in refreshGadgetsSlots.
			clearButtonGadgetsDown();

			// Buying a slot unlocks slot index 1 first, then slot index 2; slot index 0 is never
			// -1 in this code. The price is deducted after the unlock checks, whether or not
			// either slot was -1.
			if(hit.collider.name == "buySlot")
			{
				// Money equal to the price is enough: 500 coins buy an item costing 500.
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[0] >= 0)
				{
					if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == -1)
					{
						GlobalGameSettings.SharedInstance.gadgetSlots[1] = 0;
					}else if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == -1)
					{
						GlobalGameSettings.SharedInstance.gadgetSlots[2] = 0;
						beltPriceText.text = "";
					}
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[0];
					MoneyCounter.refreshTotalMoney();
					// While slot index 2 is still locked, the price is reset to gadgetSlotPrice
					// and shown for the next purchase. After the last slot is bought, the belt
					// price text stays cleared.
					if(GlobalGameSettings.SharedInstance.gadgetSlots[2] < 0)
					{
						GlobalGameSettings.SharedInstance.gadgetsPrice[0] = GlobalGameSettings.SharedInstance.gadgetSlotPrice;
						beltPriceText.text = GlobalGameSettings.SharedInstance.gadgetsPrice[0].ToString();
					}
					
				}
			}
			// Each card has one button object whose name refreshGadgetsSlots switches between
			// buyGadgetN, equipGadgetN and removeGadgetN, so only one branch of this chain can
			// match. Names change only at the end of Update, so the checks below see this frame's
			// names.
			if(hit.collider.name == "buyGadget1")
			{
				// Gadget N's price sits at gadgetsPrice[N], while its flag is gadgets[N-1] and
				// setSlot takes N itself. For example, gadget 1 uses price index 1, flag index 0
				// and setSlot(1).
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[1] >= 0)
				{
					gadgetPriceText1.text = "";
					GlobalGameSettings.SharedInstance.gadgets[0] = 1;
					// setSlot sets gadgets[0] back to 0 when it finds a slot. If all slots are
					// full, it swaps out the gadget in slot index 0. If no slot is usable, the
					// flag stays 1 and the card shows an equip button.
					setSlot(1);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[1];
					MoneyCounter.refreshTotalMoney();

					// The same item_bought event, with name, type and price, goes to both Unity
					// Analytics and Firebase Analytics. The price is read after the deduction, but
					// the price itself is unchanged.
					var eventName = "item_bought";
					var eventParameters = new Dictionary<string, object>();
					eventParameters.Add("item_name","Master key");
					eventParameters.Add("item_type","gadget");
					eventParameters.Add("item_price",GlobalGameSettings.SharedInstance.gadgetsPrice[1]);
					Analytics.CustomEvent (eventName, eventParameters);
					Firebase.Analytics.FirebaseAnalytics.LogEvent("item_bought",
                        new Parameter("item_name", "Master key"),
						new Parameter("item_type", "gadget"),
                        new Parameter("item_price", GlobalGameSettings.SharedInstance.gadgetsPrice[1]));
				}
				// Set whether or not the purchase succeeded. refreshGadgetsSlots acts on it only
				// if this card gets re-skinned.
				gadgetButtonDown[0] = 1;
			}else if(hit.collider.name == "removeGadget1")
			{
				// Empties the slot holding gadget 1 (the slot becomes 0, not -1). Setting the flag
				// to 1 then makes refreshGadgetsSlots turn the button into equipGadget1.
				removeSlot(1);
				GlobalGameSettings.SharedInstance.gadgets[0] = 1;
				gadgetButtonDown[0] = 1;
			}else if(hit.collider.name == "equipGadget1")
			{
				// Equipping a gadget that is already owned costs nothing. setSlot picks the first
				// empty slot, or replaces the gadget in slot index 0 when all three are full.
				setSlot(1);
				gadgetButtonDown[0] = 1;
			}
			if(hit.collider.name == "buyGadget2")
			{
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[2] >= 0)
				{
					gadgetPriceText2.text = "";
					GlobalGameSettings.SharedInstance.gadgets[1] = 1;
					setSlot(2);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[2];
					MoneyCounter.refreshTotalMoney();

					var eventName = "item_bought";
					var eventParameters = new Dictionary<string, object>();
					eventParameters.Add("item_name","Instant photo");
					eventParameters.Add("item_type","gadget");
					eventParameters.Add("item_price",GlobalGameSettings.SharedInstance.gadgetsPrice[2]);
					Analytics.CustomEvent (eventName, eventParameters);
					Firebase.Analytics.FirebaseAnalytics.LogEvent("item_bought",
                        new Parameter("item_name", "Instant photo"),
						new Parameter("item_type", "gadget"),
                        new Parameter("item_price", GlobalGameSettings.SharedInstance.gadgetsPrice[2]));
				}
				gadgetButtonDown[1] = 1;
			}else if(hit.collider.name == "removeGadget2")
			{
				removeSlot(2);
				GlobalGameSettings.SharedInstance.gadgets[1] = 1;
				gadgetButtonDown[1] = 1;
			}else if(hit.collider.name == "equipGadget2")
			{
				setSlot(2);
				gadgetButtonDown[1] = 1;
			}
			if(hit.collider.name == "buyGadget3")
			{
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[3] >= 0)
				{
					gadgetPriceText3.text = "";
					GlobalGameSettings.SharedInstance.gadgets[2] = 1;
					setSlot(3);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[3];
					MoneyCounter.refreshTotalMoney();

					var eventName = "item_bought";
					var eventParameters = new Dictionary<string, object>();
					eventParameters.Add("item_name","Box");
					eventParameters.Add("item_type","gadget");
					eventParameters.Add("item_price",GlobalGameSettings.SharedInstance.gadgetsPrice[3]);
					Analytics.CustomEvent (eventName, eventParameters);
					Firebase.Analytics.FirebaseAnalytics.LogEvent("item_bought",
                        new Parameter("item_name", "Box"),
						new Parameter("item_type", "gadget"),
                        new Parameter("item_price", GlobalGameSettings.SharedInstance.gadgetsPrice[3]));
				}
				gadgetButtonDown[2] = 1;
			}else if(hit.collider.name == "removeGadget3")
			{
				removeSlot(3);
				GlobalGameSettings.SharedInstance.gadgets[2] = 1;
				gadgetButtonDown[2] = 1;
			}else if(hit.collider.name == "equipGadget3")
			{
				setSlot(3);
				gadgetButtonDown[2] = 1;
			}
			if(hit.collider.name == "buyGadget4")
			{
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[4] >= 0)
				{
					gadgetPriceText4.text = "";
					GlobalGameSettings.SharedInstance.gadgets[3] = 1;
					setSlot(4);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[4];
					MoneyCounter.refreshTotalMoney();

					var eventName = "item_bought";
					var eventParameters = new Dictionary<string, object>();
					eventParameters.Add("item_name","Stun gun");
					eventParameters.Add("item_type","gadget");
					eventParameters.Add("item_price",GlobalGameSettings.SharedInstance.gadgetsPrice[4]);
					Analytics.CustomEvent (eventName, eventParameters);
					Firebase.Analytics.FirebaseAnalytics.LogEvent("item_bought",
                        new Parameter("item_name", "Stun gun"),
						new Parameter("item_type", "gadget"),
                        new Parameter("item_price", GlobalGameSettings.SharedInstance.gadgetsPrice[4]));
				}
				gadgetButtonDown[3] = 1;
			}else if(hit.collider.name == "removeGadget4")
			{
				removeSlot(4);
				GlobalGameSettings.SharedInstance.gadgets[3] = 1;
				gadgetButtonDown[3] = 1;
			}else if(hit.collider.name == "equipGadget4")
			{
				setSlot(4);
				gadgetButtonDown[3] = 1;
			}
			// Cards 5 and 6 buy, equip and remove like the others but send no analytics events.
			// Their price texts are not set by refreshGadgetsSlots.
			if(hit.collider.name == "buyGadget5")
			{
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[5] >= 0)
				{
					gadgetPriceText5.text = "";
					GlobalGameSettings.SharedInstance.gadgets[4] = 1;
					setSlot(5);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[5];
					MoneyCounter.refreshTotalMoney();
				}
				gadgetButtonDown[4] = 1;
			}else if(hit.collider.name == "removeGadget5")
			{
				removeSlot(5);
				GlobalGameSettings.SharedInstance.gadgets[4] = 1;
				gadgetButtonDown[4] = 1;
			}else if(hit.collider.name == "equipGadget5")
			{
				setSlot(5);
				gadgetButtonDown[4] = 1;
			}
			if(hit.collider.name == "buyGadget6")
			{
				if(GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice[6] >= 0)
				{
					gadgetPriceText6.text = "";
					GlobalGameSettings.SharedInstance.gadgets[5] = 1;
					setSlot(6);
					GlobalGameSettings.SharedInstance.totalMoney -= GlobalGameSettings.SharedInstance.gadgetsPrice[6];
					MoneyCounter.refreshTotalMoney();
				}
				gadgetButtonDown[5] = 1;
			}else if(hit.collider.name == "removeGadget6")
			{
				removeSlot(6);
				GlobalGameSettings.SharedInstance.gadgets[5] = 1;
				gadgetButtonDown[5] = 1;
			}else if(hit.collider.name == "equipGadget6")
			{
				setSlot(6);
				gadgetButtonDown[5] = 1;
			}

			/// Remove Gadget from Slot 
			if(hit.collider.name == "gadgetSlotRemove1")
			{
				// The slot's value is taken as a gadget number and is used as index
				// gadgetNumberRemove-1. refreshGadgetsSlots moves this button to its in-view
				// position (0.3, 0.28) when the slot holds a gadget, and to y -20 otherwise.
				gadgetNumberRemove = GlobalGameSettings.SharedInstance.gadgetSlots[0];
				removeSlot(gadgetNumberRemove);
				GlobalGameSettings.SharedInstance.gadgets[gadgetNumberRemove-1] = 1;
				// Plays the button's click sound directly, since this path sets no
				// gadgetButtonDown flag.
				gadgetSlotRemove1.GetComponent<ButtonScript>().playClick();
			}
			if(hit.collider.name == "gadgetSlotRemove2")
			{
				gadgetNumberRemove = GlobalGameSettings.SharedInstance.gadgetSlots[1];
				removeSlot(gadgetNumberRemove);
				GlobalGameSettings.SharedInstance.gadgets[gadgetNumberRemove-1] = 1;
				gadgetSlotRemove2.GetComponent<ButtonScript>().playClick();
			}
			if(hit.collider.name == "gadgetSlotRemove3")
			{
				gadgetNumberRemove = GlobalGameSettings.SharedInstance.gadgetSlots[2];
				removeSlot(gadgetNumberRemove);
				GlobalGameSettings.SharedInstance.gadgets[gadgetNumberRemove-1] = 1;
				gadgetSlotRemove3.GetComponent<ButtonScript>().playClick();
			}
			// Runs after any press that hit a collider, even one matching no branch, so button
			// names and slot sprites are rebuilt from the current settings.
			refreshGadgetsSlots();
		}


	}


	/// <summary>
	/// Puts gadgetNumber (1–6) into the first slot equal to 0 and marks the gadget as equipped by
	/// setting gadgets[gadgetNumber-1] to 0. Example: with slots [3, 5, 2] all full, setSlot(1)
	/// calls removeSlot(3), sets gadgets[2] to 1 and gives [1, 5, 2] with gadgets[0] = 0. Locked
	/// slots (-1) are skipped. If no branch matches, nothing changes.
	/// </summary>
	void setSlot(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == 0)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == 0)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[1] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == 0)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[2] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[0] > 0)
		{
			gadgetNumberRemove = GlobalGameSettings.SharedInstance.gadgetSlots[0];
			removeSlot(gadgetNumberRemove);
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumberRemove-1] = 1;

			GlobalGameSettings.SharedInstance.gadgetSlots[0] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}
	}
	/// <summary>
	/// Empties the first slot (index 0, then 1, then 2) holding gadgetNumber, setting it to 0 so
	/// the slot stays bought. A number in no slot changes nothing. The caller resets the gadgets
	/// flag.
	/// </summary>
	void removeSlot(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = 0;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[1] = 0;
		}else if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[2] = 0;
		}
	}

	/// <summary>
	/// Resets all six press flags; the 6 matches the length of gadgetButtonDown.
	/// </summary>
	void clearButtonGadgetsDown()
	{
		for (int i = 0; i < 6; i++) {
			gadgetButtonDown[i] = 0;
		}
	}

	/// <summary>
	/// Rebuilds the shop visuals from the settings in three passes. Cards whose gadgets flag is 1
	/// become equip buttons. Each slot is drawn as filled, empty or unbought. Cards whose gadget
	/// sits in any slot become remove buttons. The remove pass runs last, so it wins over the equip
	/// pass. Buttons matching neither pass keep their current sprites and name.
	/// </summary>
	void refreshGadgetsSlots()
	{
		//gadget 1
		if(GlobalGameSettings.SharedInstance.gadgets[0] == 1)
		{
			buyGadget1Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget1Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[0] == 1)
				buyGadget1Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget1Button.name = "equipGadget1";
		}
		//gadget 2
		if(GlobalGameSettings.SharedInstance.gadgets[1] == 1)
		{
			buyGadget2Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget2Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[1] == 1)
				buyGadget2Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget2Button.name = "equipGadget2";
		}
		//gadget 3
		if(GlobalGameSettings.SharedInstance.gadgets[2] == 1)
		{
			buyGadget3Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget3Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[2] == 1)
				buyGadget3Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget3Button.name = "equipGadget3";
		}
		//gadget 4
		if(GlobalGameSettings.SharedInstance.gadgets[3] == 1)
		{
			buyGadget4Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget4Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[3] == 1)
				buyGadget4Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget4Button.name = "equipGadget4";
		}
		//gadget 5
		if(GlobalGameSettings.SharedInstance.gadgets[4] == 1)
		{
			buyGadget5Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget5Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[4] == 1)
				buyGadget5Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget5Button.name = "equipGadget5";
		}
		//gadget 6
		if(GlobalGameSettings.SharedInstance.gadgets[5] == 1)
		{
			buyGadget6Button.GetComponent<ButtonScript>().buttonUpSprite = equipGadget;
			buyGadget6Button.GetComponent<ButtonScript>().buttonDownSprite = equipGadgetDown;
			if(gadgetButtonDown[5] == 1)
				buyGadget6Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
			buyGadget6Button.name = "equipGadget6";
		}

		//gadget Slots
		//Slot 1
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] > 0)
		{
				tableGadget1.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[0]];
				gadgetSlot1.sprite = slotGadget;
				slotGadget1.sprite = tableGadget1.sprite;
				gadgetSlotNumber1.sprite = slotGadgetNumber1;
				gadgetSlotRemove1.localPosition = new Vector3(0.3f,0.28f,0);
		}else{
				tableGadget1.sprite = gadgetsSprites[0];
			if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == 0)
			{
				gadgetSlot1.sprite = slotGadget;
				slotGadget1.sprite = tableGadget1.sprite;
				gadgetSlotNumber1.sprite = slotGadgetNumber1;
				gadgetSlotRemove1.localPosition = new Vector3(0.3f,-20f,0);
			}else{
				gadgetSlot1.sprite = slotGadgetEmpty;
				slotGadget1.sprite = gadgetsSprites[0];
				gadgetSlotNumber1.sprite = gadgetsSprites[0];
				gadgetSlotRemove1.localPosition = new Vector3(0.3f,-20f,0);
			}
		}
		//Slot 2
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] > 0)
		{
				tableGadget2.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[1]];
				gadgetSlot2.sprite = slotGadget;
				slotGadget2.sprite = tableGadget2.sprite;
				gadgetSlotNumber2.sprite = slotGadgetNumber2;
				gadgetSlotRemove2.localPosition = new Vector3(0.3f,0.28f,0);
				belt.sprite = belt3;
				BeltTitleText.text = "Special Belt";
		}else{
				tableGadget2.sprite = gadgetsSprites[0];
			if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == 0)
			{
				gadgetSlot2.sprite = slotGadget;
				slotGadget2.sprite = tableGadget2.sprite;
				gadgetSlotNumber2.sprite = slotGadgetNumber2;
				gadgetSlotRemove2.localPosition = new Vector3(0.3f,-20f,0);
				belt.sprite = belt3;
				BeltTitleText.text = "Special Belt";
			}else{
				gadgetSlot2.sprite = slotGadgetEmpty;
				slotGadget2.sprite = gadgetsSprites[0];
				gadgetSlotNumber2.sprite = gadgetsSprites[0];
				gadgetSlotRemove2.localPosition = new Vector3(0.3f,-20f,0);
			}
		}
		//Slot 3
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] > 0)
		{
				tableGadget3.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[2]];
				gadgetSlot3.sprite = slotGadget;
				slotGadget3.sprite = tableGadget3.sprite;
				gadgetSlotNumber3.sprite = slotGadgetNumber3;
				gadgetSlotRemove3.localPosition = new Vector3(0.3f,0.28f,0);
				belt.transform.localPosition = new Vector3(1.9f,-20f,0);
				BeltTitleText.text = "";
				BeltDescText.text = "";
		}else{
				tableGadget3.sprite = gadgetsSprites[0];
			if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == 0)
			{
				gadgetSlot3.sprite = slotGadget;
				slotGadget3.sprite = tableGadget3.sprite;
				gadgetSlotNumber3.sprite = slotGadgetNumber3;
				gadgetSlotRemove3.localPosition = new Vector3(0.3f,-20f,0);
				belt.transform.localPosition = new Vector3(1.9f,-20f,0);
				BeltTitleText.text = "";
				BeltDescText.text = "";
			}else{
				gadgetSlot3.sprite = slotGadgetEmpty;
				slotGadget3.sprite = gadgetsSprites[0];
				gadgetSlotNumber3.sprite = gadgetsSprites[0];
				gadgetSlotRemove3.localPosition = new Vector3(0.3f,-20f,0);
			}
		}

		//gadget remove ?
		for (int i = 0; i < 3; i++) {

			//gadget 1
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 1)
			{
				buyGadget1Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget1Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[0] == 1)
					buyGadget1Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget1Button.name = "removeGadget1";
			}
			//gadget 2
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 2)
			{
				buyGadget2Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget2Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[1] == 1)
					buyGadget2Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget2Button.name = "removeGadget2";
			}
			//gadget 3
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 3)
			{
				buyGadget3Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget3Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[2] == 1)
					buyGadget3Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget3Button.name = "removeGadget3";
			}
			//gadget 4
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 4)
			{
				buyGadget4Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget4Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[3] == 1)
					buyGadget4Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget4Button.name = "removeGadget4";
			}
			//gadget 5
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 5)
			{
				buyGadget5Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget5Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[4] == 1)
					buyGadget5Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget5Button.name = "removeGadget5";
			}
			//gadget 6
			if(GlobalGameSettings.SharedInstance.gadgetSlots[i] == 6)
			{
				buyGadget6Button.GetComponent<ButtonScript>().buttonUpSprite = removeGadget;
				buyGadget6Button.GetComponent<ButtonScript>().buttonDownSprite = removeGadgetDown;
				if(gadgetButtonDown[5] == 1)
					buyGadget6Button.GetComponent<ButtonScript>().changeSpritesManual(false,true);
				buyGadget6Button.name = "removeGadget6";
			}
		}



		// Prices are shown only on buttons still named buyGadgetN. Cards 2–4 also need their
		// unlocking levels value to be above 0, so teaser cards stay without a price.
		if(buyGadget1Button.name == "buyGadget1")
		{
			gadgetPriceText1.text = GlobalGameSettings.SharedInstance.gadgetsPrice[1].ToString();
		}
		if(buyGadget2Button.name == "buyGadget2" && GlobalGameSettings.SharedInstance.levels[3] > 0)
		{
			gadgetPriceText2.text = GlobalGameSettings.SharedInstance.gadgetsPrice[2].ToString();
		}
		if(buyGadget3Button.name == "buyGadget3" && GlobalGameSettings.SharedInstance.levels[6] > 0)
		{
			gadgetPriceText3.text = GlobalGameSettings.SharedInstance.gadgetsPrice[3].ToString();
		}
		if(buyGadget4Button.name == "buyGadget4" && GlobalGameSettings.SharedInstance.levels[10] > 0)
		{
			gadgetPriceText4.text = GlobalGameSettings.SharedInstance.gadgetsPrice[4].ToString();
		}
	}

	/// <summary>
	/// True only in the frame the left mouse button goes down, so each press is handled once.
	/// </summary>
	private bool HasInput()
	{
		return Input.GetMouseButtonDown(0);
	}

	private bool InputReleased()
	{
		return Input.GetMouseButtonUp(0);
	}

	/// <summary>
	/// Screen position in pixels. Update turns it into world space through guiCamera.
	/// </summary>
	private Vector3 GetInputPosition()
	{
		return Input.mousePosition;
	}
}
