// The BobsRoom scene (the secret room): Bob in his costume ("Costumes"), the money counter, the
// daily bonus button, the main buttons, and the costume, gadget and trophy panels, which wait out of
// view at y = -20 until their button opens them, with the new-gadget and new-costume windows and
// the costume purchase dialog. Buttons sit on layer 5 (UI), where ButtonScript looks for taps.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	static partial class Scenes
	{
		/// <summary>
		/// The builder makes the camera first, so that Host finds "MainCamera" for clicks and
		/// "show". The room objects are then built in a fixed order.
		/// </summary>
		static void BobsRoom()
		{
			Build.Camera();
			RoomBob();
			// Three table images sit at x 4.3, 5.1 and 5.9 (3.5 + 0.8 * i). Each starts on the
			// "noGadget" sprite.
			for (int i = 1; i <= 3; i++) Build.Image("tableGadget" + i, 3.5f + 0.8f * i, -3.2f, null, "noGadget");

			MoneyCounterScript money = Build.Obj("MoneyCounter", 6f, 4.4f).AddComponent<MoneyCounterScript>();
			// The list holds digit0..digit9, so the index of each sprite equals the digit it
			// shows.
			money.digits = Build.Sprites("digit", 0, 9);
			money.isTotalMoneyCounter = true;
			Digits("mdc", money.transform);
			RoomButton("roomBackButton", -7.6f, 4.4f, null, 1f, 0.8f);

			// Parked at y -20, below the camera's view, so Host.Click answers "not on screen"
			// until something moves the button up. The storage counter is its child, so it moves
			// with the button.
			GameObject takeMoney = RoomButton("takeMoneyButton", 0f, -20f, null, 1.2f, 0.5f);
			UniversalCounterScript storage = Build.Obj("StorageMoneyCounter", 1f, 0f, takeMoney.transform).AddComponent<UniversalCounterScript>();
			storage.digits = Build.Sprites("digit", 0, 9);
			// The digitsName must equal the prefix passed to Digits on the next lines, which names
			// the six images smc1..smc6.
			storage.digitsName = "smc";
			storage.isDailyBonusCounter = true;
			Digits("smc", storage.transform);

			// This container sits at the origin, so its buttons' local positions are also their
			// world positions.
			Transform mainButtons = Build.Obj("MainButtons", 0f, 0f).transform;
			RoomButton("changeCostume", -3f, -4.4f, mainButtons, 2f, 0.8f);
			RoomButton("getGadget", 0f, -4.4f, mainButtons, 2f, 0.8f);
			RoomButton("manageTrophiesButton", 3f, -4.4f, mainButtons, 2f, 0.8f);

			GadgetShop();
			TrophyShop();
			CostumeShop();

			Transform newCostume = Build.Obj("newCostumeWindow", 0f, -20f).transform;
			RoomButton("newCostumeConfirmButton", -1.5f, -2f, newCostume, 1.5f, 0.8f);
			RoomButton("newCostumeCloseButton", 1.5f, -2f, newCostume, 1.5f, 0.8f);

			// Built last, so the shops' Start finds the canvases' texts before its Start hides them.
			BobRoomInputManagerScript manager = Build.Obj("BobRoomManager", 0f, 0f).AddComponent<BobRoomInputManagerScript>();
			manager.url = Host.TimeUrl;
			// There are 24 descriptions, "Costume 1" to "Costume 24", the same count as the hat
			// regions per side that Build.Bob adds.
			manager.costumeDescText = new string[24];
			for (int i = 0; i < 24; i++) manager.costumeDescText[i] = "Costume " + (i + 1);
		}

		/// <summary>Bob, who wears the costume: skins "skin" + n and the hat pictures of the hat slot.</summary>
		static void RoomBob()
		{
			GameObject bob = Build.Obj("Costumes", -5.5f, -1.5f);
			Build.Bob(bob).AnimationName = "idle";
			// Build.Bob has already added the SkeletonAnimation and ChangeSkeletonElements, so
			// both are on the object before CostumeManagerScript is added.
			bob.AddComponent<CostumeManagerScript>();
		}

		/// <summary>The belt with the slot purchase, the three gadget slots, six gadget plates with
		/// their buy buttons, and the new-gadget window.</summary>
		static void GadgetShop()
		{
			// The panel is parked at y -20. Build.Image with no sprite name gives it the sprite
			// "gadgetBack".
			GameObject back = Build.Image("gadgetBack", 0f, -20f).gameObject;
			GadgetsShopScript shop = back.AddComponent<GadgetsShopScript>();
			shop.slotGadget = Build.Sprite("slotGadget");
			shop.slotGadgetEmpty = Build.Sprite("slotGadgetEmpty");
			shop.slotGadgetNumber1 = Build.Sprite("slotGadgetNumber1");
			shop.slotGadgetNumber2 = Build.Sprite("slotGadgetNumber2");
			shop.slotGadgetNumber3 = Build.Sprite("slotGadgetNumber3");
			shop.equipGadget = Build.Sprite("equipGadget");
			shop.equipGadgetDown = Build.Sprite("equipGadgetDown");
			shop.removeGadget = Build.Sprite("removeGadget");
			shop.removeGadgetDown = Build.Sprite("removeGadgetDown");
			shop.gadgetPlate = Build.Sprite("gadgetPlate");
			shop.gadgetPlateEmpty = Build.Sprite("gadgetPlateEmpty");
			shop.gadgetsSprites = Build.Sprites("gadget", 1, 6);
			// Inserting noGadget at index 0 shifts gadget1..gadget6 to indices 1..6, so index n
			// shows gadget n. For example, gadgetsSprites[3] is "gadget3".
			shop.gadgetsSprites.Insert(0, Build.Sprite("noGadget"));
			shop.belt3 = Build.Sprite("belt3");
			shop.newGadgetsSprites = Build.Sprites("newGadget", 1, 4);
			shop.newItem = Build.Sprite("newItem");
			Transform t = back.transform;

			RoomButton("closeGadgetsButton", 7.5f, 3.7f, t, 0.8f, 0.8f);
			for (int i = 1; i <= 3; i++)
			{
				// The slots sit at local x -4, -2.5 and -1. Each slot's remove button starts at
				// local y -20, below the slot.
				Transform slot = Build.Image("gadgetSlot" + i, -5.5f + 1.5f * i, 2.5f, t, "slotGadgetEmpty").transform;
				Build.Image("slotGadget" + i, 0f, 0f, slot, "noGadget");
				Build.Image("gadgetSlotNumber" + i, -0.3f, 0.3f, slot, "noGadget");
				RoomButton("gadgetSlotRemove" + i, 0.3f, -20f, slot, 0.3f, 0.3f);
			}
			Transform belt = Build.Image("belt", 1.9f, 2.5f, t).transform;
			RoomButton("buySlot", 0f, -0.8f, belt, 1.6f, 0.5f);
			PriceCounter(0, 1f, -0.8f, belt);

			// GadgetCanvas is a root object, so its labels do not move with gadgetBack. Their
			// coordinates equal the plates' local ones, which are the plates' world positions only
			// while the panel is at the origin.
			Transform canvas = Build.Obj("GadgetCanvas", 0f, 0f).transform;
			Build.Label("BeltTitleText", 1.9f, 3.2f, canvas, "Advanced Belt");
			Build.Label("BeltDescText", 3.5f, 2.5f, canvas, "One more gadget slot");
			Build.Label("beltPriceText", 1.9f, 1.7f, canvas);
			string[] titles = { "Master key", "Instant photo", "Box", "Stun gun", "Shocker" };
			for (int i = 1; i <= 6; i++)
			{
				// The column comes from (i - 1) % 3 and the row from i <= 3. For example, plate 5
				// lands at (-0.05, -2.2).
				float x = new[] { -2.9f, -0.05f, 2.76f }[(i - 1) % 3], y = i <= 3 ? 1.2f : -2.2f;
				Transform plate = Build.Image("gadgetPlate" + i, x, y, t, "gadgetPlate").transform;
				Build.Label("gadgetPriceText" + i, x, y - 1.1f, canvas);
				// Only plates 1 to 4 get a buy button and a price counter, numbered like the
				// plate.
				if (i <= 4)
				{
					RoomButton("buyGadget" + i, x, y - 1.1f, t, 1.6f, 0.5f);
					PriceCounter(i, x + 1f, y - 1.1f, t);
				}
				// Plates 1 and 6 get no icon, title, description or level text.
				if (i == 1 || i == 6) continue;
				Build.Image("pgadget" + i, 0f, 0.2f, plate, "gadget" + i);
				Build.Label("GadgetTitleText" + i, x, y + 0.7f, canvas, titles[i - 1]);
				Build.Label("GadgetDescText" + i, x, y - 0.5f, canvas, titles[i - 1] + " for the levels");
				// For plate i, the title and the level number both come from entry i - 1. For
				// example, plate 3 gets "Box" and "Opens after level 7".
				Build.Label("g" + i + "textInfo", x, y, canvas, "Opens after level " + new[] { 0, 4, 7, 11, 13 }[i - 1]);
			}

			Transform window = Build.Obj("newGadgetWindow", 0f, -20f).transform;
			Build.Image("newGadgetIcon", 0f, 1f, window, "newGadget1");
			Build.Label("NewGadgetWindowText", 0f, 0f, window);
			foreach (string title in new[] { "lockpickTitle", "photoTitle", "boxTitle", "shockerTitle" }) Build.Image(title, 0f, 2.5f, window);
			RoomButton("newGadgetConfirmButton", -1.5f, -2f, window, 1.5f, 0.8f);
			RoomButton("newGadgetCloseButton", 1.5f, -2f, window, 1.5f, 0.8f);
		}

		/// <summary>Thirteen trophies, three trophy slots and the purchase of slots 2 and 3.</summary>
		static void TrophyShop()
		{
			GameObject back = Build.Image("trophiesBack", 0f, -20f).gameObject;
			TrophyShopScript shop = back.AddComponent<TrophyShopScript>();
			// There are fourteen sprites, trophy0 to trophy13. The buttons and slot images all
			// start on trophy0.
			shop.trophies = Build.Sprites("trophy", 0, 13);
			shop.trophySlot = Build.Sprite("trophySlot");
			shop.trophySlotLocked = Build.Sprite("trophySlotLocked");
			Transform t = back.transform;
			RoomButton("closeTrophiesButton", 7.5f, 3.7f, t, 0.8f, 0.8f);
			for (int n = 1; n <= 13; n++)
				Build.Box(Build.Image("trophyButton" + n, n <= 7 ? -6f + 2f * (n - 1) : -5f + 2f * (n - 8), n <= 7 ? 2.6f : 1.2f, t, "trophy0").gameObject, 0.9f, 0.9f);
			for (int i = 1; i <= 3; i++)
			{
				Transform slot = Build.Image("trophySlot" + i, -4f + 2f * i, -1.8f, t, "trophySlotLocked").transform;
				Build.Box(slot.gameObject, 1.2f, 1.2f);
				Build.Image("slotTrophy" + i, 0f, 0f, slot, "trophy0");
				// Only slots 2 and 3 get a buy button. Their price counters are numbers 12 and 13
				// (10 + i), placed in the button's local space.
				if (i > 1)
				{
					Transform buy = RoomButton("buyTrophySlot" + i, 0f, -1.1f, slot, 1.2f, 0.5f).transform;
					PriceCounter(10 + i, 0f, -0.5f, buy);
				}
			}
			Build.Obj("TrophyCanvas", 0f, 0f);
		}

		/// <summary>Four costume buttons (a page of the list), the arrows, the page line, their texts
		/// and the purchase dialog.</summary>
		static void CostumeShop()
		{
			Transform t = Build.Image("costumeBack", 0f, -20f).transform;
			RoomButton("costumeWindowCloseButton", 7.5f, 3.7f, t, 0.8f, 0.8f);
			Build.Image("costumesList", 0f, 1.8f, t);
			Build.Image("costumeLineLeft", -2.86f, -2.02f, t);
			Build.Image("costumeLine", 0f, -2.02f, t);
			Build.Image("costumeLineRight", 2.86f, -2.02f, t);
			RoomButton("arrowButtonLeft", -7f, 0.5f, t, 0.8f, 1.2f);
			RoomButton("arrowButtonRight", 7f, 0.5f, t, 0.8f, 1.2f);
			Transform canvas = Build.Obj("CostumeCanvas", 0f, 0f).transform;
			for (int i = 1; i <= 4; i++)
			{
				// The four buttons sit at x -4.5, -1.5, 1.5 and 4.5.
				float x = -4.5f + 3f * (i - 1);
				ButtonScript b = RoomButton("costumeButton" + i, x, 0.5f, t, 2f, 2f).GetComponent<ButtonScript>();
				b.costumeButton = true;
				// These sprites replace the defaults that RoomButton set. The costume buttons
				// therefore use costumePutOn and costumePutOnDown instead of the Grey sprites, and
				// only these buttons get buttonLack.
				b.buttonUpSprite = Build.Sprite("costumeBuy");
				b.buttonDownSprite = Build.Sprite("costumeBuyDown");
				b.buttonLack = Build.Sprite("costumeLack");
				b.buttonPutonUpSprite = Build.Sprite("costumePutOn");
				b.buttonPutonDownSprite = Build.Sprite("costumePutOnDown");
				b.buttonTakeoffUpSprite = Build.Sprite("costumeTakeOff");
				b.buttonTakeoffDownSprite = Build.Sprite("costumeTakeOffDown");
				Build.Label("costumeText" + i, x, -0.9f, canvas);
				Build.Label("costumePriceText" + i, x, -1.4f, canvas);
			}
			// The dialog is placed at the origin rather than parked at y -20, so its buttons are
			// on screen as soon as the scene is built.
			Transform dialog = Build.Obj("confirmCostumeDialog", 0f, 0f).transform;
			Build.Label("costumeConfirmPrice", 0f, 0.5f, dialog);
			RoomButton("confirmButton", -1.5f, -1.5f, dialog, 1.5f, 0.8f);
			RoomButton("confirmCloseButton", 1.5f, -1.5f, dialog, 1.5f, 0.8f);
		}

		/// <summary>A room button: sprite NAME (NAMEDown pressed, NAMEGrey when money is short),
		/// collider on layer 5, click sound, ButtonScript.</summary>
		static GameObject RoomButton(string name, float x, float y, Transform parent, float width, float height)
		{
			// Build.Button gives the object the sprite named like the button and a solid box
			// collider of the given size.
			GameObject o = Build.Button(name, x, y, parent, width, height);
			o.layer = 5;
			Build.Audio(o, "click");
			ButtonScript b = o.AddComponent<ButtonScript>();
			b.buttonName = o;
			// The mask 1 << 5 (32) selects layer 5 alone, the layer set just above.
			b.layerMask = 1 << 5;
			b.buttonUpSprite = Build.Sprite(name);
			b.buttonDownSprite = Build.Sprite(name + "Down");
			// The Grey sprite serves as both the up and the down image for the put-on state.
			b.buttonPutonUpSprite = Build.Sprite(name + "Grey");
			b.buttonPutonDownSprite = Build.Sprite(name + "Grey");
			return o;
		}

		/// <summary>A PriceCounterScript showing price number n in the digits "gpc" + n + place.</summary>
		static void PriceCounter(int n, float x, float y, Transform parent)
		{
			PriceCounterScript price = Build.Obj("priceCounter" + n, x, y, parent).AddComponent<PriceCounterScript>();
			// The number n also names the digits. For example, n = 3 gives the images gpc31 to
			// gpc36.
			price.gameobjectNameNumber = n;
			price.digits = Build.Sprites("digit", 0, 9);
			Digits("gpc" + n, price.transform);
		}

		/// <summary>Six digit sprites PREFIX1 (ones, right) to PREFIX6.</summary>
		static void Digits(string prefix, Transform parent)
		{
			// Place 1 (the ones) sits at x 0, and each higher place sits 0.2 further left, so
			// place 6 is at -1.0. All six start on digit0.
			for (int place = 1; place <= 6; place++) Build.Image(prefix + place, -0.2f * (place - 1), 0f, parent, "digit0");
		}
	}
}
