// Helpers for the scene builders: objects with blank placeholder sprites and clips (only names).
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	static class Build
	{
		static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

		/// <summary>A blank placeholder sprite with that name (one per name).</summary>
		public static Sprite Sprite(string name)
		{
			Sprite s;
			if (!sprites.TryGetValue(name, out s)) sprites[name] = s = new Sprite(name);
			return s;
		}

		/// <summary>Placeholder sprites named prefix + each number.</summary>
		public static List<Sprite> Sprites(string prefix, int from, int to)
		{
			List<Sprite> list = new List<Sprite>();
			for (int i = from; i <= to; i++) list.Add(Sprite(prefix + i));
			return list;
		}

		/// <summary>A silent placeholder clip with that name (one per name).</summary>
		public static AudioClip Clip(string name)
		{
			AudioClip c;
			if (!clips.TryGetValue(name, out c)) clips[name] = c = new AudioClip(name);
			return c;
		}

		public static GameObject Obj(string name, float x, float y, Transform parent = null, string tag = "Untagged")
		{
			GameObject o = new GameObject(name) { tag = tag };
			if (parent != null) o.transform.SetParent(parent);
			o.transform.localPosition = new Vector3(x, y, 0f);
			return o;
		}

		/// <summary>An object showing a sprite (a sprite named like the object when none is given).</summary>
		public static SpriteRenderer Image(string name, float x, float y, Transform parent = null, string sprite = null)
		{
			SpriteRenderer r = Obj(name, x, y, parent).AddComponent<SpriteRenderer>();
			r.sprite = Sprite(sprite ?? name);
			return r;
		}

		/// <summary>A box collider on the object.</summary>
		public static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = false)
		{
			BoxCollider2D box = o.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>A tappable sprite: image and collider.</summary>
		public static GameObject Button(string name, float x, float y, Transform parent = null, float width = 1f, float height = 0.6f)
		{
			GameObject o = Image(name, x, y, parent).gameObject;
			Box(o, width, height);
			return o;
		}

		public static Text Label(string name, float x, float y, Transform parent = null, string text = "")
		{
			Text t = Obj(name, x, y, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static AudioSource Audio(GameObject o, string clip = null)
		{
			AudioSource a = o.AddComponent<AudioSource>();
			if (clip != null) a.clip = Clip(clip);
			return a;
		}

		/// <summary>Bob's skeleton on the object, dressed by ChangeSkeletonElements: a hat slot "hat"
		/// (showing hat_side in the setup pose) whose three attachments take the regions
		/// bob_hat_{back,front,side}0001..0024.</summary>
		public static SkeletonAnimation Bob(GameObject o)
		{
			SkeletonAnimation anim = o.AddComponent<SkeletonAnimation>();
			anim.skeleton.slotNames.Add("hat");
			anim.skeleton.setupAttachmentNames[0] = "hat_side";
			ChangeSkeletonElements hats = o.AddComponent<ChangeSkeletonElements>();
			hats.hatSlot = "hat";
			hats.hatBackName = "hat_back";
			hats.hatFrontName = "hat_front";
			hats.hatSideName = "hat_side";
			hats.hatSource = new AtlasAsset();
			foreach (string side in new[] { "back", "front", "side" })
			{
				anim.skeleton.defaultSkin.AddAttachment(0, "hat_" + side, new Attachment("hat_" + side, "bob_hat_" + side + "0001"));
				for (int n = 1; n <= 24; n++) hats.hatSource.regionNames.Add("bob_hat_" + side + (n < 10 ? "000" : "00") + n);
			}
			return anim;
		}

		/// <summary>The orthographic "MainCamera" at (x, y, -10).</summary>
		public static Camera Camera(float x = 0f, float y = 0f)
		{
			GameObject o = new GameObject("MainCamera") { tag = "MainCamera" };
			o.transform.position = new Vector3(x, y, -10f);
			return o.AddComponent<Camera>();
		}
	}
}
