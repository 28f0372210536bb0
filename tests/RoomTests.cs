// Bob's room: gadget shop, costume shop, trophy shop, daily bonus, back to the map, and the rules
// they rest on: prices against money, slot states, costume ownership.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Xunit;

namespace Tests
{
	using static Play;

	/// <summary>
	/// Each test starts from saved progress in Bob's room and checks prices against money, slot and
	/// costume states, and what is saved on the way out.
	/// </summary>
	public class RoomTests
	{
		/// <summary>Saves the progress (training done, money, then <paramref name="progress"/>) as the
		/// game saves it, starts again and goes MainMenu -> LevelMap -> BobsRoom like a player.</summary>
		static Play Room(int money, Action<GlobalGameSettings> progress = null, bool withTimeServer = false)
		{
			Play p = new Play(withTimeServer);
			// levels[0] = 1 marks training as done, so the menu leads to the map rather than the
			// comic.
			S.levels[0] = 1;
			S.totalMoney = money;
			if (progress != null) progress(S);
			// All three groups are saved before Start, because Start reads the settings from the
			// file again.
			S.saveLevelsProgress();
			S.saveBobsRoomProgress();
			S.saveTimestamp();
			p.Start();
			// This waits up to about 2 seconds for the database to load (levelsTime[12] = 210), so
			// the shop shows database prices and not the defaults.
			for (int i = 0; i < 200 && S.levelsTime[12] != 210; i++) Thread.Sleep(10);
			// The 2 second wait lets the secret room's first reveal finish before it is clicked.
			p.Do("click menuPlayButton", "wait 2", "click levelsSecretRoom", "wait 0.1");
			Assert.Equal("BobsRoom", p.Scene);
			return p;
		}

		[Fact]
		public void GadgetShopBuysSlotsAndGadgetsAndEquipsThem()
		{
			using (Play p = Room(3000))
			{
				// On the first visit the new-gadget window introduces the Master key.
				Assert.Equal("Master key", Text("NewGadgetWindowText"));
				p.Do("click newGadgetConfirmButton");
				Assert.Equal("600", Text("gadgetPriceText1"));
				// The price digits run from the lowest place, so 600 puts a 6 in the third one.
				Assert.Equal("digit6", Sprite("gpc13"));
				p.Do("click buyGadget1", "click buySlot", "click buySlot");
				// A slot value of -1 is locked, 0 is empty, and a positive value is the gadget in
				// it. Gadget 1 costs 600 and slot 2 costs 1000, so 3000 − 600 − 1000 = 1400.
				Assert.Equal(new[] { 1, 0, -1 }, S.gadgetSlots);
				Assert.Equal(1400, S.totalMoney);
				// The next slot costs 1500, which is more than 1400, so the second buySlot does
				// nothing and the button turns grey.
				Assert.Equal("1500", Text("beltPriceText"));
				Assert.Equal("buySlotGrey", Sprite("buySlot"));
				p.Do("click removeGadget1");
				Assert.Equal(0, S.gadgetSlots[0]);
				Assert.Equal(1, S.gadgets[0]);
				// M adds 5000 coins in a development build only.
				p.Do("click equipGadget1", "key M");
				Assert.Equal(1400, S.totalMoney);
				// The debug flag is on for this one key press only and off again before the next
				// step.
				Debug.isDebugBuild = true;
				p.Do("key M");
				Debug.isDebugBuild = false;
				p.Do("click buySlot");
				Assert.Equal(new[] { 1, 0, 0 }, S.gadgetSlots);
				// 1400 + 5000 − 1500 = 4900.
				Assert.Equal(4900, S.totalMoney);
				Assert.Equal("gadget1", Sprite("tableGadget1"));
				p.Do("click gadgetSlotRemove1");
				Assert.Equal(new[] { 0, 0, 0 }, S.gadgetSlots);
				Assert.NotNull(Play.Find("equipGadget1"));
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void ATutorialGadgetComesFreeIntoASlotOnlyBeforeItsLevelIsWon()
		{
			// The Master key window is marked as seen, so the Instant Photo window comes next.
			// With level 4 open but not won, gadget 2 is put into slot 1 free.
			using (Play p = Room(0, s => { s.firstOpenGadget[0] = 1; s.levels[3] = 1; }))
			{
				Assert.Equal("Instant Photo", Text("NewGadgetWindowText"));
				Assert.Equal(2, S.gadgetSlots[0]);
				p.Do("click newGadgetConfirmButton");
				Assert.NotNull(Play.Find("removeGadget2"));
			}
			// Once level 4 is won, the gadget is only offered for sale.
			using (Play p = Room(0, s => { s.firstOpenGadget[0] = 1; s.levels[3] = 2; }))
			{
				Assert.Equal("Instant Photo", Text("NewGadgetWindowText"));
				Assert.Equal(0, S.gadgetSlots[0]);
				p.Do("click newGadgetConfirmButton");
				Assert.NotNull(Play.Find("buyGadget2"));
			}
		}

		[Fact]
		public void AFifthGadgetPushesOutSlotOneAndTheThirdSlotTakesTheBeltAway()
		{
			using (Play p = Room(0, s =>
			{
				s.levels[3] = s.levels[6] = s.levels[10] = 2;
				// Gadgets 1 to 4 are owned with their windows seen, and all three slots are bought
				// but empty.
				for (int i = 0; i < 4; i++) { s.firstOpenGadget[i] = 1; s.gadgets[i] = 1; }
				s.gadgetSlots = new[] { 0, 0, 0 };
			}))
			{
				p.Do("click getGadget");
				// With every slot bought, the belt is moved away below y -10.
				Assert.True(Play.Find("belt").transform.position.y < -10f);
				p.Do("click equipGadget1", "click equipGadget2", "click equipGadget3", "click equipGadget4");
				// Three gadgets fill slots 1 to 3. The fourth replaces slot 1's gadget, which goes
				// back to stock.
				Assert.Equal(new[] { 4, 2, 3 }, S.gadgetSlots);
				Assert.Equal(new[] { 1, 0, 0, 0 }, S.gadgets[0..4]);
				Assert.NotNull(Play.Find("equipGadget1"));
			}
		}

		[Fact]
		public void AnExactBalanceBuysATrophySlotAGadgetAndACostume()
		{
			using (Play p = Room(600, s => s.firstOpenGadget[0] = 1))
			{
				p.Do("click getGadget");
				// A balance equal to the price leaves the buy button in its normal, not grey,
				// sprite.
				Assert.Equal("buyGadget1", Sprite("buyGadget1"));
				p.Do("click buyGadget1");
				Assert.Equal(1, S.gadgetSlots[0]);
				Assert.Equal(0, S.totalMoney);

				// Each balance here equals the price exactly, and each purchase leaves 0.
				S.totalMoney = S.franceSeasonCostumePrice[1];
				p.Do("click changeCostume", "click costumeButton2");
				Assert.NotNull(Play.Find("confirmCostumeDialog"));
				p.Do("click confirmButton");
				Assert.Equal(1, S.franceCostumes[1]);
				Assert.Equal(0, S.totalMoney);

				S.totalMoney = S.trophySlotPrice2;
				p.Do("click manageTrophiesButton", "click buyTrophySlot2");
				Assert.Equal(0, S.trophySlots[1]);
				Assert.Equal(0, S.totalMoney);
			}
		}

		[Fact]
		public void CostumeShopPagesSellsAfterConfirmationAndWearsTheCostume()
		{
			using (Play p = Room(5000))
			{
				// The gadget window is closed first. The 0.6 second wait lets the costume page
				// finish sliding.
				p.Do("click newGadgetCloseButton", "click changeCostume", "click arrowButtonRight", "wait 0.6");
				Assert.Equal("Costume 6", Text("costumeText2"));
				Assert.Equal(S.franceSeasonCostumePrice[5].ToString(), Text("costumePriceText2"));
				// Cancelling the confirm dialog buys nothing.
				p.Do("click costumeButton6", "click confirmCloseButton");
				Assert.Equal(0, S.franceCostumes[5]);
				p.Do("click costumeButton6");
				Assert.Equal(S.franceSeasonCostumePrice[5].ToString(), Text("costumeConfirmPrice"));
				p.Do("click confirmButton");
				Assert.Equal(5000 - S.franceSeasonCostumePrice[5], S.totalMoney);
				Assert.Equal("skin6", Play.Find("Costumes").GetComponent<SkeletonAnimation>().skeleton.skin.name);
				// Going back saves the room, so after the restart costume 6 is owned and worn.
				p.Do("click roomBackButton", "wait 0.1");
				p.Start();
				Assert.Equal(6, S.currentBobGameCostume);
				Assert.Equal(1, S.franceCostumes[5]);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void AnOwnedCostumeIsWornFreeAndTheWornOneTakenOff()
		{
			using (Play p = Room(0, s => { s.firstOpenGadget[0] = 1; s.franceCostumes[11] = 1; }))
			{
				// Two pages right reach costume 12, which is owned (franceCostumes[11]) and worn
				// at no cost.
				p.Do("click changeCostume", "click arrowButtonRight", "wait 0.6", "click arrowButtonRight", "wait 0.6", "click costumeButton12");
				Assert.Equal(12, S.currentBobGameCostume);
				SkeletonAnimation bob = Play.Find("Costumes").GetComponent<SkeletonAnimation>();
				Assert.Equal("bob_hat_front0012", bob.skeleton.skin.GetAttachment(0, "hat_front").regionName);
				// The worn costume's button becomes a take-off button. Clicking it returns Bob to
				// costume 1, skin1.
				Assert.Equal("costumeTakeOff", Sprite("costumeButton12"));
				p.Do("click costumeButton12");
				Assert.Equal(1, S.currentBobGameCostume);
				Assert.Equal("skin1", bob.skeleton.skin.name);
				Assert.Equal(0, S.totalMoney);
			}
		}

		[Fact]
		public void TrophyShopShowsWonTrophiesAndFillsBoughtSlots()
		{
			using (Play p = Room(4000, s => { s.firstOpenGadget[0] = 1; s.levels[0] = s.levels[1] = 2; }))
			{
				p.Do("click manageTrophiesButton");
				// Levels 1 and 2 are won, so their trophies show; trophy 3 shows as trophy0.
				Assert.Equal("trophy2", Sprite("trophyButton2"));
				Assert.Equal("trophy0", Sprite("trophyButton3"));
				Assert.Equal("trophySlotLocked", Sprite("trophySlot2"));
				p.Do("click trophyButton1", "click trophyButton2");
				// Only slot 1 is bought, so trophy 1 fills it and trophy 2 has no room.
				Assert.Equal(new[] { 1, -1, -1 }, S.trophySlots);
				Assert.True(S.checkTrophyInSlots(1));
				// These clicks end with slot 1 empty and trophy 2 in slot 2. Slot 2 cost 3000,
				// leaving 1000.
				p.Do("click buyTrophySlot2", "click trophyButton2", "click trophySlot1");
				Assert.Equal(new[] { 0, 2, -1 }, S.trophySlots);
				Assert.Equal("trophy2", Sprite("slotTrophy2"));
				Assert.False(S.checkTrophyInSlots(1));
				Assert.Equal(1000, S.totalMoney);
				// 1000 is not enough for slot 3, so it stays locked and its button turns grey.
				p.Do("click buyTrophySlot3");
				Assert.Equal(-1, S.trophySlots[2]);
				Assert.Equal("buyTrophySlot3Grey", Sprite("buyTrophySlot3"));
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void ADueDailyBonusIsTakenAndTheServerTimeStamped()
		{
			// A timestamp of "1000" is long past, so the bonus is due and its button shows at y
			// -0.6.
			using (Play p = Room(1200, s => { s.firstOpenGadget[0] = 1; s.timestamp = "1000"; }, withTimeServer: true))
			{
				Assert.Equal(-0.6f, Play.Find("takeMoneyButton").transform.position.y, 3);
				Assert.Equal("digit5", Sprite("smc3"));
				p.Do("click takeMoneyButton");
				// The bonus here is 500: 1200 + 500 = 1700. Afterwards the counter shows a single
				// 0 with its third digit hidden.
				Assert.Equal(1700, S.totalMoney);
				Assert.Equal("digit0", Sprite("smc1"));
				Assert.Equal(0f, Play.Find("smc3").GetComponent<SpriteRenderer>().color.a);
				Assert.Equal(S.currentTime, S.timestamp);
				// The new stamp is written to PlayerPrefs at once under bob4_timestamp.
				Assert.Equal(S.timestamp, PlayerPrefs.GetString("bob4_timestamp", ""));
				Assert.NotEqual("1000", S.timestamp);
				p.Do("wait 0.1");
				Assert.True(Play.Find("takeMoneyButton").transform.position.y < -10f);
			}
		}

		[Fact]
		public void WithoutATimeServerTakingTheBonusStampsZero()
		{
			using (Play p = Room(0, s => { s.firstOpenGadget[0] = 1; s.timestamp = "1000"; }))
			{
				// With no server no bonus is worked out, so one is set by hand to make the button
				// pay.
				S.dailyMoneyBonus = 500;
				p.Do("wait 0.1", "click takeMoneyButton");
				Assert.Equal(500, S.totalMoney);
				Assert.Equal("0", S.timestamp);
				Assert.False(p.Saw("[exception]"));
			}
		}

		[Fact]
		public void BackToTheMapSavesTheRoom()
		{
			using (Play p = Room(6000, s => s.firstOpenGadget[0] = 1))
			{
				p.Do("click getGadget", "click buyGadget1", "click roomBackButton", "wait 0.1");
				Assert.Equal("LevelMap", p.Scene);
				p.Start();
				// Going back to the map saved the purchase: 6000 − 600 = 5400, with gadget 1 in
				// slot 1.
				Assert.Equal(5400, S.totalMoney);
				Assert.Equal(1, S.gadgetSlots[0]);
			}
		}
	}
}
