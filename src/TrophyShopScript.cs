using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trophy panel in Bob's room. The shelf shows the trophies won (trophy n is won when
/// levels[n-1] == 2); a tap on one puts it into the first free trophy slot, or takes it out when it
/// is in a slot already, and a tap on a filled slot takes its trophy out. buyTrophySlot2 and
/// buyTrophySlot3 buy the second and third slots. The slots live in
/// GlobalGameSettings.trophySlots: -1 not bought, 0 empty, n trophy n.
/// </summary>
public class TrophyShopScript : MonoBehaviour {

	RaycastHit2D hit;
	public LayerMask mask = ~0;

	Vector3 inputPos;
	Camera guiCamera;
	Vector3 mousePos;

	/// <summary>
	/// trophies[n] is trophy n (1 to 13); trophies[0] is the empty picture, shown on the shelf for a
	/// trophy not won yet and in an empty slot.
	/// </summary>
	public List<Sprite> trophies = new List<Sprite>();
	public Sprite trophySlot;
	public Sprite trophySlotLocked;

	SpriteRenderer[] trophyButtons = new SpriteRenderer[13];
	SpriteRenderer[] slots = new SpriteRenderer[3];
	SpriteRenderer[] slotTrophies = new SpriteRenderer[3];
	Transform buyTrophySlot2;
	Transform buyTrophySlot3;

	MoneyCounterScript MoneyCounter;

	void Start () {
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

		for (int i = 0; i < 13; i++) {
			trophyButtons[i] = GameObject.Find("trophyButton"+(i+1)).GetComponent<SpriteRenderer>();
		}
		for (int i = 0; i < 3; i++) {
			slots[i] = GameObject.Find("trophySlot"+(i+1)).GetComponent<SpriteRenderer>();
			slotTrophies[i] = GameObject.Find("slotTrophy"+(i+1)).GetComponent<SpriteRenderer>();
		}
		buyTrophySlot2 = GameObject.Find("buyTrophySlot2").transform;
		buyTrophySlot3 = GameObject.Find("buyTrophySlot3").transform;

		MoneyCounter = GameObject.Find("MoneyCounter").GetComponent<MoneyCounterScript>();

		checkForNewTrophies();
	}

	void Update () {
		mousePos = GetInputPosition();
		inputPos = guiCamera.ScreenToWorldPoint(mousePos);
		inputPos.z = 0;

		// A zero direction makes the cast a point test at the pointer.
		hit = Physics2D.Raycast(inputPos, new Vector2(0,0), 1.5f, mask);

		if (HasInput() && hit.collider != null) {
			for (int n = 1; n <= 13; n++) {
				if (hit.collider.name == "trophyButton"+n && GlobalGameSettings.SharedInstance.levels[n-1] == 2) {
					if (GlobalGameSettings.SharedInstance.checkTrophyInSlots(n)) {
						takeOutTrophy(n);
					} else {
						putInTrophy(n);
					}
				}
			}
			for (int i = 0; i < 3; i++) {
				if (hit.collider.name == "trophySlot"+(i+1) && GlobalGameSettings.SharedInstance.trophySlots[i] > 0) {
					GlobalGameSettings.SharedInstance.trophySlots[i] = 0;
				}
			}
			if (hit.collider.name == "buyTrophySlot2") {
				buySlot(1, GlobalGameSettings.SharedInstance.trophySlotPrice2);
			}
			if (hit.collider.name == "buyTrophySlot3") {
				buySlot(2, GlobalGameSettings.SharedInstance.trophySlotPrice3);
			}
			checkForNewTrophies();
		}
	}

	/// <summary>
	/// Redraws the shelf and the slots: won trophies show their picture (dimmed while in a slot),
	/// the others the empty picture; slots show locked, empty or their trophy; the buy button of a
	/// bought slot goes out of view.
	/// </summary>
	public void checkForNewTrophies() {
		for (int n = 1; n <= 13; n++) {
			if (GlobalGameSettings.SharedInstance.levels[n-1] == 2) {
				trophyButtons[n-1].sprite = trophies[n];
				if (GlobalGameSettings.SharedInstance.checkTrophyInSlots(n)) {
					trophyButtons[n-1].color = new Color(.3f, .3f, .3f, 1f);
				} else {
					trophyButtons[n-1].color = new Color(1f, 1f, 1f, 1f);
				}
			} else {
				trophyButtons[n-1].sprite = trophies[0];
				trophyButtons[n-1].color = new Color(1f, 1f, 1f, 1f);
			}
		}
		for (int i = 0; i < 3; i++) {
			if (GlobalGameSettings.SharedInstance.trophySlots[i] == -1) {
				slots[i].sprite = trophySlotLocked;
			} else {
				slots[i].sprite = trophySlot;
			}
			if (GlobalGameSettings.SharedInstance.trophySlots[i] > 0) {
				slotTrophies[i].sprite = trophies[GlobalGameSettings.SharedInstance.trophySlots[i]];
			} else {
				slotTrophies[i].sprite = trophies[0];
			}
		}
		if (GlobalGameSettings.SharedInstance.trophySlots[1] >= 0) {
			buyTrophySlot2.localPosition = new Vector3(buyTrophySlot2.localPosition.x, -20f, 0);
		}
		if (GlobalGameSettings.SharedInstance.trophySlots[2] >= 0) {
			buyTrophySlot3.localPosition = new Vector3(buyTrophySlot3.localPosition.x, -20f, 0);
		}
	}

	void putInTrophy(int trophyNumber) {
		for (int i = 0; i < 3; i++) {
			if (GlobalGameSettings.SharedInstance.trophySlots[i] == 0) {
				GlobalGameSettings.SharedInstance.trophySlots[i] = trophyNumber;
				return;
			}
		}
	}

	void takeOutTrophy(int trophyNumber) {
		for (int i = 0; i < 3; i++) {
			if (GlobalGameSettings.SharedInstance.trophySlots[i] == trophyNumber) {
				GlobalGameSettings.SharedInstance.trophySlots[i] = 0;
			}
		}
	}

	/// <summary>
	/// Affordable when money minus price is zero or more, the same test ButtonScript greys the buy
	/// buttons by.
	/// </summary>
	void buySlot(int slotIndex, int price) {
		if (GlobalGameSettings.SharedInstance.trophySlots[slotIndex] == -1 && GlobalGameSettings.SharedInstance.totalMoney - price >= 0) {
			GlobalGameSettings.SharedInstance.trophySlots[slotIndex] = 0;
			GlobalGameSettings.SharedInstance.totalMoney -= price;
			MoneyCounter.refreshTotalMoney();
		}
	}

	private bool HasInput() {
		return Input.GetMouseButtonDown(0);
	}

	private Vector3 GetInputPosition() {
		return Input.mousePosition;
	}
}
