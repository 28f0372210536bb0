// The example host: plays the engine's part for the game. It registers a builder for each scene
// and the prefabs, starts at MainMenu as the game does, runs the frame loop and turns typed
// commands into input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Example
{
	public static class Host
	{
		/// <summary>The time server's url that the scene builders give the scripts.</summary>
		public static string TimeUrl;

		public static void Start(string prefsPath, string timeUrl, bool mobile, int seed)
		{
			Engine.Reset();
			PlayerPrefs.FilePath = prefsPath;
			PlayerPrefs.Reload();
			Application.isMobilePlatform = mobile;
			UnityEngine.Random.InitState(seed);
			TimeUrl = timeUrl;
			Scenes.Register();
			Engine.LoadScene("MainMenu");
			Engine.Step();
		}

		/// <summary>Runs one command; false when it is quit.</summary>
		public static bool Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click": Click(arg); break;
				case "press": Engine.PressKey(Key(arg)); Engine.Step(); break;
				case "release": Engine.ReleaseKey(Key(arg)); Engine.Step(); break;
				case "key": Engine.PressKey(Key(arg)); Engine.Step(); Engine.ReleaseKey(Key(arg)); Engine.Step(); break;
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Engine.Print("unknown command: " + line); break;
			}
			return true;
		}

		static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

		static Camera MainCamera { get { GameObject o = GameObject.Find("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); } }

		/// <summary>A tap on the centre of the named object's collider (or on the object where it has
		/// none), if that is on the screen: mouse down one frame, up the next.</summary>
		static void Click(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null) { Engine.Print("nothing to click: " + name); return; }
			BoxCollider2D box = target.GetComponent<BoxCollider2D>();
			Vector3 p = target.transform.position, s = target.transform.lossyScale;
			if (box != null) p = new Vector3(p.x + box.offset.x * s.x, p.y + box.offset.y * s.y, 0f);
			Vector3 screen = MainCamera.WorldToScreenPoint(p);
			if (screen.x < 0 || screen.y < 0 || screen.x > UnityEngine.Screen.width || screen.y > UnityEngine.Screen.height)
			{
				Engine.Print("not on screen: " + name);
				return;
			}
			Engine.SetMousePosition(screen);
			Engine.PressKey(KeyCode.Mouse0);
			Engine.Step();
			Engine.ReleaseKey(KeyCode.Mouse0);
			Engine.Step();
		}

		/// <summary>The lines that "show" prints: every active object inside the camera's view that
		/// shows a sprite, an animation or a text.</summary>
		public static List<string> Screen()
		{
			List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
			Camera camera = MainCamera;
			foreach (GameObject o in Engine.SceneObjects)
			{
				if (!o.activeInHierarchy) continue;
				Vector3 p = o.transform.position;
				if (camera != null)
				{
					Vector3 sp = camera.WorldToScreenPoint(p);
					if (sp.x < 0 || sp.y < 0 || sp.x > UnityEngine.Screen.width || sp.y > UnityEngine.Screen.height) continue;
				}
				List<string> what = new List<string>();
				SpriteRenderer r = o.GetComponent<SpriteRenderer>();
				if (r != null && r.enabled && r.sprite != null && r.color.a > 0f)
					what.Add("sprite=" + r.sprite.name + " [" + r.sortingLayerName + ":" + r.sortingOrder + "]");
				SkeletonAnimation a = o.GetComponent<SkeletonAnimation>();
				if (a != null && !string.IsNullOrEmpty(a.AnimationName))
					what.Add("anim=" + a.AnimationName + (a.skeleton.skin != null ? " skin=" + a.skeleton.skin.name : ""));
				Text t = o.GetComponent<Text>();
				if (t != null && t.enabled && t.text != "") what.Add("text=\"" + t.text.Replace("\n", "\\n") + "\"");
				if (what.Count > 0)
					lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}) {3}", o.name, p.x, p.y, string.Join(" ", what)));
			}
			return lines;
		}

		static void Show() { foreach (string line in Screen()) Engine.Print(line); }
	}
}
