// The level's puzzles, added to the floor plan of Level.cs (world units; zones stand on their floor).
// Zones that Bob uses with Up are kept at least Bob's width (0.5) apart from their neighbours: leaving
// a zone while walking forgets the object near Bob, so it must happen before the next zone is entered.
//   Floor 2, y -1.4: codePanel1 -3.0 (CodePanels, door1's panel; using it spends paper1's note too),
//                    padlock1 -5.7 (Padlocks, on sidedoor1), computer1 3.5 (Computers, shows door1's
//                    code), hackerDoor1 4.6 (HackerDoors, opens hackerStair2 4.6 <-> hackerStair3).
//   Floor 3, y  1.0: electrics1 -6.1 (Electrics, powers laser1), laser1 -6.9 (Lasers), hackerStair3
//                    -7.7 (behind the laser: coming up the hacker stair, the laser bars the way out).
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static partial void LevelPuzzles(Transform level)
		{
			// The keypad of door1, whose code the note paper1 shows.
			PanelScript codePanel = LevelZone(level, "codePanel1", -3f, Floor2, "CodePanels", 0.16f).AddComponent<PanelScript>();
			codePanel.doorName = "door1";
			codePanel.messageWithCode = level.Find("paper1");

			// A computer with door1's code; the hacker door and its stair up behind the laser.
			LevelZone(level, "computer1", 3.5f, Floor2, "Computers", 0.36f).AddComponent<PaperScript>().doorName = "door1";
			LevelZone(level, "hackerDoor1", 4.6f, Floor2, "HackerDoors", 0.6f).AddComponent<DoorScript>().stairName = "hackerStair2";
			LevelStairs(level, "hackerStair2", 4.6f, Floor2, "hackerStair3", -7.7f, Floor3, "Untagged");

			// The padlock of the side door sidedoor1 (level 1: one try).
			LevelZone(level, "padlock1", -5.7f, Floor2, "Padlocks", 0.4f).AddComponent<PadScript>().doorName = "sidedoor1";

			// The electrics panel and the laser across floor 3 that it powers.
			PanelScript electrics = LevelZone(level, "electrics1", -6.1f, Floor3, "Electrics", 0.3f).AddComponent<PanelScript>();
			electrics.doorName = "laser1";
			electrics.openPanelSprite = Build.Sprite("electricsOpen");
			LevelZone(level, "laser1", -6.9f, Floor3, "Lasers", 0.1f, 2.2f);
		}
	}
}
