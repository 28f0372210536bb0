// Levels: the start, walking, walls, idling and shadows, stairs and lifts, stashes, the target and
// the exit, pause, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	using static Play;

	/// <summary>
	/// Each test drives a fresh Play through the game's own input commands and checks scene objects
	/// and the shared GlobalGameSettings instance. The assembly-level CollectionBehavior turns off
	/// parallel runs, so tests can't disturb each other's scene or settings.
	/// </summary>
	public class LevelTests
	{
		/// <summary>
		/// Reads the sprite's alpha, which these tests use as a visibility check: 0 is hidden and 1
		/// is shown. GameObject.Find returns null for a missing object, so this throws rather than
		/// returning a value.
		/// </summary>
		static float Alpha(string name) { return Play.Find(name).GetComponent<SpriteRenderer>().color.a; }

		/// <summary>Saves levels 1..n open (the trophies before n taken) and opens France n from the map.</summary>
		static void France(Play p, int n)
		{
			// For n = 4 this sets levels[0..2] to 2 (won) and levels[3] to 1 (open).
			// firstOpenLevel is set to 1 for every building, so the map skips the reveal animation
			// and the building can be clicked at once.
			for (int i = 0; i < n; i++)
			{
				Play.Settings.levels[i] = i < n - 1 ? 2 : 1;
				Play.Settings.firstOpenLevel[i] = 1;
			}
			// This must come before Start, because Start builds a new settings object from the
			// saved file; unsaved values on the old instance would be lost.
			Play.Settings.saveLevelsProgress();
			p.Start();
			// The 1.2 second wait covers the start door letting Bob out, as the first test shows.
			p.Do("click menuPlayButton", "click levelBuildNumber" + n, "wait 1.2");
			Assert.Equal("France" + n, p.Scene);
		}

		[Fact]
		public void TheStartDoorLetsBobOutTheClockRunsAndTheTutorialLevelsHandTheirGadget()
		{
			using (Play p = Training())
			{
				Assert.Equal("Level0", p.Scene);
				// While the start door opens, Bob is busy and his physics body is off, so input
				// can't move him yet.
				Assert.True(BobScript.isBusy);
				Assert.False(Play.Find("BobHero").GetComponent<Rigidbody2D>().simulated);
				p.Do("wait 1.2");
				Assert.Equal("bobStay", BobScript.currentAction);
				Assert.False(BobScript.isBusy);
				// The door's x moves from about -7.9 at 1.2 seconds to about -7.2 two seconds
				// later, so it is still sliding after Bob is free.
				Assert.InRange(Play.Find("startDoor").transform.position.x, -7.95f, -7.85f);
				Assert.True(p.Saw("[sound] LevelObjects: normalMusic (loop)"));
				Assert.Equal("tip0", Sprite("TipsMachine"));
				Assert.Equal(1f, Alpha("TipsMachine"));
				// The exit target stays hidden until the trophy is taken; the target test sees it
				// at alpha 1 afterwards.
				Assert.Equal(0f, Alpha("exitTarget1"));
				Assert.Equal(1f, Alpha("mdc1"));
				Assert.Null(Play.Find("gameGadgetSlot2"));
				TimeCounterScript clock = Play.Find("TimeCounter").GetComponent<TimeCounterScript>();
				// After 2 more seconds the clock has lost exactly 2, so it counts down one per
				// second of game time.
				Assert.Equal(119, clock.getSeconds());
				p.Do("wait 2");
				Assert.Equal(117, clock.getSeconds());
				Assert.Equal(-7.2f, Play.Find("startDoor").transform.position.x, 1);

				// Level 4 puts its tutorial gadget (2) into slot 1; until it is won, other levels take it out.
				France(p, 4);
				// Gadget 2 moves from stock (gadgets[1] = 0) into slot 1 (gadgetSlots[0] = 2).
				Assert.Equal(2, Play.Settings.gadgetSlots[0]);
				Assert.Equal(0, Play.Settings.gadgets[1]);
				Assert.Equal("gadget2", Sprite("gadgetSlot1"));
				// The slot change is saved so it survives the restart inside France(p, 3); only
				// then does opening level 3 show the gadget being taken back out.
				Play.Settings.saveBobsRoomProgress();
				France(p, 3);
				// Level 3 empties the slot and returns the gadget to stock (gadgets[1] = 1).
				Assert.Equal(0, Play.Settings.gadgetSlots[0]);
				Assert.Equal(1, Play.Settings.gadgets[1]);
				Assert.Equal("gadget0", Sprite("gadgetSlot1"));
			}
		}

		[Fact]
		public void ArrowsWalkBobWallsStopHimHeIdlesAndHidesInAShadow()
		{
			using (Play p = Training())
			{
				// Bob starts next to the left wall. After 1.5 seconds of holding left he is at the
				// wall (x -8.1 to -8), and his action stays bobStay even though the key is still
				// down.
				p.Do("wait 1.2", "press LeftArrow", "wait 1.5");
				Assert.True(BobScript.wallLeft);
				Assert.InRange(Bob.position.x, -8.1f, -8f);
				Assert.Equal("bobStay", BobScript.currentAction);
				// With no input for 8 seconds he changes to bobIdle.
				p.Do("release LeftArrow", "wait 8");
				Assert.Equal("bobIdle", BobScript.currentAction);

				// x -3.6 lies in a shadow. Half a second after stopping there he is hidden and
				// plays anim_shadow; at -2.4 he is out of it again.
				p.WalkTo(-3.6f);
				Assert.False(BobScript.wallLeft);
				p.Do("wait 0.5");
				Assert.True(BobScript.bobInShadow);
				Assert.Equal("anim_shadow", Play.Find("BobHero").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
				p.WalkTo(-2.4f);
				p.Do("wait 0.5");
				Assert.False(BobScript.bobInShadow);
				Assert.Equal("bobStay", BobScript.currentAction);
			}
		}

		[Fact]
		public void UpAtAStairOrALiftTakesBobToTheOtherFloor()
		{
			using (Play p = Training())
			{
				p.Do("wait 1.2");
				// The stair in the middle of floor 1 takes him up to y -1.4 within a second. The
				// stair's isBusy is clear again afterwards, so it can be used once more.
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				Assert.Equal(-1.4f, Bob.position.y, 2);
				Assert.False(Play.Find("stairA1").GetComponent<StairsScript>().isBusy);
				p.WalkTo(6f);
				// The lift is slower than the stair. Two seconds after Up it still holds "bob";
				// 2.5 seconds later he is at y 1 with his x unchanged, and the lift is back to
				// "none".
				p.Up().Do("wait 2");
				Assert.Equal("bob", Play.Find("liftC3").GetComponent<ElevatorScript>().someOneInLift);
				p.Do("wait 2.5");
				Assert.Equal(1f, Bob.position.y, 2);
				Assert.Equal(6f, Bob.position.x, 2);
				Assert.Equal("none", Play.Find("liftC3").GetComponent<ElevatorScript>().someOneInLift);
			}
		}

		[Fact]
		public void AStashGivesItsMoneyAnEmptyOneNothingAndThePirateTakesItOnTouch()
		{
			using (Play p = Training())
			{
				p.Do("wait 1.2");
				// The stash at x -5.4 sends a FlyMoney clone on the first Up.
				p.WalkTo(-5.4f);
				p.Up();
				Assert.NotNull(Play.Find("FlyMoney(Clone)"));
				// A second Up at once finds the searched stash gone.
				p.Do("wait 0.5").Up().Do("wait 1.5");
				Assert.Null(Play.Find("FlyMoney(Clone)"));
				// The counter digits run from the lowest place: 150 gives mdc1 = 0, mdc2 = 5, mdc3
				// = 1.
				Assert.Equal(150, Play.Settings.levelMoney);
				Assert.Equal(new[] { "digit0", "digit5", "digit1" }, new[] { Sprite("mdc1"), Sprite("mdc2"), Sprite("mdc3") });
				// The stash at x 2 is empty. Searching it removes money2 but leaves levelMoney at
				// 150.
				p.WalkTo(2f);
				p.Up().Do("wait 0.5").Up().Do("wait 1.5");
				// Over the whole test only these two money sounds are printed, in this order.
				Assert.Equal(new[] { "[sound] topBar: bobMoney1Sound", "[sound] topBar: bobMoney2Sound" }, p.Printed.Where(l => l.Contains("topBar: bobMoney")));
				Assert.Null(Play.Find("money2"));
				Assert.Null(Play.Find("FlyMoney(Clone)"));
				Assert.Equal(150, Play.Settings.levelMoney);

				// The pirate (costume 11) with the gold bar (trophy 12: +50%) takes the stash on touch.
				Play.Settings.currentBobGameCostume = 11;
				Play.Settings.trophySlots[0] = 12;
				Play.Settings.saveBobsRoomProgress();
				p.Start();
				// levels[0] is still 0, so the menu shows the comic again and skipButton leads to
				// training.
				p.Do("click menuPlayButton", "click skipButton", "wait 1.2");
				// Walking from the door to x -4.5 passes the stash at -5.4 with no Up pressed. The
				// stash is still taken, and 150 plus 50% gives 225.
				p.WalkTo(-4.5f);
				p.Do("wait 1.5");
				Assert.Null(Play.Find("money1"));
				Assert.Equal(225, Play.Settings.levelMoney);
			}
		}

		[Fact]
		public void TheTargetGivesTheTrophyAndTheExitEndsTheLevelWithItsMoneyStarsAndTheNextBuilding()
		{
			using (Play p = new Play())
			{
				France(p, 1);
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(2.5f);
				p.Up().Do("wait 1.5");
				p.WalkTo(-4f);
				// Holding Up at the target for 3 seconds is not enough: the trophy only flies
				// after a fourth second.
				p.Do("press UpArrow", "wait 3");
				Assert.Null(Play.Find("FlyTrophy"));
				p.Do("wait 1", "release UpArrow");
				Assert.NotNull(Play.Find("FlyTrophy"));
				Assert.Null(Play.Find("levelTarget"));
				// Taking the trophy shows the exit target and tags endDoor as endLevel, which
				// makes the exit usable.
				Assert.Equal(1f, Alpha("exitTarget1"));
				Assert.Equal("endLevel", Play.Find("endDoor").tag);
				Assert.Equal(1, Play.Settings.currentLevelTrophy);

				p.WalkTo(0f);
				p.Up().Do("wait 1");
				// x 7.2 is the exit. wellDone shows at once, and the scene changes to
				// LevelComplete 2.2 seconds later.
				p.WalkTo(7.2f);
				Assert.Equal(1f, Alpha("wellDone"));
				p.Do("wait 2.2");
				Assert.Equal("LevelComplete", p.Scene);
				Assert.Equal(200, Play.Settings.totalMoney);
				Assert.Equal(2, Play.Settings.levelsStars[0]);

				p.Start();
				// After the restart, level 1 is won (2), level 2 is open (1) and level 3 is still
				// locked (0).
				Assert.Equal(new[] { 2, 1, 0 }, new[] { Play.Settings.levels[0], Play.Settings.levels[1], Play.Settings.levels[2] });
				Assert.Equal(200, Play.Settings.totalMoney);
				p.Do("click menuPlayButton", "wait 3");
				// The 3 second wait lets building 2 finish its reveal and rise to y 0.
				Assert.Equal(0f, Play.Find("levelBuildNumber2").transform.localPosition.y);

				// Played again, the trophy is owned: the target pays 30% of the level's loot.
				p.Do("click levelBuildNumber1", "wait 1.2");
				// With the trophy already owned, the target has no trophy object and no FlyTrophy
				// appears.
				Assert.Null(Play.Find("levelTargetTrophy"));
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(-4f);
				p.Do("press UpArrow", "wait 4", "release UpArrow");
				Assert.Null(Play.Find("FlyTrophy"));
				p.Do("wait 1.5");
				Assert.Equal(300, Play.Settings.levelMoney);
			}
		}

		[Fact]
		public void TrainingEndsInBobsRoomWithLevelOneOpen()
		{
			using (Play p = Training())
			{
				p.Do("wait 1.2");
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(-4f);
				p.Do("press UpArrow", "wait 4", "release UpArrow");
				// In training, taking the trophy switches the tips machine to tip8.
				Assert.Equal("tip8", Sprite("TipsMachine"));
				p.WalkTo(0f);
				p.Up().Do("wait 1");
				p.WalkTo(7.2f);
				p.Do("wait 2.2");
				// Training ends in BobsRoom instead of LevelComplete. It leaves level 1 open (1),
				// not won.
				Assert.Equal("BobsRoom", p.Scene);
				Assert.Equal(1, Play.Settings.levels[0]);
				Assert.Equal(100, Play.Settings.totalMoney);
			}
		}

		[Fact]
		public void PauseStopsTheLevelAndHidesAnOpenNote()
		{
			using (Play p = Training())
			{
				p.Do("wait 1.2");
				p.WalkTo(-1.8f);
				// Up at x -1.8 opens the note.
				p.Up().Do("wait 0.1");
				Assert.StartsWith("Today's Code \n", Play.Find("NoteText").GetComponent<UnityEngine.UI.Text>().text);
				TimeCounterScript clock = Play.Find("TimeCounter").GetComponent<TimeCounterScript>();
				// The clock is read here so the pause can be shown to freeze it.
				int seconds = clock.getSeconds();
				p.Do("click pauseButton", "wait 2");
				// While paused, timeScale is 0, the note canvas is hidden and the clock stays
				// unchanged for 2 seconds of waiting.
				Assert.Equal(0f, Time.timeScale);
				Assert.Null(Play.Find("NoteCanvas"));
				Assert.Equal(seconds, clock.getSeconds());
				// After unpausing, 1.1 seconds costs exactly one second on the clock, and the note
				// canvas is back.
				p.Do("click pauseButton", "wait 1.1");
				Assert.Equal(1f, Time.timeScale);
				Assert.NotNull(Play.Find("NoteCanvas"));
				Assert.Equal(seconds - 1, clock.getSeconds());
				p.Do("key RightArrow", "wait 0.1");
				Assert.Null(Play.Find("Note(Clone)"));
			}
		}

		[Fact]
		public void StarsComeFromFinishingTimeLeftAndEveryStashAndTheBestIsKept()
		{
			// No scene input is needed here. The Play only provides a fresh settings object and
			// deletes its prefs file afterwards.
			using (new Play())
			{
				GlobalGameSettings s = Play.Settings;
				s.currentLevelNumber = 5;
				s.hidden_stash = 2;
				s.current_hidden_stash = 2;
				// One star each for finishing, for time left, and for finding every stash: 30
				// seconds and 2 of 2 stashes give 3.
				s.setScore(30);
				Assert.Equal(3, s.currentLevelStars);
				s.current_hidden_stash = 1;
				// With 0 seconds and 1 of 2 stashes only finishing counts, so the level gets 1
				// star. levelsStars[4] (level 5) keeps the better 3.
				s.setScore(0);
				Assert.Equal(1, s.currentLevelStars);
				Assert.Equal(3, s.levelsStars[4]);
				s.hidden_stash = 0;
				s.current_hidden_stash = 0;
				// With no stashes, 0 of 0 counts as all found, so finishing plus stashes gives 2.
				s.setScore(0);
				Assert.Equal(2, s.currentLevelStars);
			}
		}

		[Fact]
		public void WinningALevelOpensTheNextOnlyWhenItIsLockedAndTheLastOpensNothing()
		{
			using (new Play())
			{
				GlobalGameSettings s = Play.Settings;
				s.levels[2] = 2;
				s.currentLevelNumber = 2;
				// currentLevelNumber counts from 1, so level 2 marks levels[1] won. levels[2] was
				// already 2 and is not lowered to 1.
				s.pickUpTrophyAndLevelComplete();
				Assert.Equal(new[] { 2, 2 }, new[] { s.levels[1], s.levels[2] });
				s.currentLevelNumber = 13;
				// Level 13 is the last of the 13 entries. It is marked won, and no further entry
				// is opened.
				s.pickUpTrophyAndLevelComplete();
				Assert.Equal(2, s.levels[12]);
			}
		}
	}
}
