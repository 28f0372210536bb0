/*
 * Each frame this updates a sprite button's look from shared game settings and handles left mouse
 * clicks on it. Shop buttons, picked by object name, subtract a price from total money and switch
 * to the alternate sprite pair when the result is negative. Costume buttons show the lack sprite
 * when a costume is unowned and unaffordable, or the put-on or take-off pair once it is owned. A
 * left press on the collider named like buttonName plays the click and shows a down sprite, and a
 * left release anywhere restores the up sprite. isPressed is shared with changeSpritesManual and
 * changeCostumeButton, so their per-frame refreshes keep the down sprite while a press is held.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	private RaycastHit2D hit;
	private Vector3 inputPos;
	private Vector3 mousePos;
	private Camera guiCamera;
	public LayerMask layerMask;

	public Sprite buttonLack;
	public Sprite buttonUpSprite;
	public Sprite buttonDownSprite;
	public GameObject buttonName;
	private SpriteRenderer buttonSprite;

	public Sprite buttonPutonUpSprite;
	public Sprite buttonPutonDownSprite;
	public Sprite buttonTakeoffUpSprite;
	public Sprite buttonTakeoffDownSprite;

	public bool changeSprites;
	public bool costumeButton;
	public int costumeNumber;

	Sprite tempButtonUp;
	Sprite tempButtonDown;

	public bool notClickable;
	/// <summary>
	/// Multiplies each colour channel to dim the first costume's button; 0.5 halves it.
	/// </summary>
	float grayCoef = .5f;
	// True from a press on this button to the release, so the pressed sprite stays while held.
	bool isPressed;

	// Use this for initialization
	void Start () {
		buttonSprite = GetComponent<SpriteRenderer> ();
		guiCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

		// Keeps the inspector sprites so changeCostumeButton can restore them after swapping in
		// buttonLack.
		tempButtonUp = buttonUpSprite;
		tempButtonDown = buttonDownSprite;
	}
	
	// Update is called once per frame
	void Update () {

		// A -1 entry marks an empty gadget slot, and the price depends on which slot is next.
		// Example: totalMoney 100 with price 150 gives -50, so the alternate sprites show.
		if (gameObject.name == "buySlot") {
			if (GlobalGameSettings.SharedInstance.gadgetSlots [1] == -1) {
				if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice [0] >= 0) {
					changeSpritesManual (false);
				} else {
					changeSpritesManual (true);

				}
			} else if (GlobalGameSettings.SharedInstance.gadgetSlots [2] == -1) {
				if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetSlotPrice >= 0) {
					changeSpritesManual (false);
				} else {
					changeSpritesManual (true);
				}
			}

		}

		if (gameObject.name == "buyGadget1") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice [1] >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);

			}
		}

		if (gameObject.name == "buyGadget2") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice [2] >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);
			}
		}

		if (gameObject.name == "buyGadget3") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice [3] >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);
			}
		}

		if (gameObject.name == "buyGadget4") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.gadgetsPrice [4] >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);

			}
		}

		if (gameObject.name == "buyTrophySlot2") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.trophySlotPrice2 >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);

			}
		}

		if (gameObject.name == "buyTrophySlot3") {
			if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.trophySlotPrice3 >= 0) {
				changeSpritesManual (false);
			} else {
				changeSpritesManual (true);

			}
		}





		// costumeNumber counts from 1, so costume 1 reads index 0; a 0 entry means not yet owned.
		if (costumeButton) {

			if (GlobalGameSettings.SharedInstance.franceCostumes [costumeNumber - 1] == 0) {
				
				buttonSprite.color = new Color (1f, 1f, 1f, 1);

				if (GlobalGameSettings.SharedInstance.totalMoney - GlobalGameSettings.SharedInstance.franceSeasonCostumePrice [costumeNumber-1] >= 0) {
					
					changeCostumeButton (false);
				
				} else {
					
					changeCostumeButton (true);
				
				}
			
			} else {
				
				// Owned costumes use the normal pair, with take-off sprites when getCostumeNumber
				// matches this costume's zero-based index.
				changeSprites = false;
				
				if (costumeNumber - 1 == GlobalGameSettings.SharedInstance.getCostumeNumber ()) {
					
					buttonUpSprite = buttonTakeoffUpSprite;
					buttonDownSprite = buttonTakeoffDownSprite;
				
				} else {
					
					buttonUpSprite = buttonPutonUpSprite;
					buttonDownSprite = buttonPutonDownSprite;
				
				}
				
				// Owned costume 1 while getCostumeNumber is 0 is dimmed, and its down sprite is
				// set to the take-off up sprite, so a press changes nothing visible.
				if (costumeNumber == 1 && GlobalGameSettings.SharedInstance.franceCostumes [costumeNumber - 1] == 1 && GlobalGameSettings.SharedInstance.getCostumeNumber () == 0) {
				
					buttonSprite.color = new Color (grayCoef, grayCoef, grayCoef, 1f);
					buttonDownSprite = buttonTakeoffUpSprite;
				
				} else {
				
					buttonSprite.color = new Color (1f, 1f, 1f, 1);
				
				}
			}
		}

		mousePos = GetInputPosition ();
		inputPos = guiCamera.ScreenToWorldPoint (mousePos);
		inputPos.z = 0f;

		// A zero direction makes this test only what collider on layerMask lies under the pointer.
		hit = Physics2D.Raycast (((Vector2)inputPos), new Vector2(0, 0), 1.5f, layerMask);

		if (!notClickable) {
			
			// Matching by name restricts the press to the collider named like buttonName.
			if (HasInput () && hit.collider != null && hit.collider.name == buttonName.name) {
				playClick ();
				isPressed = true;

					if (changeSprites) {

						buttonSprite.sprite = buttonPutonDownSprite;

					} else {
						buttonSprite.sprite = buttonDownSprite;

					}
			}

			// A release anywhere restores the up sprite, even after a press elsewhere.
			if (InputReleased ()) {
				isPressed = false;

					if (changeSprites) {

						buttonSprite.sprite = buttonPutonUpSprite;

					} else {
						buttonSprite.sprite = buttonUpSprite;

					}

			}
		}
	}

	public void playClick(){
		GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
	}

	void changeCostumeButton(bool cb){
		if (cb) {
			
			buttonUpSprite = buttonLack;
			buttonDownSprite = buttonLack;

		} else {

			buttonUpSprite = tempButtonUp;
			buttonDownSprite = tempButtonDown;

		}

		// Shows the down sprite while a press is held, so affordability changes during the hold
		// keep it.
		buttonSprite.sprite = isPressed ? buttonDownSprite : buttonUpSprite;

	} 

	/// <summary>
	/// cs picks the alternate sprite pair; pressed, or a press held on this button, picks down
	/// over up.
	/// </summary>
	public void changeSpritesManual(bool cs, bool pressed = false){
		changeSprites = cs;
		// Shop buttons call this every frame with the default false, so the held-press flag alone
		// decides up or down.
		if (!pressed && !isPressed) {
			if (changeSprites) {

				buttonSprite.sprite = buttonPutonUpSprite;

			} else {
				buttonSprite.sprite = buttonUpSprite;

			}
		} else {

			if (changeSprites) {

				buttonSprite.sprite = buttonPutonDownSprite;

			} else {
				buttonSprite.sprite = buttonDownSprite;

			}
		
		}
	}
		

	private bool HasInput (){
		return (Input.GetMouseButtonDown(0));
	}

	private bool InputReleased (){
		return (Input.GetMouseButtonUp(0));
	}

	private Vector3 GetInputPosition (){
		return (Input.mousePosition);
	}
}
