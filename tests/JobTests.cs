/*
 * Drives a fresh game for each player action by sending text commands through Player.Do, then
 * checks engine state, the panels on screen, PlayerPrefs and the captured console log. Most tests
 * start with Player.Start and then click MainGameScreen, because drops, bonus timers and popups
 * act only while the game HUD is shown. Objects are placed directly with Drop, either at the
 * Collector, which scores them, or at the Destroy object, which acts as a gutter. "wait" commands
 * advance game time so timed effects can be seen, and Engine.Quit followed by Player.Start checks
 * what survives a restart.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the player does, each from the player's start.
public class JobTests : GameTest {
	[Fact]
	public void StartShowsTheWelcomePanelWithTheFirstRunValues() {
		Player.Start();
		Assert.Equal(GameManager.MainStates.WELCOME, GameManager.Instance.mainstate);
		Assert.True(Shown("WelcomeMenu"));
		// These are the first-run values that later tests trace from: 40 coins, level 1 needing 25
		// coins, a half-full shake meter and 8 coins on the table.
		Assert.Equal(40, Coins);
		Assert.Equal(1, GameManager.Instance.level);
		Assert.Equal(25, GameManager.Instance.coinsToNextLevel);
		Assert.Equal(0.5f, GUIManager.Instance.shakeMeterSB.barSize);
		Assert.Equal(8, OnTable("Coin"));
		Assert.Equal("0", GUIManager.Instance.bonusCoinsLabel.text);
		Assert.Equal("20", GUIManager.Instance.regenLimitLabel.text);
		Assert.True(Logged("Ad: rotation ad at main_menu"));
	}

	[Fact]
	public void OfflineBonusPaysACoinPerNineMinutesAwayOnce() {
		// Writes a leave time 50 minutes in the past, in DateTime.ToBinary form, before Start so
		// the game reads it on load.
		PlayerPrefs.SetString("offlineTime", DateTime.Now.AddMinutes(-50).ToBinary().ToString());
		PlayerPrefs.Save();
		Player.Start();
		// Fifty minutes away pays 5 coins, so 40 + 5 = 45, and the bonus label shows the same 5.
		Assert.Equal(45, Coins);
		Assert.Equal("5", GUIManager.Instance.bonusCoinsLabel.text);
		// The key is removed once the bonus is paid, and the wait below checks that it is not paid
		// a second time.
		Assert.False(PlayerPrefs.HasKey("offlineTime"));
		Do("wait 1");
		Assert.Equal(45, Coins);
	}

	[Fact]
	public void ScreenButtonsShowTheirPanels() {
		Player.Start();
		foreach (var (button, panel) in new[] { ("WelcomeContinue", "CoinShopMenu"), ("Settings", "SettingsMenu"),
			("CoinScreen", "CoinShopMenu"), ("WelcomeScreen", "WelcomeMenu"), ("SpecialCoins", "SpecialCoins"),
			("PrizeScreen", "PrizeMenu"), ("SpecialCoins", "SpecialCoins"), ("MainGameScreen", "GameHUD") }) {
			Do("click " + button);
			Assert.True(Shown(panel), button);
			// SpecialCoins shows on top of another panel, so this checks that it appears only for
			// its own button and closes when any other button is clicked.
			Assert.Equal(panel == "SpecialCoins", Shown("SpecialCoins"));
		}
		CoinManager.Instance.coins = 0;
		// With 0 coins, a tap in the drop area opens the get-more-coins popup instead of dropping
		// a coin; No returns to the HUD, and Yes, below, opens the coin shop.
		Do("click MainGameScreen", "tap 400 450", "click ShowPopGetCoinsNo");
		Assert.True(Shown("GameHUD"));
		Assert.False(Shown("PopUpGetMoreCoins"));
		Do("tap 400 450", "click ShowPopGetCoinsYes");
		Assert.True(Shown("CoinShopMenu"));
		Do("click CoinScreen");
		// The store-open interstitial is logged only after a second of game time, not on the click
		// itself.
		Assert.False(Logged("Ad: interstitial at store_open"));
		Do("wait 1");
		Assert.True(Logged("Ad: interstitial at store_open"));
		Assert.True(Logged("Analytics: coin_store_opened"));
		Assert.True(Logged("Analytics: gift_shop_opened"));
	}

	[Fact]
	public void TapOnTheDropAreaDropsACoin() {
		Player.Start();
		Do("click MainGameScreen", "tap 400 450");
		// One tap costs one coin and adds one to the table: 40 - 1 = 39 and 8 + 1 = 9.
		Assert.Equal(39, Coins);
		Assert.Equal(9, OnTable("Coin"));
		Assert.False(GUIManager.Instance.tapHere.activeSelf);
		// Either of the two drop sounds may play.
		Assert.Matches("Sound: coinDrop[12]", log.ToString());
	}

	[Fact]
	public void PusherSweepsADroppedCoinIntoTheTray() {
		Player.Start();
		Pusher pusher = Find<Pusher>();
		Do("click MainGameScreen", "tap 400 450", "wait 2");
		// After 2 seconds the pusher's y is no longer 5. By 4 seconds it has swept one coin into
		// the tray, so the table is back to 8, the coin is repaid (39 + 1 = 40) and it counts
		// toward the level.
		Assert.NotEqual(5f, pusher.transform.position.y);
		Do("wait 2");
		Assert.Equal(8, OnTable("Coin"));
		Assert.Equal(40, Coins);
		Assert.Equal(1, GameManager.Instance.totalCoinsGainedForLevel);
	}

	[Fact]
	public void CollectorScoresACoinAndSavesTheState() {
		Player.Start();
		Do("click MainGameScreen");
		// The coin is scored at the Collector without passing the pusher.
		Drop(CoinManager.Instance.coin_prefab[0], Find<Collector>());
		Do("wait 0.1");
		Assert.Equal(41, Coins);
		Assert.Equal(1, GameManager.Instance.totalCoinsGainedForLevel);
		// Each scored coin adds 0.1 to the meter, so 0.5 + 0.1 = 0.6, compared to four decimal
		// places because the sum is a float.
		Assert.Equal(0.6f, GUIManager.Instance.shakeMeterSB.barSize, 4);
		Assert.Equal(8, OnTable("Coin"));
		// The new total is written to PlayerPrefs straight away, not only on quit.
		Assert.Equal(41, PlayerPrefs.GetInt("coins"));
		Do("wait 1");
		// Popup 0 is checked only after the 1 second wait.
		Assert.True(GUIManager.Instance.popups[0].activeSelf);
	}

	[Fact]
	public void GutterRemovesAnObjectUnscored() {
		Player.Start();
		// A coin dropped at the Destroy object stands for a coin falling into a gutter.
		Drop(CoinManager.Instance.coin_prefab[0], Find<Destroy>());
		Do("wait 0.1");
		Assert.Equal(8, OnTable("Coin"));
		Assert.Equal(40, Coins);
		Assert.Equal(0, GameManager.Instance.totalCoinsGainedForLevel);
		Assert.True(Logged("Sound: coinWater"));
		// The saved count stays 40 because nothing was scored.
		Assert.Equal(40, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void LevelUpRaisesTheLevelAndGivesOneBonus() {
		Player.Start();
		// Progress is one coin short of the 25 needed, so the coin scored below completes level 1.
		GameManager.Instance.totalCoinsGainedForLevel = 24;
		Drop(CoinManager.Instance.coin_prefab[0], Find<Collector>());
		Do("wait 0.1");
		Assert.Equal(2, GameManager.Instance.level);
		// Level 2 needs 37 coins, and progress restarts at 0.
		Assert.Equal(37, GameManager.Instance.coinsToNextLevel);
		Assert.Equal(0, GameManager.Instance.totalCoinsGainedForLevel);
		Assert.True(Logged("Sound: levelUP"));
		// Exactly one of the four level bonuses is logged. The next assertion accepts whichever
		// effect fired: 14 coins on the table after a shower (8 + 6), a prize drop sound, raised
		// walls, or 15 bonus coins (41 + 15 = 56).
		Assert.Single(new[] { "Shower coins", "\nprize\n", "Walls coins", "bonus coins" }, Logged);
		Assert.True(OnTable("Coin") == 14 || Logged("Sound: prizeDrop") || Walls.Instance.wallUp || Coins == 56);
		Do("click MainGameScreen");
		// The level label is refreshed once the game HUD is shown again.
		Assert.Equal("2", GUIManager.Instance.levelLabel.text);
	}

	[Fact]
	public void RegenerationAddsACoinEveryThirtySeconds() {
		Player.Start();
		// Regeneration runs even on the welcome panel: there is no coin at 29.5 seconds and one by
		// 30.5.
		Do("wait 29.5");
		Assert.Equal(40, Coins);
		Do("wait 1");
		Assert.Equal(41, Coins);
		Do("click MainGameScreen", "wait 10");
		// The next 30 second countdown is half a second in, so 10 more seconds leave 19.5, shown
		// as "19". Twenty more seconds pass its end and add the second coin.
		Assert.Equal("19", GUIManager.Instance.coinsSpawnTimeRemLabel.text);
		Do("wait 20");
		Assert.Equal(42, Coins);
	}

	[Fact]
	public void BonusCoinAndPrizeFallAtTheirTimesInTheGameOnly() {
		Player.Start();
		// Both timers are set to run out soon, yet during a second on the welcome panel neither
		// drops anything.
		CoinManager.Instance.nextBonusCoinTimeRemaining = 0.5f;
		PrizeManager.Instance.nextPrizeTimeRemaining = 0.5f;
		Do("wait 1");
		Assert.False(Logged("Sound: prizeDrop"));
		Assert.Equal(8, OnTable("Coin"));
		Do("click MainGameScreen", "wait 0.7");
		Assert.True(Logged("Sound: prizeDrop"));
		// Prizes are tagged p1 to p40, and exactly one prize and exactly one of the four special
		// coin kinds are on the table.
		Assert.Equal(1, Enumerable.Range(1, 40).Sum(i => OnTable("p" + i)));
		Assert.Equal(1, new[] { "coinprize", "coinshower", "coinwall", "coinpurple" }.Sum(OnTable));
		// After the bonus coin drops, its timer is set again to between 29 and 60 seconds.
		Assert.InRange(CoinManager.Instance.nextBonusCoinTimeRemaining, 29, 60);
	}

	[Fact]
	public void ShakePushesTheCoinsSwaysTheCameraAndEmptiesTheMeter() {
		Player.Start();
		Do("click MainGameScreen", "click ShakeMeter");
		Assert.Equal(0, GUIManager.Instance.shakeMeterSB.barSize);
		// Every coin on the table has been given a velocity by the shake.
		Assert.All(GameObject.FindGameObjectsWithTag("Coin"), c => Assert.NotEqual(new Vector3(), c.rigidbody.velocity));
		Assert.NotEqual(0, Camera.main.transform.position.x);
		Assert.True(Logged("Sound: shakeMeter"));
		// Popup 6 stays hidden when shaking from a half-full meter.
		Assert.False(GUIManager.Instance.popups[6].activeSelf);
		Do("wait 1.1");
		// The camera is back at its rest position within 1.1 seconds.
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
	}

	[Fact]
	public void WallsRiseStayAndFallBack() {
		Player.Start();
		// Scoring coin_prefab[3] raises the walls.
		Drop(CoinManager.Instance.coin_prefab[3], Find<Collector>());
		Do("wait 2.1");
		float up = Walls.Instance.transform.position.z;
		// After 2.1 seconds the walls' z is between 0 and 1, and it holds there for 5 more
		// seconds. Three seconds after that it is between 2 and 3 and wallUp is false.
		Assert.InRange(up, 0, 1);
		Do("wait 5");
		Assert.Equal(up, Walls.Instance.transform.position.z);
		Do("wait 3");
		Assert.InRange(Walls.Instance.transform.position.z, 2, 3);
		Assert.False(Walls.Instance.wallUp);
		// The wallRaise sound is counted by splitting the log, and it occurs exactly twice.
		Assert.Equal(2, log.ToString().Split("Sound: wallRaise").Length - 1);
	}

	[Fact]
	public void SaveAndLoadBringsTheGameBack() {
		Player.Start();
		// Sets the volume to 0.3, drops a test prize and a coin wall, and taps one coin in (40 - 1
		// = 39), then changes the other saved values directly.
		Do("click Settings", "drag VolumeSlider 0.3", "click MainGameScreen", "click TestPrize", "click TestCoinWall", "tap 400 450");
		PrizeManager.Instance.prizesCount[5] = 2;
		GameManager.Instance.level = 3;
		GameManager.Instance.coinsToNextLevel = 56;
		GameManager.Instance.totalCoinsGainedForLevel = 7;
		GUIManager.Instance.shakeMeterSB.barSize = 0.8f;
		Engine.Quit();
		// Quit empties the table, so everything seen after the next Start is rebuilt from saved
		// state.
		Assert.Equal(0, OnTable("Coin") + OnTable("coinwall"));
		Player.Start();
		Assert.Equal(39, Coins);
		Assert.Equal((3, 56, 7), (GameManager.Instance.level, GameManager.Instance.coinsToNextLevel, GameManager.Instance.totalCoinsGainedForLevel));
		Assert.Equal(0.8f, GUIManager.Instance.shakeMeterSB.barSize);
		Assert.Equal(0.3f, Find<SoundManager>().vol.scrollValue);
		Assert.Equal("2", PrizeManager.Instance.prizesCountLabel[5].text);
		// The table holds 9 coins: the 8 plus the one tapped in before quitting.
		Assert.Equal(9, OnTable("Coin"));
		Assert.Equal(new Vector3(0, 2, 0), GameObject.FindGameObjectsWithTag("coinwall").Single().transform.position);
		Assert.Equal(1, Enumerable.Range(1, 40).Sum(i => OnTable("p" + i)));
	}

	[Fact]
	public void SellingAPrizeFromTheShelfPaysAndLowersItsCount() {
		Player.Start();
		// Scoring a prize pays no coins but raises its shelf count, so the two drops give index 2
		// a count of 2.
		Drop(PrizeManager.Instance.prizes[2], Find<Collector>());
		Drop(PrizeManager.Instance.prizes[2], Find<Collector>());
		// Button names are one-based, so p3GC is prize index 2.
		Do("click PrizeScreen", "click p3GC");
		Assert.True(Shown("SellPopup0"));
		Do("click SellPrizeSell");
		// Selling prize index 2 pays 4 coins (40 + 4 = 44). The popup stays open while any remain
		// and closes on the sale that brings the count to 0.
		Assert.Equal(44, Coins);
		Assert.Equal("1", PrizeManager.Instance.prizesCountLabel[2].text);
		Assert.True(Shown("SellPopup0"));
		Do("click SellPrizeSell");
		Assert.Equal(0, PrizeManager.Instance.prizesCount[2]);
		Assert.Equal("0", PrizeManager.Instance.prizesCountLabel[2].text);
		Assert.False(Shown("SellPopup0"));
	}

	[Fact]
	public void BuyingCoinsFailsUnpaidAndOnlyACompletedPurchasePays() {
		Player.Start();
		Do("click CoinScreen", "click CoinGet55");
		// Without a completed purchase, the click only logs a failure for item 0 and pays nothing.
		Assert.True(Logged("Purchase failed: " + Unibiller.AllPurchasableItems[0].Id));
		Assert.Equal(40, Coins);
		// Completing item 3 pays 2200 coins (40 + 2200 = 2240) and counts one purchase.
		Unibiller.Purchased(Unibiller.AllPurchasableItems[3]);
		Assert.Equal(2240, Coins);
		Assert.Equal(1, Unibiller.GetPurchaseCount(Unibiller.AllPurchasableItems[3]));
	}

	[Fact]
	public void FreeCoinsComeTwoSecondsAfterTheVideo() {
		Player.Start();
		// The free coins arrive between 1.9 and 2.1 seconds after the click, 15 of them, so 40 +
		// 15 = 55.
		Do("click CoinScreen", "click FreeCoins", "wait 1.9");
		Assert.Equal(40, Coins);
		Do("wait 0.2");
		Assert.Equal(55, Coins);
		Assert.True(Shown("FreeCoinsLabel"));
	}

	[Fact]
	public void MoreGamesShowsTheAdAndLikeIsLogged() {
		Player.Start();
		Do("click MoreGames", "click FbLike");
		Assert.True(Logged("Ad: more_games"));
		Assert.True(Logged("FB LIKE"));
	}

	[Fact]
	public void VolumeSliderSetsEverySourceAndIsRestored() {
		Player.Start();
		// A drag to 0 sets all five sound sources to 0, and the slider value is restored after
		// restart.
		Do("click Settings", "drag VolumeSlider 0");
		SoundManager sound = Find<SoundManager>();
		Assert.All(new[] { sound.Level, sound.Level1, sound.Level2, sound.Level3, sound.Level4 }, s => Assert.Equal(0, s.volume));
		Engine.Quit();
		Player.Start();
		Assert.Equal(0, Find<SoundManager>().vol.scrollValue);
	}

	[Fact]
	public void PopupSlidesInTheGameThenHides() {
		Player.Start();
		// Outside the game the popup call does nothing. In the game, popup 3 reaches a y between 0
		// and 4 within half a second and is hidden 1.1 seconds later.
		GUIManager.Instance.MessagePopup(3);
		Assert.False(GUIManager.Instance.popups[3].activeSelf);
		Do("click MainGameScreen");
		GUIManager.Instance.MessagePopup(3);
		Transform popup = GUIManager.Instance.popups[3].transform;
		Do("wait 0.5");
		Assert.InRange(popup.position.y, 0, 4);
		Do("wait 1.1");
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void ViewportCameraFollowsItsMarkers() {
		Player.Start();
		UIViewport viewport = Find<UIViewport>();
		// Moving the bottom-right marker to (4, -2, 0) changes the rect to (0.375, 0.375, 0.375,
		// 0.5) after a short wait.
		Assert.Equal(new Rect(0.375f, 0.625f, 0.25f, 0.25f), viewport.camera.rect);
		Assert.Equal(0.25f, viewport.camera.orthographicSize);
		viewport.bottomRight.position = new Vector3(4, -2, 0);
		Do("wait 0.02");
		Assert.Equal(new Rect(0.375f, 0.375f, 0.375f, 0.5f), viewport.camera.rect);
	}

	[Fact]
	public void TestButtonsDropTheirObjectAtTheTestPoint() {
		Player.Start();
		// Each test button places its object at testPos, and each of the four special coins is
		// found there exactly once.
		Do("click TestCoinWall", "click TestCoinShower", "click TestCoinPrize", "click TestCoinPurple", "click TestPrize");
		Vector3 at = CoinManager.Instance.testPos.transform.position;
		foreach (string tag in new[] { "coinwall", "coinshower", "coinprize", "coinpurple" }) {
			Assert.Equal(at, GameObject.FindGameObjectsWithTag(tag).Single().transform.position);
		}
		Assert.Equal(1, Enumerable.Range(1, 40).Sum(i => OnTable("p" + i)));
	}
}
