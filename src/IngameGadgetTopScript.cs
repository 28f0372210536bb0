/*
 * Shows the three in-game gadget slots from the shared GlobalGameSettings state. In gadgetSlots, a
 * positive value is a gadget number that also indexes gadgetsSprites, 0 is an empty slot, and a
 * negative value is a slot that Start destroys. The gadgets array is indexed by gadgetNumber-1.
 * Start handles gadgets 2, 3 and 4, which are tied to levels 4, 7 and 11. While that level's entry
 * in levels is below 2, the gadget is taken out of the slots and gadgets is set to 1. When that
 * level is the one being played, setSlot then puts the gadget into slot 1. After this,
 * refreshGadgetsSlots redraws the slots, and showTips and hideTips swap the tip sprite on
 * whichever slots hold a given gadget.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class IngameGadgetTopScript : MonoBehaviour {
	
	private SpriteRenderer gadgetSlot1;
	private SpriteRenderer gadgetSlot2;
	private SpriteRenderer gadgetSlot3;
	
	private SpriteRenderer tip1;
	private SpriteRenderer tip2;
	private SpriteRenderer tip3;
	public Sprite tipSprite;
	
	
	public List<Sprite> gadgetsSprites = new List<Sprite>();
		
	void Start () {
		gadgetSlot1 = GameObject.Find("gadgetSlot1").GetComponent<SpriteRenderer>();
		gadgetSlot2 = GameObject.Find("gadgetSlot2").GetComponent<SpriteRenderer>();
		gadgetSlot3 = GameObject.Find("gadgetSlot3").GetComponent<SpriteRenderer>();
		tip1 = GameObject.Find("tip1").GetComponent<SpriteRenderer>();
		tip2 = GameObject.Find("tip2").GetComponent<SpriteRenderer>();
		tip3 = GameObject.Find("tip3").GetComponent<SpriteRenderer>();
		
		// gadgetsSprites[0] serves as the empty sprite for both slots and tips, so the list must
		// have an entry 0.
		tip1.sprite = gadgetsSprites[0];
		tip2.sprite = gadgetsSprites[0];
		tip3.sprite = gadgetsSprites[0];
		
		// levels is 0-based, so index 3 is level 4 and currentLevelNumber is 1-based.
		if(GlobalGameSettings.SharedInstance.levels[3] < 2 && GlobalGameSettings.SharedInstance.currentLevelNumber == 4)
		{
			removeSlot(2);
			GlobalGameSettings.SharedInstance.gadgets[1] = 1;
			if(GlobalGameSettings.SharedInstance.gadgetSlots[0] != 2)
			{
				GlobalGameSettings.SharedInstance.gadgets[1] = 1;
				setSlot(2);
			}
		}
		else if(GlobalGameSettings.SharedInstance.levels[3] < 2)
		{
			removeSlot(2);
			GlobalGameSettings.SharedInstance.gadgets[1] = 1;
		}
		
		if(GlobalGameSettings.SharedInstance.levels[6] < 2 && GlobalGameSettings.SharedInstance.currentLevelNumber == 7)
		{
			removeSlot(3);
			GlobalGameSettings.SharedInstance.gadgets[2] = 1;
			if(GlobalGameSettings.SharedInstance.gadgetSlots[0] != 3)
			{
				GlobalGameSettings.SharedInstance.gadgets[2] = 1;
				setSlot(3);
			}
		}
		else if(GlobalGameSettings.SharedInstance.levels[6] < 2)
		{
			removeSlot(3);
			GlobalGameSettings.SharedInstance.gadgets[2] = 1;
		}
		
		if(GlobalGameSettings.SharedInstance.levels[10] < 2 && GlobalGameSettings.SharedInstance.currentLevelNumber == 11)
		{
			removeSlot(4);
			GlobalGameSettings.SharedInstance.gadgets[3] = 1;
			if(GlobalGameSettings.SharedInstance.gadgetSlots[0] != 4)
			{
				GlobalGameSettings.SharedInstance.gadgets[3] = 1;
				setSlot(4);
			}
		}
		else if(GlobalGameSettings.SharedInstance.levels[10] < 2)
		{
			removeSlot(4);
			GlobalGameSettings.SharedInstance.gadgets[3] = 1;
		}
		
		// Runs after all slot edits above, so the sprites match the final gadgetSlots.
		refreshGadgetsSlots();
		
		// The slot's renderer was already drawn by refreshGadgetsSlots; this removes the whole
		// slot object when the slot is marked negative.
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] < 0)
		{
			Destroy(GameObject.Find("gameGadgetSlot2"));
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] < 0)
		{
			Destroy(GameObject.Find("gameGadgetSlot3"));
		}
	}
	
	private void Update () {

	}
	
	/// <summary>
	/// A positive slot value picks its sprite by gadget number, so gadgetsSprites needs an index
	/// for every gadget number. A slot that is 0 or negative shows the empty sprite and its tip is
	/// cleared. Filled slots keep whatever tip they have.
	/// </summary>
	public void refreshGadgetsSlots()
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] > 0)
		{
			gadgetSlot1.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[0]];
		}
		else
		{
			gadgetSlot1.sprite = gadgetsSprites[0];
			tip1.sprite = gadgetsSprites[0];
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] > 0)
		{
			gadgetSlot2.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[1]];
		}
		else
		{
			gadgetSlot2.sprite = gadgetsSprites[0];
			tip2.sprite = gadgetsSprites[0];
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] > 0)
		{
			gadgetSlot3.sprite = gadgetsSprites[GlobalGameSettings.SharedInstance.gadgetSlots[2]];
		}
		else
		{
			gadgetSlot3.sprite = gadgetsSprites[0];
			tip3.sprite = gadgetsSprites[0];
		}
	}
	
	/// <summary>
	/// Compares every slot, so if the same gadget number sits in more than one slot, all of their
	/// tips change.
	/// </summary>
	public void showTips(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == gadgetNumber)
		{
			tip1.sprite = tipSprite;
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == gadgetNumber)
		{
			tip2.sprite = tipSprite;
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == gadgetNumber)
		{
			tip3.sprite = tipSprite;
		}
	}
	
	public void hideTips(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == gadgetNumber)
		{
			tip1.sprite = gadgetsSprites[0];
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == gadgetNumber)
		{
			tip2.sprite = gadgetsSprites[0];
		}
		if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == gadgetNumber)
		{
			tip3.sprite = gadgetsSprites[0];
		}
	}
	
	/// <summary>
	/// If slot 1 already holds a gadget, that gadget goes back to gadgets (set to 1) before the new
	/// one replaces it. For example, slot 1 holds 3 and setSlot(2) runs: gadgets[2] becomes 1, slot
	/// 1 becomes 2, and gadgets[1] becomes 0. A negative slot 1 is left alone.
	/// </summary>
	private void setSlot(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == 0)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}
		else if(GlobalGameSettings.SharedInstance.gadgetSlots[0] > 0)
		{
			int tempGadgetNumber = GlobalGameSettings.SharedInstance.gadgetSlots[0];
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = 0;
			GlobalGameSettings.SharedInstance.gadgets[tempGadgetNumber-1] = 1;
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = gadgetNumber;
			GlobalGameSettings.SharedInstance.gadgets[gadgetNumber-1] = 0;
		}
	}
	
	/// <summary>
	/// Clears only the first slot, in order 1 to 3, that holds gadgetNumber, and leaves gadgets
	/// untouched.
	/// </summary>
	private void removeSlot(int gadgetNumber)
	{
		if(GlobalGameSettings.SharedInstance.gadgetSlots[0] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[0] = 0;
		}
		else if(GlobalGameSettings.SharedInstance.gadgetSlots[1] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[1] = 0;
		}
		else if(GlobalGameSettings.SharedInstance.gadgetSlots[2] == gadgetNumber)
		{
			GlobalGameSettings.SharedInstance.gadgetSlots[2] = 0;
		}
	}
}
