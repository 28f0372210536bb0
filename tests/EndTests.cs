// After a level: LevelComplete and LevelFail, entered with the state that a finished or failed level
// leaves.
using UnityEngine;
using Xunit;

namespace Tests
{
	using static Play;

	public class EndTests
	{
		/// <summary>The state BobScript leaves at the exit door of a level (stars and time by setScore),
		/// then LevelComplete.</summary>
		static Play Complete(int level, int money, int seconds, int stash, int found)
		{
			// The settings are written before LoadLevel, so the scene reads them when it starts.
			// The trophy and level are completed before setScore turns the seconds into the score.
			Play p = new Play();
			Play.Settings.currentLevelNumber = level;
			Play.Settings.levelMoney = money;
			Play.Settings.hidden_stash = stash;
			Play.Settings.current_hidden_stash = found;
			Play.Settings.pickUpTrophyAndLevelComplete();
			Play.Settings.setScore(seconds);
			Application.LoadLevel("LevelComplete");
			// Do returns the same Play, so callers get it back after one 0.1 s step.
			return p.Do("wait 0.1");
		}

		/// <summary>The state a caught Bob leaves (BobScript at the catch), then LevelFail.</summary>
		static Play Fail(int level, int stash, int found)
		{
			// Unlike Complete, no money is set, because LevelFail is only given the stash counts.
			Play p = new Play();
			Play.Settings.currentLevelNumber = level;
			Play.Settings.hidden_stash = stash;
			Play.Settings.current_hidden_stash = found;
			Application.LoadLevel("LevelFail");
			return p.Do("wait 0.1");
		}

		[Fact]
		public void LevelCompleteShowsAnnouncerTrophyScoresAndStarsThenTriesAnAdAndGoesToTheRoom()
		{
			// 75 seconds shows as "1:15". With one of two stashes found, the result is two stars,
			// not three.
			using (Play p = Complete(5, 1500, 75, 2, 1))
			{
				Assert.NotNull(Play.Find("TVDictor"));
				Assert.Equal("trophy5", Play.Find("StolenTrophy").GetComponent<SpriteRenderer>().sprite.name);
				p.Do("wait 2.5");
				Assert.Null(Play.Find("TVDictor"));
				Assert.Equal(new Vector3(-0.3f, -0.6f, 0f), Play.Find("StolenTrophy").transform.position);
				p.Do("wait 1.8");
				Assert.Null(Play.Find("StolenTrophy"));
				Assert.NotNull(Play.Find("TVScore(Clone)"));
				p.Do("wait 0.5");
				// Halfway through counting up, the money is between 1 and 1499 and the time still
				// reads "0:00". The totals appear 1.6 s later.
				Assert.InRange(int.Parse(Text("tvMoneyText")), 1, 1499);
				Assert.Equal("0:00", Text("tvTimeText"));
				p.Do("wait 1.6");
				Assert.Equal("1500", Text("tvMoneyText"));
				Assert.Equal("1:15", Text("tvTimeText"));
				p.Do("wait 1");
				Assert.True(p.Saw("[sound] TVScore(Clone): star1") && p.Saw("[sound] TVScore(Clone): star2"));
				Assert.False(p.Saw("star3"));
				Assert.Equal("action", Play.Find("tvStar2").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
				Assert.Null(Play.Find("tvStar3").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);

				p.Do("click nextButton", "wait 0.1");
				// With no ad to show, Next still goes on to BobsRoom and leaves the volume at 1.
				Assert.True(p.Saw("[heyzap] interstitial: no ad to show"));
				Assert.Equal("BobsRoom", p.Scene);
				Assert.Equal(1f, AudioListener.volume);
			}
		}

		[Fact]
		public void NextBeforeTheScoresShowsTheTotalsAndStaysOnTheScreen()
		{
			// With every stash found (1 of 1), all three stars play. The earlier run with 1 of 2
			// stopped at two.
			using (Play p = Complete(5, 1500, 75, 1, 1))
			{
				// Next during the intro skips straight to the totals instead of leaving the
				// screen.
				p.Do("click nextButton", "wait 0.1");
				Assert.Equal("LevelComplete", p.Scene);
				Assert.Null(Play.Find("TVDictor"));
				Assert.Null(Play.Find("StolenTrophy"));
				Assert.Equal("1500", Text("tvMoneyText"));
				Assert.Equal("1:15", Text("tvTimeText"));
				p.Do("wait 1");
				Assert.True(p.Saw("[sound] TVScore(Clone): star3"));
			}
		}

		[Fact]
		public void AfterLevelThirteenAndWithinFiveSecondsOfAnAdNextGoesStraightToTheSeasonEnd()
		{
			using (Play p = Complete(13, 900, 0, 0, 0))
			{
				p.Do("wait 8");
				// Stamping an ad at the current time puts Next within five seconds of it, so no
				// interstitial is tried. After level 13 the game goes to SeasonEnd.
				Play.Settings.adsTimestamp = Time.time;
				p.Do("click nextButton", "wait 0.1");
				Assert.False(p.Saw("[heyzap] interstitial"));
				Assert.Equal("SeasonEnd", p.Scene);
			}
		}

		[Fact]
		public void LevelFailLogsTheLossThenTriesAnAdAndGoesToTheMap()
		{
			using (Play p = Fail(3, 4, 1))
			{
				// 1 of 4 stashes is logged as progress 0.125, half the share found. Analytics logs
				// won as False, while Firebase logs it as 0.
				Assert.True(p.Saw("[analytics] level_end level=3 won=False progress=0.125"));
				Assert.True(p.Saw("[firebase] event level_end level=3 won=0 progress=0.125"));
				p.Do("wait 5", "click nextButton", "wait 0.1");
				Assert.True(p.Saw("[heyzap] interstitial: no ad to show"));
				Assert.True(p.Saw("[sound] nextButton: buttonClick"));
				Assert.Equal("LevelMap", p.Scene);
				Assert.Equal(1f, AudioListener.volume);
			}
		}

		[Fact]
		public void RestartReloadsTheSameLevelAndALevelWithoutStashesDoesNotThrow()
		{
			using (Play p = Fail(5, 0, 0))
			{
				// With no stashes, 0 of 0 gives NaN in the float division. It is logged as it is
				// and throws nothing.
				Assert.True(p.Saw("progress=NaN"));
				Assert.False(p.Saw("[exception]"));
				p.Do("click restartButton", "wait 0.1");
				Assert.True(p.Saw("[sound] restartButton: buttonClick"));
				Assert.Equal("France5", p.Scene);
			}
		}

		[Fact]
		public void FailNextIsIgnoredDuringAnAdAndSkipsTheAdWithinFiveSecondsOfOne()
		{
			using (Play p = Fail(3, 4, 4))
			{
				// Volume 0 is treated as an ad playing, so Next does nothing. Restoring the volume
				// and stamping the ad time lets Next go to the map without trying an ad.
				AudioListener.volume = 0f;
				p.Do("wait 5", "click nextButton", "wait 0.1");
				Assert.Equal("LevelFail", p.Scene);
				AudioListener.volume = 1f;
				Play.Settings.adsTimestamp = Time.time;
				p.Do("click nextButton", "wait 0.1");
				Assert.False(p.Saw("[heyzap] interstitial"));
				Assert.Equal("LevelMap", p.Scene);
			}
		}
	}
}
