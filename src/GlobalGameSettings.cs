/*
 * Holds one shared instance of the game state for the whole run. Nothing here works until
 * initVariables runs, because every array is null before that call. initVariables sets the default
 * prices, loot and times. It then calls newGame for fresh progress and overwrites each progress
 * field with its PlayerPrefs value wherever a saved key exists. The save methods write back two
 * separate groups of fields: the level group and the room group. clearProgress resets memory to
 * newGame and persists both groups.
 */
using UnityEngine;

/// <summary>
/// Game state shared by every scene for the whole run: progress, money, gadgets, costumes and
/// trophy slots (saved in PlayerPrefs under "bob4_" keys), prices, loot and level times (defaults,
/// replaced from the online database), the current level's state and the worn costume's effects.
/// </summary>
public class GlobalGameSettings {

	/// <summary>
	/// Created when the type is first used. Its arrays stay null until initVariables is called.
	/// </summary>
	public static GlobalGameSettings SharedInstance = new GlobalGameSettings();

	/// <summary>
	/// Set only at the very end of initVariables, after every saved value has been read.
	/// </summary>
	public bool initComplete;
	/// <summary>
	/// Set by clearProgress once the reset progress has been written to PlayerPrefs.
	/// </summary>
	public bool clearIsComplete;
	public string currentGameScene;
	public bool mobileControl;
	public bool hiResScreen;
	public float adsTimestamp;

	// Server time and the saved time of the last daily bonus, Unix seconds as text; "0" is none.
	public string currentTime = "0";
	public string timestamp = "0";
	public int dailyMoneyBonus;

	// levels[n-1] is level n: 0 locked, 1 open, 2 trophy taken.
	public int[] levels;
	/// <summary>
	/// levelsStars[n-1] is the best star count for level n; setScore only ever raises it.
	/// </summary>
	public int[] levelsStars;
	public int[] firstOpenLevel;
	public int[] levelsLoot;
	/// <summary>
	/// Seconds on each level's countdown, indexed like levels.
	/// </summary>
	public int[] levelsTime;
	public int trainingLevelLoot;
	public int levelTime0;
	public int firstOpenSecretRoom;
	public int lifetime_wins;

	public int currentLevelNumber;
	public int currentLevelStars;
	public int currentLevelTime;
	public int currentLevelTrophy;
	public int levelMoney;
	public float hidden_stash;
	public float current_hidden_stash;
	public bool gameover;
	public bool levelAlertDoorIsOpen;

	public int totalMoney;

	// gadgets[n-1]: 1 gadget n owned and not in a slot. gadgetSlots: -1 not bought, 0 empty, n gadget n.
	// gadgetsPrice[0] is the next belt slot, gadgetsPrice[n] gadget n.
	public int[] gadgets;
	public int[] gadgetsPrice;
	public int[] gadgetSlots;
	public int gadgetSlotPrice;
	public int[] firstOpenGadget;

	// franceCostumes[n-1]: 1 costume n owned; franceFirstCostumes[n-1]: 1 costume n in the shop list.
	public int[] franceCostumes;
	public int[] franceFirstCostumes;
	public int[] franceSeasonCostumePrice;
	public int totalCostumes;
	public int currentBobGameCostume;

	// trophySlots: -1 not bought, 0 empty, n trophy n.
	public int[] trophySlots;
	public int trophySlotPrice2;
	public int trophySlotPrice3;

	public float goldBarCoef;
	public float moreMoneyCoef;
	public float timeReactionCoef;
	public float timeCameraReactionCoef;
	public float detectiveTimerCoef;
	public float detectiveSpeedSpeedCoef;
	public float helmetMummyOutCoef;
	public float mummyOutCoef;
	public float alertDoorSpeedCoef;
	public float lockholeSpeedCoef;
	public float lockholeDirectionChangeCoef;

	public bool skin3ArmyKickOff;
	public bool skin4SpyTimeReaction;
	public bool skin5PadlocksEasy;
	public bool skin6GavsCodeEasy;
	public bool skin8LoganAlertDoorSpeed;
	public bool skin9LupenMoreMoney;
	public bool skin10CowboyScientistSpeed;
	public bool skin11PirateAutopick;
	public bool skin12IndianDetectiveSpeed;
	public bool skin13BuilderElectricEasy;
	public bool skin14DragonMummyOut;
	public bool skin17Splinter;
	public bool skin19DishonoredCameraReaction;
	public bool skin23FreemanLaserActivation;

	public void initVariables () {
		// These lengths fix the loop bounds used below: 13 levels, 7 gadgets, 3 slots, 4
		// first-open gadget flags and 24 costume entries.
		levels = new int[13];
		levelsStars = new int[13];
		firstOpenLevel = new int[13];
		levelsLoot = new int[13];
		levelsTime = new int[13];
		gadgets = new int[7];
		gadgetsPrice = new int[7];
		gadgetSlots = new int[3];
		firstOpenGadget = new int[4];
		franceCostumes = new int[24];
		franceFirstCostumes = new int[24];
		franceSeasonCostumePrice = new int[24];
		trophySlots = new int[3];

		trainingLevelLoot = 500;
		for (int i = 0; i < 13; i++) {
			// For example, level 1 (i = 0) gets loot 1000 and 180 seconds, and level 13 (i = 12)
			// gets loot 4000 and 420 seconds.
			levelsLoot[i] = 1000 + 250 * i;
			levelsTime[i] = 180 + 20 * i;
		}

		gadgetsPrice[0] = 1000;
		gadgetsPrice[1] = 500;
		gadgetsPrice[2] = 800;
		gadgetsPrice[3] = 1200;
		gadgetsPrice[4] = 1500;
		gadgetsPrice[5] = 2000;
		gadgetsPrice[6] = 2500;
		gadgetSlotPrice = 2500;
		trophySlotPrice2 = 3000;
		trophySlotPrice3 = 6000;

		// Costume 1 is the default one; costumes 2 to 22 are sold.
		totalCostumes = 22;
		// Index 0 keeps price 0, so costume 1 has no price. Costume 2 (i = 1) costs 1000 and
		// costume 22 (i = 21) costs 11000.
		for (int i = 1; i < 24; i++) {
			franceSeasonCostumePrice[i] = 1000 + 500 * (i - 1);
		}

		goldBarCoef = 0.5f;
		moreMoneyCoef = 0.2f;
		timeReactionCoef = 0.5f;
		timeCameraReactionCoef = 0.5f;
		detectiveTimerCoef = 0.25f;
		detectiveSpeedSpeedCoef = 0.2f;
		helmetMummyOutCoef = 0.5f;
		mummyOutCoef = 0.5f;
		alertDoorSpeedCoef = 0.5f;
		lockholeSpeedCoef = 0.01f;
		lockholeDirectionChangeCoef = 0.6f;

		// Runs after totalCostumes is set, which newGame reads. Its values become the fallbacks
		// for every PlayerPrefs read below, so on a first run the fresh progress stays in place.
		newGame();

		for (int i = 0; i < 13; i++) {
			levels[i] = PlayerPrefs.GetInt("bob4_levels" + i, levels[i]);
			levelsStars[i] = PlayerPrefs.GetInt("bob4_levelsStars" + i, levelsStars[i]);
			firstOpenLevel[i] = PlayerPrefs.GetInt("bob4_firstOpenLevel" + i, firstOpenLevel[i]);
		}
		levelTime0 = PlayerPrefs.GetInt("bob4_levelTime0", levelTime0);
		firstOpenSecretRoom = PlayerPrefs.GetInt("bob4_firstOpenSecretRoom", firstOpenSecretRoom);
		// Falls back to 0, not to a value set by newGame.
		lifetime_wins = PlayerPrefs.GetInt("bob4_lifetime_wins", 0);
		totalMoney = PlayerPrefs.GetInt("bob4_totalMoney", totalMoney);
		for (int i = 0; i < 7; i++) {
			gadgets[i] = PlayerPrefs.GetInt("bob4_gadgets" + i, gadgets[i]);
		}
		for (int i = 0; i < 3; i++) {
			gadgetSlots[i] = PlayerPrefs.GetInt("bob4_gadgetSlots" + i, gadgetSlots[i]);
			trophySlots[i] = PlayerPrefs.GetInt("bob4_trophySlots" + i, trophySlots[i]);
		}
		for (int i = 0; i < 4; i++) {
			firstOpenGadget[i] = PlayerPrefs.GetInt("bob4_firstOpenGadget" + i, firstOpenGadget[i]);
		}
		for (int i = 0; i < 24; i++) {
			franceCostumes[i] = PlayerPrefs.GetInt("bob4_franceCostumes" + i, franceCostumes[i]);
			franceFirstCostumes[i] = PlayerPrefs.GetInt("bob4_franceFirstCostumes" + i, franceFirstCostumes[i]);
		}
		currentBobGameCostume = PlayerPrefs.GetInt("bob4_currentBobGameCostume", currentBobGameCostume);
		// With no saved key this stays "0", and checkDailyMoneyBonus then grants nothing.
		timestamp = PlayerPrefs.GetString("bob4_timestamp", "0");

		// Not saved: it is taken from the platform on every run.
		mobileControl = Application.isMobilePlatform;
		initComplete = true;
	}

	// The progress of a new game.
	private void newGame () {
		for (int i = 0; i < 13; i++) {
			levels[i] = 0;
			levelsStars[i] = 0;
			firstOpenLevel[i] = 0;
		}
		levelTime0 = 0;
		firstOpenSecretRoom = 0;
		totalMoney = 0;
		for (int i = 0; i < 7; i++) {
			gadgets[i] = 0;
		}
		// Belt slot 1 starts bought and empty; slots 2 and 3 start unbought.
		gadgetSlots[0] = 0;
		gadgetSlots[1] = -1;
		gadgetSlots[2] = -1;
		trophySlots[0] = 0;
		trophySlots[1] = -1;
		trophySlots[2] = -1;
		for (int i = 0; i < 4; i++) {
			firstOpenGadget[i] = 0;
		}
		for (int i = 0; i < 24; i++) {
			franceCostumes[i] = 0;
			// With totalCostumes at 22, entries 0 to 21 are listed in the shop and entries 22 and
			// 23 are not.
			franceFirstCostumes[i] = i < totalCostumes ? 1 : 0;
		}
		// Costume 1 is owned and worn from the start, after the loop has cleared every entry.
		franceCostumes[0] = 1;
		currentBobGameCostume = 1;
	}

	/// <summary>
	/// Writes and flushes at once. The key needs the "bob4_" prefix if initVariables is to read it
	/// back.
	/// </summary>
	public void saveParam (string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Covers level state plus totalMoney; saveBobsRoomProgress also writes totalMoney.
	/// </summary>
	public void saveLevelsProgress () {
		for (int i = 0; i < 13; i++) {
			PlayerPrefs.SetInt("bob4_levels" + i, levels[i]);
			PlayerPrefs.SetInt("bob4_levelsStars" + i, levelsStars[i]);
			PlayerPrefs.SetInt("bob4_firstOpenLevel" + i, firstOpenLevel[i]);
		}
		PlayerPrefs.SetInt("bob4_levelTime0", levelTime0);
		PlayerPrefs.SetInt("bob4_totalMoney", totalMoney);
		PlayerPrefs.Save();
	}

	public void saveBobsRoomProgress () {
		PlayerPrefs.SetInt("bob4_totalMoney", totalMoney);
		for (int i = 0; i < 7; i++) {
			PlayerPrefs.SetInt("bob4_gadgets" + i, gadgets[i]);
		}
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("bob4_gadgetSlots" + i, gadgetSlots[i]);
			PlayerPrefs.SetInt("bob4_trophySlots" + i, trophySlots[i]);
		}
		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("bob4_firstOpenGadget" + i, firstOpenGadget[i]);
		}
		for (int i = 0; i < 24; i++) {
			PlayerPrefs.SetInt("bob4_franceCostumes" + i, franceCostumes[i]);
			PlayerPrefs.SetInt("bob4_franceFirstCostumes" + i, franceFirstCostumes[i]);
		}
		PlayerPrefs.SetInt("bob4_currentBobGameCostume", currentBobGameCostume);
		PlayerPrefs.Save();
	}

	public void saveTimestamp () {
		PlayerPrefs.SetString("bob4_timestamp", timestamp);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Resets memory first, then persists both save groups and firstOpenSecretRoom. lifetime_wins
	/// and timestamp are left as they were.
	/// </summary>
	public void clearProgress () {
		newGame();
		saveLevelsProgress();
		saveBobsRoomProgress();
		saveParam("bob4_firstOpenSecretRoom", firstOpenSecretRoom);
		clearIsComplete = true;
	}

	// A server time a day or more after the saved timestamp makes the daily bonus due.
	public void checkDailyMoneyBonus () {
		// The "0" checks come first, so long.Parse only sees a set value; non-numeric text would
		// make it throw. Example: timestamp 1000 and currentTime 87400 differ by 86400, so the
		// bonus is 500. dailyMoneyBonus is never reset here.
		if (timestamp != "0" && currentTime != "0" && long.Parse(currentTime) - long.Parse(timestamp) >= 86400) {
			dailyMoneyBonus = 500;
		}
	}

	public void pickUpTrophyAndLevelComplete () {
		// currentLevelNumber is 1-based and must be between 1 and 13. The next level opens only
		// while it is still locked, so a level already at 2 keeps its trophy. Finishing level 13
		// fails the length test and opens nothing.
		levels[currentLevelNumber - 1] = 2;
		if (currentLevelNumber < levels.Length && levels[currentLevelNumber] == 0) {
			levels[currentLevelNumber] = 1;
		}
		saveLevelsProgress();
	}

	// seconds: what is left on the level's countdown.
	public void setScore (int seconds) {
		// One star always, one more for time left, and one more when every stash was found.
		// Example: 20 seconds left with 3 of 3 stashes found gives 3 stars; 0 seconds with 2 of 3
		// gives 1. With hidden_stash at 0, the stash star is always earned.
		currentLevelTime = seconds;
		currentLevelStars = 1;
		if (seconds > 0) {
			currentLevelStars++;
		}
		if (current_hidden_stash >= hidden_stash) {
			currentLevelStars++;
		}
		if (currentLevelStars > levelsStars[currentLevelNumber - 1]) {
			levelsStars[currentLevelNumber - 1] = currentLevelStars;
		}
		saveLevelsProgress();
	}

	public bool checkTrophyInSlots (int trophyNumber) {
		// Passing 0 returns true whenever any bought slot is empty.
		return trophySlots[0] == trophyNumber || trophySlots[1] == trophyNumber || trophySlots[2] == trophyNumber;
	}

	public int getCostumeNumber () {
		// Turns the 1-based costume number into an index for the costume arrays.
		return currentBobGameCostume - 1;
	}

	/// <summary>
	/// Clears every costume effect flag; the coefficients keep their values.
	/// </summary>
	public void clearSuitsEffects () {
		skin3ArmyKickOff = false;
		skin4SpyTimeReaction = false;
		skin5PadlocksEasy = false;
		skin6GavsCodeEasy = false;
		skin8LoganAlertDoorSpeed = false;
		skin9LupenMoreMoney = false;
		skin10CowboyScientistSpeed = false;
		skin11PirateAutopick = false;
		skin12IndianDetectiveSpeed = false;
		skin13BuilderElectricEasy = false;
		skin14DragonMummyOut = false;
		skin17Splinter = false;
		skin19DishonoredCameraReaction = false;
		skin23FreemanLaserActivation = false;
	}

	public void ShowBanner () {
		Heyzap.HZBannerAd.ShowAsBanner();
	}

	public void HideBanner () {
		Heyzap.HZBannerAd.Hide();
	}

	public void DestroyBanner () {
		Heyzap.HZBannerAd.Destroy();
	}
}
