// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity, Spine.Unity.Modules.AttachmentTools):
// a SkeletonAnimation that records the animation it is told to play, a skeleton with skins, slot
// names and attachments that name their atlas region, an atlas made of region names, and the Spine
// field attributes. Nothing is drawn; only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	/// <summary>
	/// The skeleton of one animated object: the skin it wears, whether it is mirrored (FlipX and
	/// flipX are the same value), its slot names, the default skin that holds the attachments
	/// every skin shares, the attachment each slot shows and the name it shows in the setup pose.
	/// slotNames, defaultSkin and setupAttachmentNames are filled by the scene builder.
	/// </summary>
	public class Skeleton
	{
		public Skin skin;
		public bool flipX;
		public List<string> slotNames = new List<string>();
		public Skin defaultSkin = new Skin("default");
		public Dictionary<int, Attachment> slotAttachments = new Dictionary<int, Attachment>();
		public Dictionary<int, string> setupAttachmentNames = new Dictionary<int, string>();

		public bool FlipX
		{
			get { return flipX; }
			set { flipX = value; }
		}

		public void SetSkin(string skinName)
		{
			skin = new Skin(skinName);
		}

		public int FindSlotIndex(string slotName)
		{
			return slotNames.IndexOf(slotName);
		}

		/// <summary>
		/// Each slot shows its setup-pose attachment again, as the skin holds it now (else the
		/// default skin).
		/// </summary>
		public void SetSlotsToSetupPose()
		{
			foreach (KeyValuePair<int, string> slot in setupAttachmentNames)
			{
				Attachment attachment = skin != null ? skin.GetAttachment(slot.Key, slot.Value) : null;
				slotAttachments[slot.Key] = attachment ?? defaultSkin.GetAttachment(slot.Key, slot.Value);
			}
		}

		/// <summary>
		/// Gives this skeleton its own copy of its skin (same name), holding the default skin's
		/// attachments when includeDefaultSkin and then the current skin's, and wears it; given an
		/// animation state, the slots show the copy's setup pose. The attachments themselves stay
		/// shared (the callers pass unshareAttachments false).
		/// </summary>
		public Skin UnshareSkin(bool includeDefaultSkin, bool unshareAttachments, AnimationState state)
		{
			Skin runtimeSkin = new Skin(skin != null ? skin.name : defaultSkin.name);
			if (includeDefaultSkin)
			{
				runtimeSkin.AddAttachments(defaultSkin);
			}
			if (skin != null)
			{
				runtimeSkin.AddAttachments(skin);
			}
			skin = runtimeSkin;
			if (state != null)
			{
				SetSlotsToSetupPose();
			}
			return runtimeSkin;
		}
	}

	/// <summary>
	/// A named set of attachments, each under a slot index and an attachment name.
	/// </summary>
	public class Skin
	{
		public string name;
		public Dictionary<(int, string), Attachment> attachments = new Dictionary<(int, string), Attachment>();

		public Skin(string name)
		{
			this.name = name;
		}

		public Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			Attachment attachment;
			attachments.TryGetValue((slotIndex, attachmentName), out attachment);
			return attachment;
		}

		public void AddAttachment(int slotIndex, string attachmentName, Attachment attachment)
		{
			attachments[(slotIndex, attachmentName)] = attachment;
		}

		internal void AddAttachments(Skin other)
		{
			foreach (KeyValuePair<(int, string), Attachment> entry in other.attachments)
			{
				attachments[entry.Key] = entry.Value;
			}
		}
	}

	/// <summary>
	/// A picture on a slot: its name and the name of the atlas region it shows.
	/// </summary>
	public class Attachment
	{
		public string name;
		public string regionName;

		public Attachment(string name, string regionName)
		{
			this.name = name;
			this.regionName = regionName;
		}
	}

	/// <summary>
	/// The animation state of a SkeletonAnimation. The callers only hand it on (UnshareSkin).
	/// </summary>
	public class AnimationState
	{
	}

	/// <summary>
	/// One named picture of an atlas.
	/// </summary>
	public class AtlasRegion
	{
		public string name;

		public AtlasRegion(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// A texture atlas: its regions, found by name.
	/// </summary>
	public class Atlas
	{
		public List<AtlasRegion> regions = new List<AtlasRegion>();

		/// <summary>
		/// The region of that name, or null when the atlas has none.
		/// </summary>
		public AtlasRegion FindRegion(string regionName)
		{
			return regions.Find(r => r.name == regionName);
		}
	}
}

namespace Spine.Unity
{
	/// <summary>
	/// Plays a skeleton's animations. AnimationName is the animation playing (set it to play
	/// another), loop and timeScale how it plays; skeleton is the skeleton it shows.
	/// </summary>
	public class SkeletonAnimation : MonoBehaviour
	{
		public string AnimationName;
		public bool loop = true;
		public float timeScale = 1f;
		public Skeleton skeleton = new Skeleton();
		public AnimationState AnimationState = new AnimationState();

		public Skeleton Skeleton
		{
			get { return skeleton; }
		}
	}

	/// <summary>
	/// An atlas asset: the scene builder lists its region names in regionNames.
	/// </summary>
	public class AtlasAsset
	{
		public List<string> regionNames = new List<string>();

		public Atlas GetAtlas()
		{
			Atlas atlas = new Atlas();
			foreach (string regionName in regionNames)
			{
				atlas.regions.Add(new AtlasRegion(regionName));
			}
			return atlas;
		}
	}

	// Field attributes that pick Spine names in the editor; they have no effect here.

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineEvent : Attribute
	{
		public SpineEvent(string startsWith, string dataField)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAtlasRegion : Attribute
	{
		public SpineAtlasRegion(string atlasAssetField)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineSlot : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpineAttachment : Attribute
	{
		public SpineAttachment(bool currentSkinOnly, bool returnAttachmentPath)
		{
		}
	}
}

namespace Spine.Unity.Modules.AttachmentTools
{
	/// <summary>
	/// Copying an attachment and giving it another atlas region.
	/// </summary>
	public static class AttachmentExtensions
	{
		/// <summary>
		/// A new attachment with the same name and region (the flag callers pass changes nothing here).
		/// </summary>
		public static Attachment GetClone(this Attachment attachment, bool cloneMeshesAsLinked)
		{
			return new Attachment(attachment.name, attachment.regionName);
		}

		/// <summary>
		/// The attachment shows that region from now on (the flag callers pass changes nothing here).
		/// </summary>
		public static void SetRegion(this Attachment attachment, AtlasRegion region, bool updateOffset)
		{
			attachment.regionName = region.name;
		}
	}
}
