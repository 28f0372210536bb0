// Level map: progress shown, choosing a place, clearing the progress, and the saving rules they
// rest on.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	using static Play;

	/// <summary>
	/// Each test saves level progress, restarts and walks to the map, then reads building heights,
	/// fences, stars and printed sounds.
	/// </summary>
	public class MapTests
	{
		/// <summary>
		/// Local y is the shown state: -20 is hidden below, 0 is a raised building, and 0.6 is the
		/// raised secret room.
		/// </summary>
		static float Y(string name) { return Play.Find(name).transform.localPosition.y; }

		/// <summary>Saves level progress as a level's end does (levels[n-1], stars of level 1),
		/// restarts and plays to the map.</summary>
		static void OpenMap(Play p, int stars1, params int[] levels)
		{
			// The values fill S.levels from index 0; OpenMap(p, 2, 2, 2, 1) gives levels 2, 2, 1
			// and two stars for level 1.
			levels.CopyTo(S.levels, 0);
			S.levelsStars[0] = stars1;
			S.saveLevelsProgress();
			p.Start();
			// The 0.1 second wait is shorter than a building's reveal, so a newly opened building
			// is still fenced and down.
			p.Do("click menuPlayButton", "wait 0.1");
		}

		[Fact]
		public void MapShowsOpenBuildingsStarsAndTheSecretRoom()
		{
			using (Play p = new Play())
			{
				// Levels 1 and 2 won, 3 opened, and the map seen after level 1.
				S.firstOpenLevel[0] = S.firstOpenLevel[1] = 1;
				// Saving this key straight to prefs marks the secret room as already seen, so it
				// shows raised without fences.
				S.saveParam("bob4_firstOpenSecretRoom", 1);
				OpenMap(p, 2, 2, 2, 1);
				Assert.Null(Play.Find("level2FenceFront1"));
				Assert.Equal(0f, Y("levelBuildNumber2"));
				Assert.Equal(0.6f, Y("levelsSecretRoom"));
				// mapStar11, mapStar21 and mapStar31 are level 1's three stars; 2 stars give full,
				// full, empty.
				Assert.Equal(new[] { "starFull", "starFull", "starEmpty" }, new[] { "mapStar11", "mapStar21", "mapStar31" }.Select(Sprite));
				// Level 3 was never seen open, so it starts fenced at -20 and plays the unhide
				// sound. After 2 seconds its fences are gone and it is at 0, while level 4 stays
				// locked.
				Assert.NotNull(Play.Find("level3FenceFront3"));
				Assert.Equal(-20f, Y("levelBuildNumber3"));
				Assert.True(p.Saw("[sound] MapBuilds: house_unhide"));
				p.Do("wait 2");
				Assert.Null(Play.Find("level3FenceBack1"));
				Assert.Equal(0f, Y("levelBuildNumber3"));
				Assert.Equal(-20f, Y("levelBuildNumber4"));
				Assert.NotNull(Play.Find("level4FenceFront1"));
				Assert.False(p.Saw("[exception]"));

				// Printed is cleared so the second visit can be checked for a fresh unhide sound.
				p.Printed.Clear();
				p.Do("click backToMainmenu", "click menuPlayButton", "wait 0.1");
				// The reveal was saved, so level 3 appears without fences and without the sound.
				Assert.Null(Play.Find("level3FenceFront1"));
				Assert.False(p.Saw("house_unhide"));
			}
		}

		[Fact]
		public void SecretRoomOpensWithTheFencesOnceAndSavesItAtOnce()
		{
			using (Play p = new Play())
			{
				// With only training done, the secret room is still fenced and below at -20.
				OpenMap(p, 0, 1);
				Assert.NotNull(Play.Find("secretRoomFenceFront1"));
				Assert.Equal(-20f, Y("levelsSecretRoom"));
				p.Do("wait 2");
				Assert.Null(Play.Find("secretRoomFenceFront1"));
				Assert.Equal(0.6f, Y("levelsSecretRoom"));
				// After the restart the fences stay gone, so the reveal was saved when it played,
				// not on leaving.
				p.Start();
				p.Do("click menuPlayButton", "wait 0.1");
				Assert.Null(Play.Find("secretRoomFenceBack2"));
			}
		}

		[Fact]
		public void MapButtonsLoadTheirScenes()
		{
			using (Play p = new Play())
			{
				// Each pair holds a button and the scene it should load.
				string[,] choices = { { "levelBuildNumber2", "France2" }, { "level0", "Level0" }, { "russia1", "Russia1" }, { "levelsSecretRoom", "BobsRoom" }, { "backToMainmenu", "MainMenu" } };
				for (int i = 0; i < choices.GetLength(0); i++)
				{
					// The map is opened again on each pass because every click leaves it.
					OpenMap(p, 0, 2, 1);
					// currentLevelNumber is preset to 7 to see which buttons change it. Building 2
					// sets 2, level0 sets 0, and the rest keep 7.
					S.currentLevelNumber = 7;
					// The 2 second wait lets level 2's reveal finish before its building is
					// clicked.
					p.Do("wait 2", "click " + choices[i, 0]);
					Assert.Equal(choices[i, 1], p.Scene);
					Assert.Equal(i == 0 ? 2 : i == 1 ? 0 : 7, S.currentLevelNumber);
					// Every button except backToMainmenu (i = 4) plays the click sound.
					Assert.Equal(i < 4, p.Saw("[sound] MapBuilds: button_click"));
					p.Printed.Clear();
				}
			}
		}

		[Fact]
		public void ClearProgressAsksThenClearsSavesAndReloadsTheMap()
		{
			using (Play p = new Play())
			{
				S.totalMoney = 4000;
				S.saveBobsRoomProgress();
				OpenMap(p, 3, 2, 1);
				p.Do("click clearTheProgress");
				// The confirm dialog rises to 0; closing it drops it to -20 and clears nothing.
				Assert.Equal(0f, Y("clearProgressConfirm"));
				p.Do("click progressCloseButton");
				Assert.Equal(-20f, Y("clearProgressConfirm"));
				Assert.Equal(2, S.levels[0]);

				p.Do("click clearTheProgress", "click progressConfirmButton", "wait 0.1");
				// Printed still holds the first map load, so two LevelMap entries mean the confirm
				// reloaded the scene once.
				Assert.Equal(2, p.Printed.Count(l => l == "[scene] LevelMap"));
				Assert.Equal(-20f, Y("levelBuildNumber1"));
				Assert.Equal(-20f, Y("levelsSecretRoom"));
				Assert.Equal("starEmpty", Sprite("mapStar11"));
				Assert.False(S.clearIsComplete);
				Assert.False(p.Saw("[exception]"));

				// After the restart the settings come from the saved file, so these zeros show the
				// clear was saved and not only applied in memory.
				p.Start();
				Assert.Equal(new int[13], S.levels);
				Assert.Equal(new int[13], S.levelsStars);
				Assert.Equal(0, S.totalMoney);
				Assert.Equal(0, S.firstOpenSecretRoom);
			}
		}

		[Fact]
		public void SavedProgressSurvivesARestart()
		{
			using (Play p = new Play())
			{
				S.levels[0] = 2; S.levelsStars[0] = 3; S.firstOpenLevel[0] = 1; S.levelTime0 = 40;
				S.totalMoney = 1234; S.gadgets[2] = 1; S.gadgetSlots[1] = 3; S.trophySlots[2] = 1;
				S.firstOpenGadget[1] = 1; S.franceCostumes[4] = 1; S.franceFirstCostumes[3] = 0;
				S.currentBobGameCostume = 5; S.timestamp = "1700000000";
				// The three saves cover the level, room and timestamp groups; each field set above
				// belongs to one of them.
				S.saveLevelsProgress(); S.saveBobsRoomProgress(); S.saveTimestamp();
				p.Start();
				Assert.Equal(new[] { 2, 3, 1, 40, 1234, 1, 3, 1, 1, 1, 0, 5 }, new[] { S.levels[0], S.levelsStars[0], S.firstOpenLevel[0], S.levelTime0,
					S.totalMoney, S.gadgets[2], S.gadgetSlots[1], S.trophySlots[2], S.firstOpenGadget[1], S.franceCostumes[4], S.franceFirstCostumes[3], S.currentBobGameCostume });
				Assert.Equal("1700000000", S.timestamp);
			}
		}
	}
}
