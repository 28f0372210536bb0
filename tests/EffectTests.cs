// Effects in the levels: mobile control, the worn costume and the trophies in slots, Bob's eyes in a shadow (BlinkScript), and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	using static Play;

	public class EffectTests
	{
		/// <summary>
		/// Looks the detective up again on every read, so after a restart or scene load it returns
		/// the object in the current scene rather than one from an earlier load.
		/// </summary>
		static DetectiveScript Detective { get { return Play.Find("Detective").GetComponent<DetectiveScript>(); } }

		/// <summary>Saves the progress (training done, then the room's <paramref name="room"/>) as the
		/// game saves it, starts again (as a phone when mobile) and opens France1 from the map.</summary>
		static Play France1(Action<GlobalGameSettings> room, bool mobile = false)
		{
			Play p = new Play(false, mobile);
			S.levels[0] = 1;
			S.firstOpenLevel[0] = 1;
			// The room callback runs after the training marks, so it can change them, and before
			// both saves, so its changes are in the saved progress that the restarted game reads.
			room(S);
			S.saveLevelsProgress();
			S.saveBobsRoomProgress();
			// Restarting after the saves makes the game load this progress as it would at launch;
			// the mobile flag is passed again here, not only to the constructor.
			p.Start(mobile);
			// The 1.2 second wait covers the map's move into the level, so the scene check that
			// follows sees France1.
			p.Do("click menuPlayButton", "click levelBuildNumber1", "wait 1.2");
			Assert.Equal("France1", p.Scene);
			return p;
		}

		/// <summary>A finger held on the named object for a while (a click lasts one frame only).</summary>
		static void Hold(Play p, string name, string seconds = "0.05")
		{
			// The finger is placed where MainCamera draws the object: its world position converted
			// to screen coordinates.
			Engine.SetMousePosition(Play.Find("MainCamera").GetComponent<Camera>().WorldToScreenPoint(Play.Find(name).transform.position));
			// Press and release are separate steps with a wait between them, so scripts that poll
			// the button see it held for several frames.
			p.Do("press Mouse0", "wait " + seconds, "release Mouse0");
		}

		[Fact]
		public void OnAPhoneATapWalksBobToTheCrossTheActionButtonActsAndSlotsAndPadlockTakeTaps()
		{
			using (Play p = France1(s => s.gadgetSlots[0] = 1, mobile: true))
			{
				Assert.True(S.mobileControl);
				SpriteRenderer cross = Play.Find("Cross").GetComponent<SpriteRenderer>();
				// The tap puts the cross where Bob will walk, at (0, -3.9). After 5 seconds Bob
				// has stopped no more than 0.2 left of it, and the cross has faded out.
				p.Do("click floor1");
				Assert.Equal(1f, cross.color.a);
				Assert.Equal(0f, cross.transform.position.x, 3);
				Assert.Equal(-3.9f, cross.transform.position.y, 3);
				p.Do("wait 5");
				Assert.InRange(Bob.position.x, -0.2f, 0f);
				Assert.Equal("bobStay", BobScript.currentAction);
				Assert.Equal(0f, cross.color.a);

				// With Bob at the cross, holding the action button takes him up a floor, to y
				// -1.4.
				Hold(p, "actionButton");
				p.Do("wait 1");
				Assert.Equal(-1.4f, Bob.position.y, 2);
				// Tapping the padlock walks Bob to it, at about x -5.6.
				p.Do("click padlock1", "wait 4");
				Assert.InRange(Bob.position.x, -5.7f, -5.5f);

				// The lock-pick game: the on-screen arrows steer the pin, its up button tries it.
				Hold(p, "actionButton");
				Transform hole = Play.Find("lockhole1").transform;
				// Holding right for 0.6 s moves the pin to x 1 to 1.2. Holding left for 1 s then
				// carries it past the centre to x -1.2 to -1.
				Hold(p, "mobileRight", "0.6");
				Assert.InRange(hole.position.x, 1f, 1.2f);
				Hold(p, "mobileLeft", "1");
				Assert.InRange(hole.position.x, -1.2f, -1f);
				p.Do("click mobileUp", "wait 1");
				// A failed try closes the lock-pick game and frees Bob, so the next hold opens it
				// again.
				Assert.True(p.Saw("[sound] topBar: lockFailSound"));
				Assert.Null(Play.Find("Padlock(Clone)"));
				Assert.False(BobScript.isBusy);
				Hold(p, "actionButton");
				Assert.NotNull(Play.Find("Padlock(Clone)"));
				p.Do("click closeComputer", "wait 0.1");
				Assert.Null(Play.Find("Padlock(Clone)"));
				Assert.Equal("bobStay", BobScript.currentAction);

				// A tap on slot 1 uses its master key on the padlock.
				p.Do("click gameGadgetSlot1", "wait 0.5");
				// Using the key empties slot 0 and lifts the side door to y 10.
				Assert.Equal(0, S.gadgetSlots[0]);
				Assert.Equal(10f, Play.Find("sidedoor1").transform.position.y);
				Assert.False(p.Saw("[exception]"));

				// Off the phone the level removes its action button, and a tap does not walk Bob.
				p.Start();
				p.Do("click menuPlayButton", "click levelBuildNumber1", "wait 1.2", "click floor1", "wait 2");
				Assert.Null(Play.Find("actionButton"));
				Assert.Equal(-7.2f, Bob.position.x, 2);
			}
		}

		[Fact]
		public void OnAPhoneATapClosesAnOpenNoteInsteadOfWalking()
		{
			// An empty callback leaves only the training progress saved.
			using (Play p = France1(s => { }, mobile: true))
			{
				p.Do("click paper1", "wait 4");
				Hold(p, "actionButton");
				Assert.Equal("showPaper", BobScript.currentAction);
				// While the note is open, the floor tap only closes it. No cross shows, and Bob
				// stays where he read it, between x -2 and -1.6.
				p.Do("click floor1", "wait 0.5");
				Assert.Null(Play.Find("Note(Clone)"));
				Assert.Equal(0f, Play.Find("Cross").GetComponent<SpriteRenderer>().color.a);
				Assert.InRange(Bob.position.x, -2f, -1.6f);
			}
		}

		[Fact]
		public void TheWornCostumeIsBobsSkinAndHatInALevelAndSwitchesOnItsEffect()
		{
			// Index 11 of franceCostumes is one below the worn costume number 12.
			using (Play p = France1(s => { s.franceCostumes[11] = 1; s.currentBobGameCostume = 12; }))
			{
				SkeletonAnimation bob = Play.Find("BobHero").GetComponent<SkeletonAnimation>();
				Assert.Equal("skin12", bob.skeleton.skin.name);
				foreach (string side in new[] { "back", "front", "side" })
					Assert.Equal("bob_hat_" + side + "0012", bob.skeleton.skin.GetAttachment(0, "hat_" + side).regionName);
				Assert.True(p.Saw("[analytics] item_used item_name=costume12"));
				Assert.True(S.skin12IndianDetectiveSpeed);
				// GetReady is called here so that enemySpeed is worked out again with the
				// costume's flag set.
				Detective.GetReady();
				Assert.Equal(0.48f, Detective.enemySpeed, 3);
			}
		}

		[Fact]
		public void EachCostumeSwitchesOnItsOwnEffectOnlyAndHatsPadToFourDigits()
		{
			using (Play p = France1(s => { }))
			{
				// Each costume number maps to the one flag it must set. Numbers not listed (1, 2,
				// 3, 7, 15, 16, 18, 20 and 21) set none, and 22 sets a flag named for skin3.
				Dictionary<int, string> effects = new Dictionary<int, string>
				{
					{ 4, "skin4SpyTimeReaction" }, { 5, "skin5PadlocksEasy" }, { 6, "skin6GavsCodeEasy" }, { 8, "skin8LoganAlertDoorSpeed" },
					{ 9, "skin9LupenMoreMoney" }, { 10, "skin10CowboyScientistSpeed" }, { 11, "skin11PirateAutopick" },
					{ 12, "skin12IndianDetectiveSpeed" }, { 13, "skin13BuilderElectricEasy" }, { 14, "skin14DragonMummyOut" },
					{ 17, "skin17Splinter" }, { 19, "skin19DishonoredCameraReaction" }, { 22, "skin3ArmyKickOff" }, { 23, "skin23FreemanLaserActivation" }
				};
				// The flags are found by reflection: every public bool field whose name starts
				// with "skin". Their count must equal the 14 entries above, so a new flag has to
				// be added to the map.
				FieldInfo[] flags = typeof(GlobalGameSettings).GetFields().Where(f => f.FieldType == typeof(bool) && f.Name.StartsWith("skin")).ToArray();
				Assert.Equal(effects.Count, flags.Length);
				for (int n = 1; n <= 23; n++)
				{
					BobScript.changeSkin(n);
					// The whole set of true flags is compared after each change, so changing the
					// skin must also clear the last costume's flag. For example, n = 5 leaves only
					// skin5PadlocksEasy true, and n = 7 leaves none.
					Assert.Equal(effects.ContainsKey(n) ? new[] { effects[n] } : new string[0], flags.Where(f => (bool)f.GetValue(S)).Select(f => f.Name));
				}
				BobScript.changeHat(7);
				Assert.Equal("bob_hat_side0007", Play.Find("BobHero").GetComponent<SkeletonAnimation>().skeleton.slotAttachments[0].regionName);
			}
		}

		[Fact]
		public void TrophiesInSlotsSpeedUpWalkAndLiftAndKeepThePadlockEasy()
		{
			using (Play p = France1(s => { s.currentBobGameCostume = 2; s.trophySlots = new[] { 1, 3, 4 }; }))
			{
				// Costume 2 and trophy 1 each add 5% to the walk: 1.6 x 1.05 x 1.05 a second.
				p.Do("press RightArrow", "wait 0.2");
				float x = Bob.position.x;
				p.Do("wait 2", "release RightArrow");
				Assert.Equal(1.764f, (Bob.position.x - x) / 2f, 2);

				// Trophy 3: the lift rides 20% faster (1.2 x 1.2 a second).
				p.WalkTo(0f);
				p.Up();
				p.Do("wait 1");
				p.WalkTo(6f);
				p.Up();
				p.Do("wait 1.4");
				float y = Play.Find("bobShadow").transform.position.y;
				p.Do("wait 0.5");
				// 1.2 × 1.2 = 1.44 a second, so the 0.5 s step should cover 0.72.
				Assert.Equal(0.72f, Play.Find("bobShadow").transform.position.y - y, 2);

				// Trophy 4: the pin drifts slowly (0.005 to 0.01 a frame) after each turn as well.
				p.Do("wait 2.5");
				p.Up();
				p.Do("wait 4");
				Assert.Equal(-1.4f, Bob.position.y, 2);
				p.WalkTo(-5.6f);
				p.Up();
				Transform hole = Play.Find("lockhole1").transform;
				float most = 0f;
				// 240 steps of about one 60th of a second each, roughly 4 seconds. The largest
				// step the pin takes must fall within 0.004 to 0.0101, a little slack around the
				// 0.005 to 0.01 drift.
				for (int i = 0; i < 240; i++)
				{
					x = hole.position.x;
					p.Do("wait 0.0167");
					most = Math.Max(most, Math.Abs(hole.position.x - x));
				}
				Assert.InRange(most, 0.004f, 0.0101f);
			}
		}

		[Fact]
		public void DetectiveTrophiesLengthenHisCountdownAndSlowHimWithTheIndianCostume()
		{
			// -1 leaves the third trophy slot empty.
			using (Play p = France1(s => { s.currentBobGameCostume = 12; s.trophySlots = new[] { 9, 13, -1 }; }))
			{
				Assert.Equal(12.5f, Detective.hideStopTime);
				Detective.GetReady();
				// 0.36 is three quarters of the 0.48 that costume 12 gives with no trophies in the
				// earlier test.
				Assert.Equal(0.36f, Detective.enemySpeed, 3);
			}
		}

		[Fact]
		public void BobsEyesBlinkEveryFourToSevenSecondsOnlyWhileHeHidesInAShadow()
		{
			using (Play p = France1(s => { }))
			{
				SkeletonAnimation eyes = Bob.Find("bobEyes").GetComponent<SkeletonAnimation>();
				p.Do("wait 8");
				// Outside a shadow no blink plays, even after 8 seconds.
				Assert.Null(eyes.AnimationName);
				p.WalkTo(-3.6f);
				p.Do("wait 0.5", "wait 3.8");
				Assert.Equal("bobInShadow", BobScript.currentAction);
				// About 4.3 s after reaching the shadow there is still no blink, and by 3.2 s
				// later one has played. This agrees with a first blink between 4 and 7 seconds.
				Assert.Null(eyes.AnimationName);
				p.Do("wait 3.2");
				Assert.Equal("action", eyes.AnimationName);
				Vector3 spot = eyes.transform.localPosition;
				// Each blink is drawn at a random spot in a box: x from -0.4 to 0.4, y from 0.6 to
				// 1.2.
				Assert.InRange(spot.x, -0.4f, 0.4f);
				Assert.InRange(spot.y, 0.6f, 1.2f);
				p.Do("wait 7");
				Assert.NotEqual(spot, eyes.transform.localPosition);

				spot = eyes.transform.localPosition;
				p.WalkTo(-2.4f);
				p.Do("wait 8");
				// Out of the shadow the eyes are switched off and stay where they last were.
				// Walking back in switches them on again.
				Assert.Equal(spot, eyes.transform.localPosition);
				Assert.False(eyes.gameObject.activeInHierarchy);
				p.WalkTo(-3.6f);
				p.Do("wait 1");
				Assert.True(eyes.gameObject.activeInHierarchy);
			}
		}
	}
}
