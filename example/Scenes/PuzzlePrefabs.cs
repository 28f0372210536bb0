// Prefabs of the level's puzzle screens, which BobScript loads by name: the code panel's keypad, the
// computer screen, the hacker kit, the lock-pick game (Padlock) and the electrics' wires. Each is
// made at the camera's centre; the parts that a tap hits sit at z -1, in front of the level.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static void RegisterPuzzlePrefabs()
		{
			Engine.RegisterPrefab("CodePanel", CodePanel);
			Engine.RegisterPrefab("Computer", Computer);
			Engine.RegisterPrefab("HackerKit", HackerKit);
			Engine.RegisterPrefab("Padlock", Padlock);
			Engine.RegisterPrefab("Wires", Wires);
		}

		/// <summary>A tappable part of a puzzle screen (a trigger, so it never pushes Bob).</summary>
		static GameObject PuzzleTap(string name, float x, float y, Transform parent, float width, float height, string sprite = null)
		{
			GameObject o = Build.Image(name, x, y, parent, sprite).gameObject;
			o.transform.localPosition = new Vector3(x, y, -1f);
			Build.Box(o, width, height, true);
			return o;
		}

		/// <summary>Four digit wheels codeDigit1..4 (tap or keys 1..4), the close button for phones.</summary>
		static GameObject CodePanel()
		{
			GameObject o = Build.Image("CodePanel", 0f, 0f, null, "codePanel").gameObject;
			for (int n = 1; n <= 4; n++)
			{
				GameObject digit = Build.Label("codeDigit" + n, -0.9f + 0.6f * (n - 1), 0f, o.transform, "0").gameObject;
				digit.transform.localPosition = new Vector3(-0.9f + 0.6f * (n - 1), 0f, -1f);
				Build.Box(digit, 0.5f, 0.8f, true);
			}
			PuzzleTap("closeCodePanel", 1.6f, 0.8f, o.transform, 0.5f, 0.5f);
			o.AddComponent<CodePanelScript>();
			return o;
		}

		static GameObject Computer()
		{
			GameObject o = Build.Image("Computer", 0f, 0f, null, "computerScreen").gameObject;
			Build.Label("ComputerText", 0f, 0.2f, o.transform);
			Build.Image("computerTip", 0f, -1.2f, o.transform);
			PuzzleTap("closeComputer", 2f, 1.4f, o.transform, 0.5f, 0.5f);
			o.AddComponent<ComputerScript>();
			return o;
		}

		static GameObject HackerKit()
		{
			GameObject o = Build.Image("HackerKit", 0f, 0f, null, "hackerKit").gameObject;
			Build.Label("HackerText", 0f, 0.2f, o.transform);
			Build.Image("hackerKitTip", 0f, -1.2f, o.transform);
			o.AddComponent<HackerKitScript>();
			return o;
		}

		/// <summary>The lock-pick game (made at y -1): the pins are world-placed around x 0, where
		/// a try succeeds; lockhole1 is the level-1 pin, lockhole21/22 the two pins of level 2.</summary>
		static GameObject Padlock()
		{
			GameObject o = Build.Image("Padlock", 0f, 0f, null, "padlockBody").gameObject;
			Build.Image("lockarc", 0f, 2.6f, o.transform);
			Build.Image("lockclick", 0f, 1.8f, o.transform, "lockClosed");
			Build.Image("backpack", 0f, 0f, o.transform);
			Build.Image("lockpick", 0f, -2.6f, o.transform);
			Build.Image("padlockTip", 0f, 3.6f, o.transform);
			PadlockScript script = o.AddComponent<PadlockScript>();
			script.layerMask = -1;
			script.lockclick = Build.Sprite("lockOpen");
			script.lockhole = new List<Transform>
			{
				Build.Image("lockhole1", -0.8f, 0.6f, o.transform, "lockhole").transform,
				Build.Image("lockhole21", -0.8f, 0.9f, o.transform, "lockhole").transform,
				Build.Image("lockhole22", 0.8f, 0.3f, o.transform, "lockhole").transform
			};
			PuzzleTap("mobileLeft", -1.2f, -2.9f, o.transform, 0.7f, 0.7f);
			PuzzleTap("mobileUp", 0f, -2.9f, o.transform, 0.7f, 0.7f);
			PuzzleTap("mobileRight", 1.2f, -2.9f, o.transform, 0.7f, 0.7f);
			PuzzleTap("closeComputer", 2.4f, 3.4f, o.transform, 0.5f, 0.5f);
			return o;
		}

		/// <summary>Three wire ends on the left and their sockets on the right, each pair sharing
		/// a colour; the close button and the tip.</summary>
		static GameObject Wires()
		{
			GameObject o = Build.Image("Wires", 0f, 0f, null, "wiresBack").gameObject;
			string[] colours = { "wireRed", "wireBlue", "wireYellow" };
			for (int n = 1; n <= 3; n++)
			{
				PuzzleTap("wireEnd" + n, -1.5f, 1.9f - 0.9f * n, o.transform, 0.6f, 0.6f, colours[n - 1]);
				PuzzleTap("wireSocket" + n, 1.5f, 1.9f - 0.9f * n, o.transform, 0.6f, 0.6f, colours[n - 1]);
			}
			PuzzleTap("closeWires", 2.4f, 1.6f, o.transform, 0.5f, 0.5f);
			Build.Image("wiresTip", 0f, -2f, o.transform);
			o.AddComponent<WiresScript>();
			return o;
		}
	}
}
