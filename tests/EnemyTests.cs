// Enemies: the guards, the camera, the mummy, the robot and the scientist, the gadgets, the alert
// door and the detective, game over before the alert (the level's side of LevelFail) and after it
// (the rewind), and the rules they rest on. The enemies live on floor 4,
// reached from floor 3 by stairE3 (the mummy), stairM3 (the camera and the guards) and stairW3 (the
// robot and the scientist).
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	using static Play;

	public class EnemyTests
	{
		static T Get<T>(string name) where T : Component { return Play.Find(name).GetComponent<T>(); }

		/// <summary>Saves levels 1..n-1 won, level n open and the gadgets in the slots, then opens France n
		/// from the map.</summary>
		static Play Level(int n, params int[] slots)
		{
			Play p = new Play();
			Open(p, n, slots);
			return p;
		}

		static void Open(Play p, int n, params int[] slots)
		{
			for (int i = 0; i < n; i++)
			{
				Play.Settings.levels[i] = i < n - 1 ? 2 : 1;
				Play.Settings.firstOpenLevel[i] = 1;
			}
			for (int i = 0; i < slots.Length; i++) Play.Settings.gadgetSlots[i] = slots[i];
			Play.Settings.saveLevelsProgress();
			Play.Settings.saveBobsRoomProgress();
			p.Start();
			p.Do("click menuPlayButton", "click levelBuildNumber" + n, "wait 1.2");
		}

		static void Until(Play p, Func<bool> done)
		{
			for (int i = 0; i < 3000 && !done(); i++) p.Do("wait 0.02");
			Assert.True(done());
		}

		/// <summary>From the start door up the stair and the lift to floor 3 (searching the stash on floor
		/// 2 on the way when <paramref name="money3"/>), then up its stair at x.</summary>
		static void Floor4(Play p, float stair, bool money3 = false)
		{
			p.WalkTo(0f);
			p.Up().Do("wait 1");
			if (money3)
			{
				p.WalkTo(2.5f);
				p.Up().Do("wait 1.5");
			}
			p.WalkTo(6f);
			p.Up().Do("wait 4.5");
			p.WalkTo(stair);
			p.Up().Do("wait 1");
			Assert.Equal(3.4f, Bob.position.y, 2);
		}

		/// <summary>Waits for the camera to start looking that way.</summary>
		static void CameraTurns(Play p, string direction)
		{
			CameraScript camera = Get<CameraScript>("camera1");
			Until(p, () => camera.cameraDirection != direction);
			Until(p, () => camera.cameraDirection == direction);
		}

		[Fact]
		public void GuardsCameraMummyRobotAndScientistWatchCatchAndGoDownToKicks()
		{
			using (Play p = Level(2))
			{
				// The mummy sees Bob come up, gets angry, runs at him and grabs him.
				Floor4(p, 4.6f, money3: true);
				MummyScript mummy = Get<MummyScript>("Mummy");
				Until(p, () => mummy.currentAction == "run");
				Until(p, () => Play.Settings.gameover);
				Assert.Equal("attack", mummy.currentAction);
				Assert.True(p.Saw("[sound] Mummy: mummyAttack"));
				p.Do("wait 2");
				Assert.Equal("LevelFail", p.Scene);
				// One of the level's two money stashes was found in this try.
				Assert.True(p.Saw("[analytics] level_end level=2 won=False progress=0.25"));

				// Played again: the robot warns and is kicked off, the scientist is knocked out.
				p.Do("click restartButton", "wait 1.2");
				Floor4(p, 1.4f);
				RobotScript robot = Get<RobotScript>("robot1");
				ScientistScript scientist = Get<ScientistScript>("scientist1");
				p.WalkTo(-8f);
				Assert.True(p.Saw("[sound] robot1: robotAngry"));
				Assert.Equal("off", robot.currentAction);
				Assert.Equal("Untagged", robot.tag);
				Assert.Equal("kicked", scientist.currentAction);
				Assert.Equal("anim_disabled", scientist.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);

				// The guard patrols; Bob in his sight makes him suspicious; a kick before the alarm
				// knocks him out and his body lies there.
				p.WalkTo(-4.9f);
				p.Up().Do("wait 1");
				p.WalkTo(3f);
				p.Up().Do("wait 1");
				p.WalkTo(3f);
				CameraTurns(p, "right");
				p.WalkTo(0.75f);
				Assert.Equal("green", Get<CameraScript>("camera1").camera_status);
				EnemyScript guard = Get<EnemyScript>("guard1");
				float start = guard.transform.position.x;
				Until(p, () => guard.currentAction == "walk" && guard.direction == "right");
				Assert.NotEqual(start, guard.transform.position.x);
				Until(p, () => guard.currentAction == "stay");
				p.Do("press LeftArrow", "wait 0.2");
				Assert.Equal("warning", guard.currentAction);
				Assert.Equal("screens", guard.newWarningBack.sortingLayerName);
				p.Do("wait 0.6", "release LeftArrow", "wait 0.6");
				Assert.Equal("kicked", guard.currentAction);
				Assert.Equal("Body", guard.name);
				Assert.Equal("objects", guard.sleepSprite.sortingLayerName);
				Assert.False(Play.Settings.gameover);

				// Back in the camera's view while it looks that way: it warns, then raises the alarm.
				CameraTurns(p, "left");
				p.WalkTo(1.8f);
				Assert.Equal("cameraYellow", Sprite("camera1"));
				p.Do("wait 0.9");
				Assert.True(p.Saw("[sound] camera1: cameraAttack"));
				Assert.True(Play.Settings.gameover);
				p.Do("wait 1.6");
				Assert.Equal("LevelFail", p.Scene);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void GadgetsSwitchTheCameraOffCoverABodyStopGuardsAndHideBobEachEmptyingItsSlot()
		{
			// Photo, box and stun gun (levels 4, 7 and 11 won, so they stay in the slots).
			using (Play p = Level(12, 2, 3, 4))
			{
				Floor4(p, 3f);
				CameraScript camera = Get<CameraScript>("camera1");
				p.WalkTo(3f);
				p.Do("wait 0.1", "key Alpha1", "wait 1.8");
				Assert.True(p.Saw("[sound] topBar: bobPhoto"));
				Assert.EndsWith("Off", Sprite("camera1"));
				Assert.Equal(0, Play.Settings.gadgetSlots[0]);
				CameraTurns(p, "left");
				p.WalkTo(0.75f);
				Assert.Equal("green", camera.camera_status);

				// guard1 walks away: Bob behind him is not seen, and kicks; the box covers the body.
				EnemyScript guard = Get<EnemyScript>("guard1");
				Until(p, () => guard.currentAction == "walk" && guard.direction == "left");
				p.WalkTo(guard.transform.position.x - 0.3f);
				Assert.Equal("kicked", guard.currentAction);
				p.Do("wait 0.1", "key Alpha2", "wait 0.8");
				Assert.Equal("BoxCovered", guard.name);
				Assert.Equal(guard.transform.position.x - 0.32f, Play.Find("BoxCover(Clone)").transform.position.x, 2);
				Assert.Equal(0, Play.Settings.gadgetSlots[1]);

				// guard2 only falls to the stun gun, on contact.
				EnemyScript guard2 = Get<EnemyScript>("guard2");
				p.WalkTo(-2.3f);
				Until(p, () => guard2.currentAction == "walk" && guard2.direction == "left");
				p.Do("press LeftArrow");
				Until(p, () => BobScript.currentAction == "bobShock");
				p.Do("release LeftArrow", "wait 1.5");
				Assert.Equal("kicked", guard2.currentAction);
				Assert.Equal(0, Play.Settings.gadgetSlots[2]);
				Assert.False(Play.Settings.gameover);

				// Shocker and umbrella.
				Open(p, 12, 5, 6, 0);
				Floor4(p, 3f);
				camera = Get<CameraScript>("camera1");
				p.WalkTo(3f);
				CameraTurns(p, "right");
				p.WalkTo(1.7f);
				p.Do("wait 0.1", "key Alpha2", "wait 1.5");
				Assert.Equal("umbrella", BobScript.currentAction);
				CameraTurns(p, "left");
				p.Do("wait 1");
				Assert.Equal("green", camera.camera_status);
				CameraTurns(p, "right");
				p.Do("wait 0.1", "key Alpha2", "wait 0.5");
				Assert.Equal("bobStay", BobScript.currentAction);
				Assert.Equal(0, Play.Settings.gadgetSlots[1]);
				p.WalkTo(0.75f);
				guard = Get<EnemyScript>("guard1");
				Until(p, () => guard.direction == "left" && guard.transform.position.x < -0.8f);
				p.WalkTo(0.1f);
				p.Do("wait 0.1", "key Alpha1", "wait 1.5");
				Assert.Equal("kicked", guard.currentAction);
				Assert.Equal(0, Play.Settings.gadgetSlots[0]);
				Assert.False(Play.Settings.gameover);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void CaughtBeforeTheAlertBobLosesTheLevelAndGetsTheGadgetsHeUsedBack()
		{
			using (Play p = Level(5, 2))
			{
				Floor4(p, 3f);
				p.WalkTo(3f);
				p.Do("wait 0.1", "key Alpha1", "wait 1.8");
				Assert.Equal(0, Play.Settings.gadgetSlots[0]);
				p.WalkTo(0.2f);
				Until(p, () => Play.Settings.gameover);
				Assert.True(p.Saw("[sound] guard1: guardRadio"));
				p.Do("wait 1.6");
				Assert.Equal("LevelFail", p.Scene);
				Assert.Equal(2, Play.Settings.gadgetSlots[0]);
				Assert.True(p.Saw("level_end"));
				p.Do("click restartButton", "wait 1.2");
				Assert.Equal("France5", p.Scene);
				Assert.Equal("gadget2", Sprite("gadgetSlot1"));
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void TheAlertDoorBringsTheDetectiveWhoFollowsBobsRouteCatchesHimAndTheRewindPutsAllBack()
		{
			using (Play p = Level(2))
			{
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(6f);
				p.Up().Do("wait 4.5");
				p.WalkTo(-5f);
				DetectiveScript detective = Get<DetectiveScript>("Detective");
				Transform grate = Play.Find("grate1").transform;
				float grateOpen = grate.position.y, sideDoor = Play.Find("sidedoor1").transform.position.y;
				Assert.Equal("hide", detective.currentAction);

				// Holding Up fills the bar: the alert stair opens, the grates close, the alert music
				// plays and the detective's countdown shows.
				p.Do("press UpArrow", "wait 2.2", "release UpArrow");
				Assert.True(Play.Settings.levelAlertDoorIsOpen);
				Assert.Equal("Stairs", Play.Find("alertStair3").tag);
				Assert.True(p.Saw("[sound] LevelObjects: alertMusic (loop)"));
				Assert.Equal("ready", detective.currentAction);
				Assert.Equal(1f, Play.Find("alarmBar").GetComponent<SpriteRenderer>().color.a);
				Assert.Equal(1f, Play.Find("adc3").GetComponent<SpriteRenderer>().color.a);
				int seconds = Get<TimeCounterScript>("TimeCounter").getSeconds();
				p.Do("wait 0.5");
				Assert.Equal(grateOpen - 1f, grate.position.y, 2);

				// Bob's way: down the lift, the stash on floor 2 (200), down the stair to floor 1.
				p.WalkTo(6f);
				p.Up().Do("wait 4.5");
				p.WalkTo(2.5f);
				p.Up().Do("wait 1.5");
				Assert.Equal(200, Play.Settings.levelMoney);
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(-2.4f);

				// Meanwhile he dropped in where Bob was recorded taking the lift (opening the padlocked
				// side door where he lands) and came down it; he takes the stair after Bob and catches
				// him on sight.
				Assert.True(p.Saw("[sound] topBar: detectiveIncomingSound"));
				Assert.Equal(10f, Play.Find("sidedoor1").transform.position.y);
				Assert.Equal(new[] { "liftC3", "stairA2" }, detective.checkPoints);
				Assert.Equal(2, detective.currentPoint);
				Assert.Equal(-1.4f, detective.transform.position.y, 1);
				Until(p, () => detective.currentPoint == 3);
				Until(p, () => Play.Settings.gameover);
				Assert.True(BobScript.detectiveCatch);
				Assert.Equal(-3.8f, detective.transform.position.y, 1);

				// The rewind: Bob back at the alert door with the money and the time of then, the
				// stash and the side door as they were, the detective hidden again.
				p.Do("wait 3");
				Assert.False(BobScript.rewind);
				Assert.Equal(-5.15f, Bob.position.x, 1);
				Assert.Equal(1f, Bob.position.y, 2);
				Assert.Equal(0, Play.Settings.levelMoney);
				Assert.Equal("Money", Play.Find("money3").tag);
				Assert.Equal(sideDoor, Play.Find("sidedoor1").transform.position.y, 2);
				Assert.Equal("hide", detective.currentAction);
				Assert.InRange(Get<TimeCounterScript>("TimeCounter").getSeconds(), seconds - 2, seconds + 1);
				Assert.Equal("Untagged", Play.Find("alertStair3").tag);
				Assert.Equal("Alerts", Play.Find("alertDoor").tag);
				Assert.Equal(grateOpen, grate.position.y, 2);
				Assert.Equal(1f, Time.timeScale);

				// A second alert: Bob rides the lift down as the detective drops in. Starting to walk,
				// he frees no stair or lift of his last run, so the lift stays Bob's.
				p.Do("press UpArrow", "wait 2.2", "release UpArrow");
				Assert.Equal("ready", detective.currentAction);
				p.WalkTo(6f);
				p.Do("wait 2");
				p.Up();
				Until(p, () => detective.currentAction == "walk");
				Assert.Equal("bob", Get<ElevatorScript>("liftC3").someOneInLift);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void EnemiesSeeOnlyTheSideTheyFaceAKickReaches07AndTheTrainingCameraEndsNothing()
		{
			using (Play p = new Play())
			{
				p.Do("click menuPlayButton", "click skipButton", "wait 1.2");
				Floor4(p, 3f);

				// The camera sees Bob only on the side it looks at; in the training level its alarm
				// ends nothing.
				p.WalkTo(3f);
				CameraTurns(p, "right");
				p.WalkTo(1.8f);
				p.Do("wait 1");
				Assert.Equal("green", Get<CameraScript>("camera1").camera_status);
				CameraTurns(p, "left");
				p.Do("wait 1");
				Assert.Equal("red", Get<CameraScript>("camera1").camera_status);
				Assert.False(Play.Settings.gameover);

				// Behind a walking guard Bob is not seen; a kick lands only within 0.7.
				p.WalkTo(0.75f);
				EnemyScript guard = Get<EnemyScript>("guard1");
				Until(p, () => guard.direction == "left" && guard.transform.position.x < -0.6f);
				p.WalkTo(0.2f);
				BobScript.bobKick = true;
				p.Do("wait 0.1");
				Assert.Equal("walk", guard.currentAction);
				Assert.True(BobScript.bobKick);
				p.Do("press LeftArrow");
				Until(p, () => guard.currentAction == "kicking");
				p.Do("release LeftArrow");
				Assert.InRange(Bob.position.x - guard.transform.position.x, 0.6f, 0.7f);
				Assert.False(BobScript.bobKick);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void TheRewindPutsBackEveryKindOfThingUsedSinceTheAlert()
		{
			using (Play p = Level(5, 2))
			{
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(6f);
				p.Up().Do("wait 4.5");
				p.WalkTo(-5f);
				p.Do("press UpArrow", "wait 2.2", "release UpArrow");
				Assert.True(BobScript.recOn);

				// Each kind changed as its own script does, recorded as Bob records it.
				BobScript bob = BobScript;
				Get<DoorScript>("hackerDoor1").openDoor();
				bob.writeEventForRewind("hackerDoor1", "HackerDoors");
				bob.writeEventForRewind("electrics1", "Electrics");
				Get<PanelScript>("electrics1").openPanel();
				Play.Find("laser1").transform.position = new Vector3(0f, 20f, 0f);
				Get<PanelScript>("codePanel1").removeMessage();
				Get<DoorScript>("door1").openDoor();
				bob.writeEventForRewind("codePanel1", "CodePanels");
				bob.writeEventForRewind("money1", "Money");
				Play.Find("money1").tag = "Untagged";
				bob.interactWithEnemy("scientist1", "Robot");
				ScientistScript scientist = Get<ScientistScript>("scientist1");
				scientist.currentAction = "kicked";
				scientist.tag = "Untagged";
				EnemyScript guard = Get<EnemyScript>("guard1");
				bob.interactWithEnemy("guard1", "Enemies");
				guard.currentAction = "kicked";
				guard.name = "Body";
				guard.tag = "Untagged";
				GameObject target = Play.Find("levelTarget");
				bob.writeEventForRewind("levelTarget", "Targets");
				target.SetActive(false);

				// The photo of the camera, then the detective comes up the same stair and catches Bob.
				p.WalkTo(3f);
				p.Up().Do("wait 1");
				p.WalkTo(3f);
				p.Do("wait 0.1", "key Alpha1", "wait 1.8");
				Assert.EndsWith("Off", Sprite("camera1"));
				Until(p, () => Play.Settings.gameover);
				Assert.True(bob.detectiveCatch);
				p.Do("wait 3");

				Assert.Equal(1f, Bob.position.y, 2);
				Assert.Equal(2, Play.Settings.gadgetSlots[0]);
				Assert.Equal("gadget2", Sprite("gadgetSlot1"));
				Assert.Equal("cameraSide", Sprite("camera1"));
				Assert.Equal("HackerDoors", Play.Find("hackerDoor1").tag);
				Assert.Equal("Untagged", Play.Find("hackerStair2").tag);
				Assert.Equal("Electrics", Play.Find("electrics1").tag);
				Assert.Equal(-6.9f, Play.Find("laser1").transform.position.x, 2);
				Assert.Equal("CodePanels", Play.Find("codePanel1").tag);
				Assert.Equal("Messages", Play.Find("paper1").tag);
				Assert.Equal("Doors", Play.Find("door1").tag);
				Assert.Equal("Money", Play.Find("money1").tag);
				Assert.Equal("stay", scientist.currentAction);
				Assert.Equal("Robot", scientist.tag);
				Assert.Equal("guard1", guard.name);
				Assert.Equal("Enemies", guard.tag);
				Assert.True(target.activeSelf);
				Assert.Equal("Targets", target.tag);
				Assert.Equal("Padlocks", Play.Find("padlock1").tag);

				// Caught again later, Bob is rewound to the alert again.
				p.WalkTo(-3f);
				Play.Settings.gameover = true;
				p.Do("wait 3");
				Assert.Equal(-5.15f, Bob.position.x, 1);
				Assert.False(BobScript.rewind);
				Assert.False(p.Saw("[exception]"));
			}
		}
	}
}
