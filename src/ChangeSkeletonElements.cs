/*
 * Swaps the hat on a Spine skeleton at runtime. changeHat works on a runtime skin from UnshareSkin
 * and picks three atlas regions, back, front and side, by hat number. For each region it clones
 * the attachment stored under the configured name in the hat slot, points the clone at the new
 * region and stores it back under the same name. It then resets the slots to the setup pose.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Spine.Unity.Modules.AttachmentTools;

public class ChangeSkeletonElements : MonoBehaviour {
	[Header("MeshAttachment.SetRegion")]
	public bool applyHeadRegion;
	public AtlasAsset hatSource;
	/// <summary>
	/// These region names are overwritten on every changeHat call.
	/// </summary>
	[SpineAtlasRegion ("hatSource")] public string hatRegionBack;
	[SpineAtlasRegion ("hatSource")] public string hatRegionFront;
	[SpineAtlasRegion ("hatSource")] public string hatRegionSide;
	[SpineSlot] public string hatSlot;
	[SpineAttachment(true, false)] public string hatBackName;
	[SpineAttachment(true, false)] public string hatFrontName;
	[SpineAttachment(true, false)] public string hatSideName;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void changeHat(int hatNumber) {
		
		SkeletonAnimation sa = GetComponent<SkeletonAnimation>();
		Skeleton sk = sa.Skeleton;
		

		//---------------------------------------------------------------------------------  NEW

		Skin runtimeSkin = sk.UnshareSkin(true, false, sa.AnimationState);

		//---------------------------------------------------------------------------------  BACK
		
		
		if (hatNumber < 10) {
			// Pads the number to four digits for 0 to 99: 7 gives bob_hat_back0007 and 12 gives
			// bob_hat_back0012. From 100 up, only two zeros are prefixed.
			hatRegionBack = "bob_hat_back000"+hatNumber.ToString();
		}
		else {
			hatRegionBack = "bob_hat_back00"+hatNumber.ToString();
		}
		
		AtlasRegion newAttachmentRegion = hatSource.GetAtlas ().FindRegion(hatRegionBack);
		
		int slotIndex = sk.FindSlotIndex(hatSlot);
		
		Attachment attachmentToModify = null;
		
		// Cloning leaves the existing attachment untouched; AddAttachment under the same name then
		// replaces the skin's entry with the re-regioned clone.
		attachmentToModify = runtimeSkin.GetAttachment(slotIndex, hatBackName).GetClone(true);

		attachmentToModify.SetRegion(newAttachmentRegion, true);


		// set runtime skin
		
		runtimeSkin.AddAttachment(slotIndex, hatBackName, attachmentToModify);


		//---------------------------------------------------------------------------------  FRONT

		if (hatNumber < 10) {
			hatRegionFront = "bob_hat_front000"+hatNumber.ToString();
		}
		else {
			hatRegionFront = "bob_hat_front00"+hatNumber.ToString();
		}
		
		newAttachmentRegion = hatSource.GetAtlas ().FindRegion(hatRegionFront);
		
		
		// The same slot is looked up again, so all three attachments live in hatSlot.
		slotIndex = sk.FindSlotIndex(hatSlot);
		
		
		attachmentToModify = runtimeSkin.GetAttachment(slotIndex, hatFrontName).GetClone(true);

		attachmentToModify.SetRegion(newAttachmentRegion, true);

		
		
		// set runtime skin
		
		runtimeSkin.AddAttachment(slotIndex, hatFrontName, attachmentToModify);

		//---------------------------------------------------------------------------------  SIDE

		if (hatNumber < 10) {
			hatRegionSide = "bob_hat_side000"+hatNumber.ToString();
		}
		else {
			hatRegionSide = "bob_hat_side00"+hatNumber.ToString();
		}
		
		newAttachmentRegion = hatSource.GetAtlas ().FindRegion(hatRegionSide);
		
		
		slotIndex = sk.FindSlotIndex(hatSlot);
		
		attachmentToModify = runtimeSkin.GetAttachment(slotIndex, hatSideName).GetClone(true);
		
		attachmentToModify.SetRegion(newAttachmentRegion, true);
		
				
		// set runtime skin
		
		runtimeSkin.AddAttachment(slotIndex, hatSideName, attachmentToModify);		 

		// The slots still show the attachments they had; the setup pose puts the new hat on.
		sk.SetSlotsToSetupPose();

	}


}
