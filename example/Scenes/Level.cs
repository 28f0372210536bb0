// The level scenes: one builder for every level that the game loads (Level0, France1-13, Russia1).
// Every level has the same floor plan, the objects that BobScript and the level scripts look up
// when the level starts, and the top bar. Puzzles and enemies are added by LevelPuzzles and
// LevelEnemies (other files), called at the end of the builder.
//
// Floor plan (world units; the camera shows x -8.9..8.9, y -5..5; the top bar is at y 3.9).
// Each floor is a box ("floor1".."floor3") whose top is the floor's y; Bob's position is his feet.
// Stairs, lifts, doors, stashes and the target are trigger zones 0.8 x 1.4 standing on the floor
// (centre y = floor + 0.7). Each floor ends in walls named "wall" (tag "Sidedoor") at x -8.4 / 8.4.
// Names of stairs and lifts end in their floor's number (the rewind and the detective compare it).
//   Floor 1, y -3.8: startDoor -7.2 (Bob starts there), money1 -5.4 (stash, 150), shadow1 -3.6,
//                    paper1 -1.8 (note of door1), stairA1 0 (to stairA2), money2 2.0 (empty stash),
//                    alertStair1 5.0 (exit of the alert stair, untagged), endDoor 7.2 (exit).
//   Floor 2, y -1.4: sidedoor1 -6.0 (side-door wall; x -8.3..-6.1 behind it is free), levelTarget
//                    -4.0, door1 -2.0 (tag Doors, locked: opens doorStair2 -2.0 <-> doorStair3),
//                    stairA2 0, money3 2.5 (stash, 200), liftC2 6.0 (to liftC3).
//   Floor 3, y  1.0: alertDoor -5.0 (opens alertStair3 -5.0 -> alertStair1), doorStair3 -2.0,
//                    liftC3 6.0; the Detective waits above x 7.4 and drops in there.
// Free places for puzzles and enemies: floor 1 x 3..4.4, floor 2 x -8.3..-6.1 and 3.2..5.4,
// floor 3 x -8.3..-5.6 and -1.4..0.6 (LevelEnemies adds stairs at 1.0..5.0 up to its floor 4, the
// grates and the sensors).
using Spine.Unity;
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		public static readonly string[] LevelNames =
		{
			"Level0", "France1", "France2", "France3", "France4", "France5", "France6", "France7",
			"France8", "France9", "France10", "France11", "France12", "France13", "Russia1"
		};

		public const float Floor1 = -3.8f, Floor2 = -1.4f, Floor3 = 1.0f;
		public const float LevelLeft = -8.4f, LevelRight = 8.4f;

		static void Level()
		{
			Build.Camera();
			Transform level = Build.Obj("Building", 0f, 0f).transform;

			// Floors and their end walls.
			float[] floors = { Floor1, Floor2, Floor3 };
			for (int f = 0; f < floors.Length; f++)
			{
				GameObject floor = Build.Image("floor" + (f + 1), 0f, floors[f] - 0.1f, level, "floor").gameObject;
				Build.Box(floor, 17.2f, 0.2f);
				LevelWall(level, "wall", LevelLeft, floors[f]);
				LevelWall(level, "wall", LevelRight, floors[f]);
			}

			// Floor 1.
			LevelDoor(level, "startDoor", -7.2f, Floor1, "start");
			LevelStash(level, "money1", -5.4f, Floor1, 150);
			LevelZone(level, "shadow1", -3.6f, Floor1, "Shadows", 1f);
			GameObject paper = LevelZone(level, "paper1", -1.8f, Floor1, "Messages", 0.6f);
			paper.AddComponent<PaperScript>().doorName = "door1";
			LevelStairs(level, "stairA1", 0f, Floor1, "stairA2", 0f, Floor2, "Stairs");
			LevelStash(level, "money2", 2f, Floor1, 0);
			LevelDoor(level, "endDoor", 7.2f, Floor1, "exit");

			// Floor 2.
			LevelWall(level, "sidedoor1", -6f, Floor2);
			LevelTarget(level, -4f, Floor2);
			GameObject door = LevelZone(level, "door1", -2f, Floor2, "Doors");
			door.AddComponent<DoorScript>().stairName = "doorStair2";
			LevelStairs(level, "doorStair2", -2f, Floor2, "doorStair3", -2f, Floor3, "Untagged");
			LevelStash(level, "money3", 2.5f, Floor2, 200);
			LevelLifts(level, "liftC2", 6f, Floor2, "liftC3", 6f, Floor3);

			// Floor 3.
			LevelAlertDoor(level, -5f, Floor3, "alertStair3");
			LevelStairs(level, "alertStair3", -5f, Floor3, "alertStair1", 5f, Floor1, "Untagged");

			if (Application.loadedLevelName == "Level0") LevelTips(level);

			LevelBob(-7.2f, Floor1);
			LevelDetective(level, 7.4f, Floor3 + 1.4f);
			LevelTopBar();
			LevelScreens();

			LevelPuzzles(level);
			LevelEnemies(level);
		}

		/// <summary>Notes' code panels, computers, hacker doors, padlocks, wires and lasers.</summary>
		static partial void LevelPuzzles(Transform level);
		/// <summary>Guards, cameras, mummies, robots, scientists, grates and the detective's sensors.</summary>
		static partial void LevelEnemies(Transform level);

		// ---- floor-plan pieces (for the other level files too) ----

		/// <summary>A trigger zone standing on a floor: centre y = floor + height / 2, with a sprite
		/// named like the object.</summary>
		public static GameObject LevelZone(Transform level, string name, float x, float floor, string tag, float width = 0.8f, float height = 1.4f)
		{
			GameObject o = Build.Image(name, x, floor + height / 2f, level).gameObject;
			o.tag = tag;
			Build.Box(o, width, height, true);
			return o;
		}

		/// <summary>A wall from the floor to the ceiling (tag "Sidedoor": Bob stops at it).</summary>
		public static GameObject LevelWall(Transform level, string name, float x, float floor)
		{
			GameObject o = Build.Image(name, x, floor + 1.1f, level, "wall").gameObject;
			o.tag = "Sidedoor";
			Build.Box(o, 0.2f, 2.2f);
			return o;
		}

		/// <summary>A stash (tag "Money") holding money (0: empty).</summary>
		public static HiddenMoneyScript LevelStash(Transform level, string name, float x, float floor, int money)
		{
			HiddenMoneyScript stash = LevelZone(level, name, x, floor, "Money", 0.6f, 1f).AddComponent<HiddenMoneyScript>();
			stash.moneyAmount = money;
			return stash;
		}

		/// <summary>A stair pair: each end leads to the other.</summary>
		public static StairsScript[] LevelStairs(Transform level, string a, float xa, float floorA, string b, float xb, float floorB, string tag)
		{
			StairsScript one = LevelZone(level, a, xa, floorA, tag).AddComponent<StairsScript>();
			StairsScript two = LevelZone(level, b, xb, floorB, tag).AddComponent<StairsScript>();
			one.exitStair = two.transform;
			two.exitStair = one.transform;
			return new[] { one, two };
		}

		/// <summary>A lift pair (tag "Elevators"), each with its two door halves.</summary>
		public static ElevatorScript[] LevelLifts(Transform level, string a, float xa, float floorA, string b, float xb, float floorB)
		{
			ElevatorScript one = LevelLift(level, a, xa, floorA), two = LevelLift(level, b, xb, floorB);
			one.exitLift = two.transform;
			two.exitLift = one.transform;
			return new[] { one, two };
		}

		static ElevatorScript LevelLift(Transform level, string name, float x, float floor)
		{
			GameObject o = LevelZone(level, name, x, floor, "Elevators");
			Build.Audio(o);
			ElevatorScript lift = o.AddComponent<ElevatorScript>();
			lift.leftDoor = Build.Image(name + "Left", -0.175f, 0f, o.transform, "liftDoorLeft").transform;
			lift.rightDoor = Build.Image(name + "Right", 0.175f, 0f, o.transform, "liftDoorRight").transform;
			lift.openDoorsSound = Build.Clip("liftOpen");
			lift.closeDoorsSound = Build.Clip("liftClose");
			return lift;
		}

		/// <summary>The start or exit door, with the four exit arrows around the exit.</summary>
		static void LevelDoor(Transform level, string name, float x, float floor, string type)
		{
			GameObject o = Build.Image(name, x, floor + 0.7f, level).gameObject;
			ExitDoorScript door = o.AddComponent<ExitDoorScript>();
			door.doorType = type;
			door.whereToSlide = "left";
			if (type != "exit") return;
			Build.Box(o, 0.8f, 1.4f, true);
			LevelArrows(o.transform, "exitTarget", 1.1f);
		}

		/// <summary>Four arrows named prefix1..4: top left, bottom left, bottom right, top right.</summary>
		static void LevelArrows(Transform parent, string prefix, float top)
		{
			Build.Image(prefix + "1", -0.5f, top, parent, "arrow");
			Build.Image(prefix + "2", -0.5f, -0.8f, parent, "arrow");
			Build.Image(prefix + "3", 0.5f, -0.8f, parent, "arrow");
			Build.Image(prefix + "4", 0.5f, top, parent, "arrow");
		}

		/// <summary>The target (a safe holding the trophy) with its arrows and progress bar.</summary>
		static void LevelTarget(Transform level, float x, float floor)
		{
			GameObject o = LevelZone(level, "levelTarget", x, floor, "Targets");
			Build.Image("levelTargetTrophy", 0f, 0.1f, o.transform, "trophy");
			LevelArrows(o.transform, "GadgetTarget", 1.1f);
			Build.Image("progressBack", 0f, 1f, o.transform);
			Build.Image("progressLine", -0.73f, 1f, o.transform);
			o.AddComponent<LevelTargetScript>().progressMask = Build.Image("progressMask", 0f, 1f, o.transform).transform;
		}

		/// <summary>The alert door (tag "Alerts") with its progress bar and the grates container.</summary>
		static void LevelAlertDoor(Transform level, float x, float floor, string stair)
		{
			GameObject o = LevelZone(level, "alertDoor", x, floor, "Alerts");
			o.AddComponent<LevelAlertScript>().stairName = stair;
			Build.Image("aprogressBack", x, floor + 1.7f, level);
			Build.Image("aprogressLine", x - 0.73f, floor + 1.7f, level);
			Build.Obj("Grates", 0f, 0f, level);
		}

		/// <summary>Training tips along floor 1: walking (at the start), stash, shadow, stairs.</summary>
		static void LevelTips(Transform level)
		{
			string[] names = { "gametip0", "gametip3", "gametip1", "closetip1", "gametip2" };
			float[] xs = { -7.2f, -6.2f, -4.6f, -2.6f, -0.9f };
			for (int i = 0; i < names.Length; i++) Build.Box(Build.Obj(names[i], xs[i], Floor1 + 0.7f, level), 0.3f, 1.4f, true);
		}

		// ---- Bob and the detective ----

		/// <summary>BobHero standing at the start door, with his lift silhouette, lift shadow, shocker
		/// line and eyes.</summary>
		static void LevelBob(float x, float floor)
		{
			GameObject bob = Build.Obj("BobHero", x, floor, null, "Player");
			Build.Bob(bob);
			bob.AddComponent<MeshRenderer>().sortingLayerName = "hero";
			bob.AddComponent<Rigidbody2D>();
			Build.Box(bob, 0.5f, 1.2f).offset = new Vector2(0f, 0.6f);
			Build.Audio(bob, "bobSteps");
			BobScript script = bob.AddComponent<BobScript>();
			script.searchSound = Build.Clip("bobSearch");
			script.stepsSound = Build.Clip("bobSteps");
			script.bobPunch = Build.Clip("bobPunch");
			script.bobShock = Build.Clip("bobShock");
			script.blinkSound = Build.Clip("blink");
			script.shockerShot = Build.Clip("shockerShot");
			script.levelComplete = Build.Clip("levelComplete");

			GameObject shocker = Build.Obj("ShockerLine", 0f, 0.6f, bob.transform);
			shocker.AddComponent<SkeletonAnimation>();
			shocker.AddComponent<MeshRenderer>();
			Build.Obj("ShockerMask", 0.75f, 0.6f, bob.transform);
			// The eyes that blink in the dark while Bob hides in a shadow (BlinkScript moves them about).
			GameObject eyes = Build.Obj("bobEyes", 0f, 0.9f, bob.transform);
			eyes.AddComponent<SkeletonAnimation>();
			eyes.AddComponent<BlinkScript>();
			Build.Image("bobInLift", 0f, 10f);
			Build.Image("bobShadow", 0f, 10f);
		}

		/// <summary>The detective, waiting above his drop point (physics off) with a parked sensor
		/// of his own until he drops in; the alarm countdown bar he shows.</summary>
		static void LevelDetective(Transform level, float x, float y)
		{
			GameObject sensor = Build.Obj("detectiveSensor", -4.2f, 20f, level, "Sensors");
			Build.Box(sensor, 1f, 1f, true);

			GameObject o = Build.Obj("Detective", x, y, level);
			o.AddComponent<SkeletonAnimation>();
			o.AddComponent<MeshRenderer>();
			o.AddComponent<Rigidbody2D>();
			Build.Box(o, 0.5f, 1.2f).offset = new Vector2(0f, 0.6f);
			Build.Audio(o);
			DetectiveScript detective = o.AddComponent<DetectiveScript>();
			detective.sensor = sensor.AddComponent<EnemiesSensorScript>();
			detective.hideStopTime = 10f;
			detective.direction = "left";
			detective.whereBobToGo = "left";
			detective.warningSprite = Build.Obj("detectiveWarning", 0f, 1.5f, o.transform).AddComponent<MeshRenderer>();
			detective.alertSprite = Build.Obj("detectiveAlert", 0f, 1.5f, o.transform).AddComponent<MeshRenderer>();
			detective.radioSound = Build.Clip("radio");
			detective.blinkSound = Build.Clip("blink");
			Build.Image("detectiveShadow", 0f, 10f);

			Build.Image("alarmBar", 0f, 3.58f);
			GameObject back = Build.Image("alarmTimerBack", 0.48f, 3.54f).gameObject;
			Build.Audio(back);
			AlarmCounterScript alarm = back.AddComponent<AlarmCounterScript>();
			alarm.isAlertBar = true;
			alarm.digits = Build.Sprites("digit", 0, 9);
			alarm.digits.Add(Build.Sprite("digitBlank"));
			alarm.clockTick = Build.Clip("clockTick");
			Transform digits = Build.Obj("AlarmDigits", -0.01f, 0.01f, back.transform).transform;
			Build.Image("adc4", -0.3f, 0f, digits, "digit0");
			Build.Image("adc3", -0.15f, 0f, digits, "digit0");
			Build.Image("dots", 0f, 0f, digits);
			Build.Image("adc2", 0.15f, 0f, digits, "digit0");
			Build.Image("adc1", 0.3f, 0f, digits, "digit0");
		}

		// ---- top bar and screens ----

		/// <summary>The top bar: sounds, money counter, gadget slots, countdown, pause button.</summary>
		static void LevelTopBar()
		{
			GameObject bar = Build.Image("topBar", 0f, 3.9f).gameObject;
			Build.Audio(bar);
			SoundsCollectionsScript sounds = bar.AddComponent<SoundsCollectionsScript>();
			string[] keys = { "bobBustedSound", "bobBustedSoundStop", "bobYesSound", "openPaper", "bobMoney1Sound",
				"bobMoney2Sound", "great", "startWarningTimer", "gratesSound", "doorOpenSound", "bobPhoto",
				"detectiveIncomingSound", "lockDoneSound", "lockFailSound" };
			sounds.sounds = new AudioClip[keys.Length];
			for (int i = 0; i < keys.Length; i++) sounds.sounds[i] = Build.Clip(keys[i]);

			Build.Image("FlyMoneyGUI", -7.6f, 3.9f, null, "moneyIcon");
			GameObject money = Build.Obj("MoneyCounter", -6.4f, 3.9f);
			money.AddComponent<MoneyCounterScript>().digits = Build.Sprites("digit", 0, 9);
			for (int n = 1; n <= 6; n++)
				Build.Image("mdc" + n, 0.5f - 0.2f * (n - 1), 0f, money.transform, "digit0").color = new Color(1f, 1f, 1f, n == 1 ? 1f : 0f);

			GameObject slots = Build.Obj("GadgetSlots", 2.4f, 3.9f);
			for (int n = 1; n <= 3; n++)
			{
				GameObject slot = Build.Obj("gameGadgetSlot" + n, -0.8f + 0.8f * (n - 1), 0f, slots.transform);
				Build.Box(slot, 0.7f, 0.7f, true);
				Build.Image("gadgetSlot" + n, 0f, 0f, slot.transform, "gadget0");
				Build.Image("tip" + n, 0f, 0f, slot.transform, "gadget0");
			}
			IngameGadgetTopScript gadgets = slots.AddComponent<IngameGadgetTopScript>();
			gadgets.gadgetsSprites = Build.Sprites("gadget", 0, 6);
			gadgets.tipSprite = Build.Sprite("gadgetTip");

			GameObject time = Build.Obj("TimeCounter", 5.8f, 3.9f);
			Build.Image("tdc4", -0.45f, 0f, time.transform, "digit0");
			Build.Image("tdc3", -0.25f, 0f, time.transform, "digit0");
			Build.Image("timeColon", 0f, 0f, time.transform);
			Build.Image("tdc2", 0.25f, 0f, time.transform, "digit0");
			Build.Image("tdc1", 0.45f, 0f, time.transform, "digit0");
			time.AddComponent<TimeCounterScript>().digits = Build.Sprites("digit", 0, 9);

			LevelTap("pauseButton", 8.2f, 3.9f);
			LevelTap("actionButton", 7.8f, -4.5f);
		}

		/// <summary>A tappable sprite in front of the level (z -1, so a tap finds it first).</summary>
		static void LevelTap(string name, float x, float y)
		{
			GameObject o = Build.Button(name, x, y, null, 0.8f, 0.8f);
			o.GetComponent<BoxCollider2D>().isTrigger = true;
			o.transform.position = new Vector3(x, y, -1f);
		}

		/// <summary>Bob's icons, the tap cross, tips, "well done", the rewind screens and the
		/// level's screen input.</summary>
		static void LevelScreens()
		{
			Build.Image("BobIcons", 0f, -10f).gameObject.AddComponent<BobIconsScript>().icons = Build.Sprites("bobIcon", 0, 13);
			Build.Image("Cross", 0f, -10f).gameObject.AddComponent<CrossScript>();
			Build.Image("TipsMachine", 0f, 2.6f).gameObject.AddComponent<TipsMachineScript>().tips = Build.Sprites("tip", 0, 14);
			Build.Image("wellDone", 0f, 0.5f).gameObject.AddComponent<WellDoneScript>();

			GameObject noise = Build.Obj("RewindNoise", 0f, 0f);
			noise.AddComponent<SkeletonAnimation>();
			noise.AddComponent<MeshRenderer>();
			Build.Obj("RewindScreen", 0f, 0f).AddComponent<SpriteRenderer>();
			Build.Obj("MakeScreenShot", 0f, 0f).AddComponent<ScreenCapture>();

			GameObject objects = Build.Obj("LevelObjects", 0f, 0f);
			Build.Audio(objects);
			ScreensInput input = objects.AddComponent<ScreensInput>();
			input.normalMusic = Build.Clip("normalMusic");
			input.alertMusic = Build.Clip("alertMusic");
			input.rewindMusic = Build.Clip("rewindMusic");
		}
	}
}
