// Level puzzles: the note and the code panel, the computer and the hacker kit, the padlock, the
// wires and the laser, and the rules they rest on. Most tests set recOn as the alert door does, to
// see the rewind records the puzzle writes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	using static Play;

	/// <summary>
	/// Most tests walk Bob to a puzzle on floor 2, solve or fail it through keys and clicks, and
	/// check tags, positions and the last rewind record.
	/// </summary>
	public class PuzzleTests
	{
		static string Code(string door) { return Play.Find(door).GetComponent<DoorScript>().getDoorCode(); }
		/// <summary>
		/// The side door is closed at y -0.3 and moved away to y 10 when open.
		/// </summary>
		static float SideDoorY { get { return Play.Find("sidedoor1").transform.position.y; } }

		/// <summary>Up the stair in the middle of floor 1 to floor 2.</summary>
		static void Floor2(Play p)
		{
			p.WalkTo(0f);
			p.Up().Do("wait 1");
		}

		/// <summary>Steers the lock-pick game's pin to the middle with the arrows, then tries (Up).</summary>
		static void PickLock(Play p, string pin)
		{
			Transform hole = Play.Find(pin).transform;
			// Each arrow step moves the pin. The loop stops once the pin is within 0.06 of x 0, or
			// after 100 steps.
			for (int i = 0; i < 100 && Mathf.Abs(hole.position.x) > 0.06f; i++) p.Do(hole.position.x < 0f ? "key RightArrow" : "key LeftArrow");
			p.Do("key UpArrow");
		}

		[Fact]
		public void TheNoteShowsTheCodeAndOnlyThatCodeOnThePanelOpensTheDoorAndItsStair()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				BobScript.recOn = true;
				p.WalkTo(-1.8f);
				p.Up();
				string code = Code("door1");
				Assert.Equal("Today's Code \n" + code, Text("NoteText"));
				// RightArrow closes the note.
				p.Do("key RightArrow");
				Assert.Null(Play.Find("Note(Clone)"));

				Floor2(p);
				p.WalkTo(-3f);
				// One Alpha1 press raises the first digit from 0 to 1.
				p.Up().Do("key Alpha1");
				// 1000 is no code: a code always starts or ends with a zero.
				Assert.Equal(new[] { "1", "0", "0", "0" }, new[] { Text("codeDigit1"), Text("codeDigit2"), Text("codeDigit3"), Text("codeDigit4") });
				// The door keeps its Doors tag because 1000 is not its code.
				Assert.Equal("Doors", Play.Find("door1").tag);
				p.Do("key LeftArrow");
				Assert.Null(Play.Find("CodePanel(Clone)"));
				Assert.False(BobScript.isBusy);

				// Each digit key is pressed as many times as that code digit, which relies on the
				// panel opening at 0000 again. For code 0340, Alpha2 is pressed 3 times and Alpha3
				// 4 times.
				p.Up();
				for (int i = 0; i < 4; i++)
					for (int n = 0; n < code[i] - '0'; n++) p.Do("key Alpha" + (i + 1));
				Assert.Null(Play.Find("CodePanel(Clone)"));
				// Once opened, the door, panel and paper lose their tags and stop reacting, while
				// the two stairs behind the door gain the Stairs tag.
				Assert.Equal(new[] { "Untagged", "Stairs", "Stairs", "Untagged", "Untagged" },
					new[] { "door1", "doorStair2", "doorStair3", "codePanel1", "paper1" }.Select(n => Play.Find(n).tag));
				Assert.True(p.Saw("[sound] topBar: doorOpenSound"));
				Assert.Equal("CodePanels", BobScript.thisEventTags.Last());
				Assert.Equal("codePanel1", BobScript.thisEvent.Last().name);
				p.WalkTo(-2f);
				// The stair behind the door takes Bob up to y 1.
				p.Up().Do("wait 1");
				Assert.Equal(1f, Bob.position.y, 2);
			}
		}

		[Fact]
		public void TheComputerShowsTheCodeTheHackerKitOpensItsDoorAndTheStairLeadsBehindTheLaser()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				BobScript.recOn = true;
				Floor2(p);
				p.WalkTo(3.5f);
				p.Up();
				// The computer at x 3.5 shows door1's code as it is.
				Assert.Equal(Code("door1"), Text("ComputerText"));
				Assert.Null(Play.Find("computerTip"));
				p.Do("key LeftArrow");
				Assert.Null(Play.Find("Computer(Clone)"));

				p.WalkTo(4.6f);
				p.Up().Do("wait 0.6");
				// The kit at x 4.6 shows, after 0.6 seconds, the first digit of hackerDoor1's code
				// followed by three asterisks.
				Assert.Equal(Code("hackerDoor1").Substring(0, 1) + "***", Text("HackerText"));
				Assert.Equal("HackerDoors", BobScript.thisEventTags.Last());
				// hackerStair3 gets the Stairs tag, and Bob is free again, only after the kit
				// closes 2 seconds later.
				Assert.Equal("Untagged", Play.Find("hackerStair2").tag);
				p.Do("wait 2");
				Assert.Null(Play.Find("HackerKit(Clone)"));
				Assert.Equal("Stairs", Play.Find("hackerStair3").tag);
				Assert.False(BobScript.isBusy);
				p.Up().Do("wait 1");
				// This stair lands at x -7.7, y 1, which is next to the laser.
				Assert.Equal(-7.7f, Bob.position.x, 2);
				Assert.Equal(1f, Bob.position.y, 2);

				// The laser is live: touching it ends the game.
				p.Do("press RightArrow", "wait 0.5");
				Assert.True(Play.Settings.gameover);
				p.Do("wait 2");
				Assert.Equal("LevelFail", p.Scene);
			}
		}

		[Fact]
		public void ThePadlockGameOpensTheSideDoorOrFailsAndTheMasterKeyOpensItAtOnce()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				BobScript.recOn = true;
				Floor2(p);
				p.WalkTo(-5.6f);
				// Trying at once, with the pin left where it starts, fails the game and closes it,
				// and the side door stays shut.
				p.Up().Do("key UpArrow", "wait 1");
				Assert.True(p.Saw("[sound] topBar: lockFailSound"));
				Assert.Null(Play.Find("Padlock(Clone)"));
				Assert.False(BobScript.isBusy);
				Assert.Equal(-0.3f, SideDoorY, 2);

				p.Up();
				// On the second try the padlock tip is shown.
				Assert.NotNull(Play.Find("padlockTip"));
				PickLock(p, "lockhole1");
				p.Do("wait 1.5");
				Assert.Null(Play.Find("Padlock(Clone)"));
				Assert.Equal(10f, SideDoorY);
				Assert.Equal("Untagged", Play.Find("padlock1").tag);
				Assert.Equal("Padlocks", BobScript.thisEventTags.Last());
				p.WalkTo(-7.5f);
				// Only with the side door open can Bob walk past x -7.5.
				Assert.True(Bob.position.x < -7.5f);

				// Putting gadget 1 in slot 1 and saving it means the restarted training level
				// starts with it.
				Play.Settings.gadgetSlots[0] = 1;
				Play.Settings.saveBobsRoomProgress();
				p.Start();
				p.Do("click menuPlayButton", "click skipButton", "wait 1.2");
				Floor2(p);
				p.WalkTo(-5.6f);
				// Alpha1 next to the padlock uses the gadget. The door opens without the game, and
				// the slot empties.
				p.Do("key Alpha1");
				Assert.Equal(10f, SideDoorY);
				Assert.Equal(0, Play.Settings.gadgetSlots[0]);
				Assert.Null(Play.Find("Padlock(Clone)"));
			}
		}

		[Fact]
		public void ALevelTwoPadlockNeedsBothPinsInTurn()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				// padLevel is changed on the live padlock before Bob reaches it, so this game has
				// two pins.
				Play.Find("padlock1").GetComponent<PadScript>().padLevel = 2;
				Floor2(p);
				p.WalkTo(-5.6f);
				p.Up();
				// With two pins, the single-pin hole lockhole1 is hidden.
				Assert.Equal(0f, Play.Find("lockhole1").GetComponent<SpriteRenderer>().color.a);
				PickLock(p, "lockhole21");
				p.Do("wait 0.5");
				Assert.True(p.Saw("[sound] topBar: lockDoneSound"));
				Assert.NotNull(Play.Find("Padlock(Clone)"));
				// After the first pin succeeds, moving the pin off and trying again fails the
				// whole lock and closes the game. The door stays shut, and the next try starts
				// from the first pin.
				p.Do("press RightArrow", "wait 0.4", "release RightArrow", "key UpArrow", "wait 1");
				Assert.Null(Play.Find("Padlock(Clone)"));
				Assert.Equal(-0.3f, SideDoorY, 2);

				p.Up();
				PickLock(p, "lockhole21");
				p.Do("wait 0.5");
				PickLock(p, "lockhole22");
				p.Do("wait 1.5");
				Assert.Equal(10f, SideDoorY);
			}
		}

		[Fact]
		public void TheWiresOfTheElectricsSwitchTheLaserOffAndOpenThePanel()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				BobScript.recOn = true;
				Floor2(p);
				p.WalkTo(6f);
				// The lift at x 6 needs 4.5 seconds to bring Bob to the wires' floor.
				p.Up().Do("wait 4.5");
				p.WalkTo(-6.1f);
				// Closing the wires at once leaves Bob free, and the Electrics record is still
				// written.
				p.Up().Do("click closeWires");
				Assert.Null(Play.Find("Wires(Clone)"));
				Assert.False(BobScript.isBusy);
				Assert.Equal("Electrics", BobScript.thisEventTags.Last());

				// Joining end 1 to socket 2 is wrong and plays the fail sound.
				p.Up().Do("click wireEnd1", "click wireSocket2");
				Assert.True(p.Saw("[sound] topBar: lockFailSound"));
				// Ends 1, 2 and 3 joined to the sockets of the same number solve the puzzle. The
				// laser moves away to y 10, and the panel opens and loses its tag.
				p.Do("click wireEnd1", "click wireSocket1", "click wireEnd2", "click wireSocket2", "click wireEnd3", "click wireSocket3");
				Assert.Null(Play.Find("Wires(Clone)"));
				Assert.Equal(10f, Play.Find("laser1").transform.position.y);
				Assert.Equal("electricsOpen", Play.Find("electrics1").GetComponent<SpriteRenderer>().sprite.name);
				Assert.Equal("Untagged", Play.Find("electrics1").tag);
				// Walking where the laser was no longer ends the game.
				p.WalkTo(-7.5f);
				p.Do("wait 2");
				Assert.False(Play.Settings.gameover);
				Assert.Equal("Level0", p.Scene);
			}
		}

		[Fact]
		public void ADoorCodeHasTwoFiguresAndTheEasyCodeOfGavsCostumeOne()
		{
			using (Play p = Training().Do("wait 1.2"))
			{
				DoorScript door = Play.Find("door1").GetComponent<DoorScript>();
				// closeDoor is called 40 times to sample many random codes.
				for (int i = 0; i < 40; i++)
				{
					door.closeDoor();
					// A normal code has two nonzero figures placed as 0xx0, x0x0 or 0x0x; for
					// example 0340 or 3040.
					Assert.Matches("^(0[1-9][1-9]0|[1-9]0[1-9]0|0[1-9]0[1-9])$", door.getDoorCode());
					Play.Settings.skin6GavsCodeEasy = true;
					// With skin6GavsCodeEasy set, the code keeps 4 figures but only one of them is
					// nonzero; for example 0300.
					Assert.Matches("^(0*[1-9]0*)$", door.getDoorCode());
					Assert.Equal(4, door.getDoorCode().Length);
					Play.Settings.skin6GavsCodeEasy = false;
				}
			}
		}
	}
}
