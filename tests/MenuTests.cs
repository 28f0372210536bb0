// Main menu: starting a game, prices from the database, the server time.
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The tests start the game from the menu and check the first-run route, the prices read from a
	/// database file, and the server time.
	/// </summary>
	public class MenuTests
	{
		static void Until(Func<bool> done)
		{
			// Polls for up to 200 × 10 ms, about 2 seconds. It returns quietly on timeout, so the
			// asserts that follow report the failure.
			for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(10);
		}

		[Fact]
		public void FirstRunShowsTheComicThenTrainingAndLaterTheMap()
		{
			using (Play p = new Play())
			{
				// A click on the comic right after it opens is ignored; only after 2 seconds does
				// it load training as level 0.
				p.Do("click menuPlayButton", "click franceComix");
				Assert.Equal("MainMenu", p.Scene);
				p.Do("wait 2", "click franceComix", "wait 0.1");
				Assert.Equal("Level0", p.Scene);
				Assert.Equal(0, Play.Settings.currentLevelNumber);

				p.Start();
				// Without saved progress the menu still leads to training, now through skipButton.
				p.Do("click menuPlayButton", "click skipButton", "wait 0.1");
				Assert.Equal("Level0", p.Scene);

				Play.Settings.levels[0] = 1;
				Play.Settings.saveLevelsProgress();
				p.Start();
				p.Do("click menuPlayButton", "wait 0.1");
				Assert.Equal("LevelMap", p.Scene);
			}
		}

		[Fact]
		public void PricesComeFromTheDatabaseAndAMissingKeyKeepsTheDefaults()
		{
			string partial = Path.GetTempFileName();
			// The file holds a single trophy price, so the gadget prices are missing from it.
			File.WriteAllText(partial, "{\"mobile_trophies\": {\"trophySlot2\": 3333}}");
			try
			{
				Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", partial);
				using (Play p = new Play())
				{
					// This waits until the missing gadget prices have been reported;
					// gadgetSlotPrice keeps its default of 2500.
					Until(() => p.Saw("Get gadgetsPrice error"));
					Assert.Equal(2500, Play.Settings.gadgetSlotPrice);
					Assert.Equal(6000, Play.Settings.trophySlotPrice3);
				}
				Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", null);
				using (Play p = new Play())
				{
					// levelsTime[12] reaching 210 is taken as the sign that the full database has
					// loaded. gadgetSlotPrice then changes from 2500 to 1500.
					Until(() => Play.Settings.levelsTime[12] == 210);
					Assert.Equal(1500, Play.Settings.gadgetSlotPrice);
					Assert.Equal(6000, Play.Settings.trophySlotPrice3);
					Assert.Equal(500, Play.Settings.trainingLevelLoot);
					Assert.Equal(210, Play.Settings.levelsTime[12]);
				}
			}
			finally
			{
				// The variable is reset here as well, so a failed assert can't leave later tests
				// reading the partial file.
				Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", null);
				File.Delete(partial);
			}
		}

		[Fact]
		public void TheFirstServerTimeIsSavedAsTheTimestampAndNoServerGivesZero()
		{
			using (Play p = new Play(withTimeServer: true))
			{
				p.Do("wait 0.1");
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				// The stub server's time must lie within the last 5 seconds.
				Assert.InRange(long.Parse(Play.Settings.currentTime), now - 5, now);
				// On the first run there is no saved timestamp, so the server time is stored as
				// the timestamp and no bonus is due.
				Assert.Equal(Play.Settings.currentTime, Play.Settings.timestamp);
				Assert.Equal(0, Play.Settings.dailyMoneyBonus);

				// A timestamp one day back makes a bonus due after the restart, and that saved
				// timestamp is not overwritten.
				Play.Settings.timestamp = (now - 86400).ToString();
				Play.Settings.saveTimestamp();
				p.Start();
				p.Do("wait 0.1");
				Assert.Equal((now - 86400).ToString(), Play.Settings.timestamp);
				Assert.True(Play.Settings.dailyMoneyBonus > 0);
			}
			// Play() points at port 9 on localhost, where no server answers; both times are then
			// "0".
			using (Play p = new Play())
			{
				p.Do("wait 0.1");
				Assert.Equal("0", Play.Settings.currentTime);
				Assert.Equal("0", Play.Settings.timestamp);
			}
		}
	}
}
