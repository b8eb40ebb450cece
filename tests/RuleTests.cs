/*
 * Checks the rules the player actions rest on: what the Collector pays for each tag, the shake
 * meter limit, the offline cap, drop spacing and drop area, the get-coins popup threshold, sale
 * prices by tier, and how Player.Do refuses hidden controls and unknown lines.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : GameTest {
	/// <summary>
	/// Waits 0.02 seconds so the object is scored before the next assertion.
	/// </summary>
	static void Collect(GameObject prefab) {
		Drop(prefab, Find<Collector>());
		Do("wait 0.02");
	}

	[Fact]
	public void CollectorScoresEachSpecialCoinAndPrizeByItsTag() {
		Player.Start();
		Do("click MainGameScreen");
		GameManager game = GameManager.Instance;
		GUIManager gui = GUIManager.Instance;
		// Each tuple is coins and level progress. This coin pays 1, counts 2 toward the level and
		// raises the walls.
		Collect(CoinManager.Instance.coin_prefab[3]);
		Assert.Equal((41, 2), (Coins, game.totalCoinsGainedForLevel));
		Assert.True(Walls.Instance.wallUp);
		// coin_prefab[2] pays 1, counts 2 and showers 6 coins (8 + 6 = 14) with popup 5.
		Collect(CoinManager.Instance.coin_prefab[2]);
		Assert.Equal((42, 4), (Coins, game.totalCoinsGainedForLevel));
		Assert.Equal(14, OnTable("Coin"));
		Assert.True(gui.popups[5].activeSelf);
		// coin_prefab[4] pays 3 (42 + 3 = 45) and shows popup 4.
		Collect(CoinManager.Instance.coin_prefab[4]);
		Assert.Equal((45, 6), (Coins, game.totalCoinsGainedForLevel));
		Assert.True(gui.popups[4].activeSelf);
		// coin_prefab[1] pays 1 and drops one prize, and three coin popups have now been counted.
		Collect(CoinManager.Instance.coin_prefab[1]);
		Assert.Equal((46, 8), (Coins, game.totalCoinsGainedForLevel));
		Assert.Equal(1, Enumerable.Range(1, 40).Sum(i => OnTable("p" + i)));
		Assert.Equal(3, gui.numCoinsPopup);
		// A prize pays no coins but counts 3 toward the level (8 + 3 = 11) and raises its shelf
		// count.
		Collect(PrizeManager.Instance.prizes[39]);
		Assert.Equal((46, 11), (Coins, game.totalCoinsGainedForLevel));
		Assert.Equal(1, PrizeManager.Instance.prizesCount[39]);
		Assert.Equal("1", PrizeManager.Instance.prizesCountLabel[39].text);
		Assert.True(gui.popups[9].activeSelf);
		Assert.Equal(1, gui.numPrizesPopup);
		// Five scores at 0.1 each take the meter from 0.5 to 1.0.
		Assert.Equal(1f, gui.shakeMeterSB.barSize, 4);
	}

	[Fact]
	public void ShakeMeterStopsGrowingOncePastFull() {
		Player.Start();
		GUIManager.Instance.shakeMeterSB.barSize = 0.95f;
		Collect(CoinManager.Instance.coin_prefab[0]);
		// From 0.95 one coin reaches 1.05, the next adds nothing, and shaking from there shows
		// popup 6.
		Assert.Equal(1.05f, GUIManager.Instance.shakeMeterSB.barSize, 4);
		Collect(CoinManager.Instance.coin_prefab[0]);
		Assert.Equal(1.05f, GUIManager.Instance.shakeMeterSB.barSize, 4);
		Do("click MainGameScreen", "click ShakeMeter");
		Assert.True(GUIManager.Instance.popups[6].activeSelf);
	}

	[Fact]
	public void OfflineBonusIsCappedAtTheRegenerationLimit() {
		PlayerPrefs.SetString("offlineTime", DateTime.Now.AddHours(-10).ToBinary().ToString());
		PlayerPrefs.Save();
		Player.Start();
		// Ten hours away is capped at the regeneration limit of 20, so 40 + 20 = 60, and Continue
		// clears the bonus count.
		Assert.Equal(60, Coins);
		Do("click WelcomeContinue");
		Assert.Equal(0, CoinManager.Instance.bonusCoins);
	}

	[Fact]
	public void DropsKeepTheirGapAndStayOnTheDropAreaInTheGame() {
		Player.Start();
		// A tap before entering the game drops nothing. In the game, a second tap straight after
		// the first is refused, one half a second later is accepted, and taps at y 200 and 700
		// fall outside the drop area.
		Do("tap 400 450");
		Assert.Equal(40, Coins);
		Do("click MainGameScreen", "tap 300 450", "tap 500 450");
		Assert.Equal(39, Coins);
		Do("wait 0.5", "tap 500 450");
		Assert.Equal(38, Coins);
		Do("wait 0.5", "tap 400 200", "tap 400 700");
		Assert.Equal(38, Coins);
	}

	[Fact]
	public void NoCoinsShowsTheGetCoinsPopupUntilTwoCoins() {
		Player.Start();
		Do("click MainGameScreen");
		CoinManager.Instance.coins = 0;
		Do("tap 400 450");
		Assert.Equal(0, Coins);
		Assert.Equal(8, OnTable("Coin"));
		// At 0 coins the tap drops nothing and opens the popup, which stays at 1 coin and closes
		// at 2.
		Assert.True(Shown("PopUpGetMoreCoins"));
		CoinManager.Instance.coins = 1;
		Do("wait 0.02");
		Assert.True(Shown("PopUpGetMoreCoins"));
		CoinManager.Instance.coins = 2;
		Do("wait 0.02");
		Assert.False(Shown("PopUpGetMoreCoins"));
	}

	[Fact]
	public void SellingPaysByTierAndCloseHidesThePopup() {
		Player.Start();
		Do("click PrizeScreen");
		// The index and pay pairs straddle tier edges: 7 pays 4 and 8 pays 5, 23 pays 5 and 24
		// pays 6, 31 pays 6 and 32 pays 7.
		foreach (var (index, pay) in new[] { (7, 4), (8, 5), (23, 5), (24, 6), (31, 6), (32, 7) }) {
			PrizeManager.Instance.prizesCount[index] = 1;
			int before = Coins;
			Do("click p" + (index + 1) + "GC", "click SellPrizeSell");
			Assert.Equal(before + pay, Coins);
		}
		// With a count of 0 the shelf button opens no popup, and Close hides the popup without
		// selling.
		Do("click p1GC");
		Assert.DoesNotContain("SellPopup", Player.Screen());
		PrizeManager.Instance.prizesCount[0] = 1;
		Do("click p1GC");
		Assert.True(Shown("SellPopup0"));
		Do("click SellPrizeClose");
		Assert.False(Shown("SellPopup0"));
	}

	[Fact]
	public void AControlOnAHiddenPanelCanNotBeUsed() {
		Player.Start();
		PrizeManager.Instance.prizesCount[2] = 1;
		Do("click PrizeScreen", "click p3GC", "click SellPrizeSell");
		Assert.Equal(44, Coins);
		// The popup is gone once the last prize is sold, so this click returns false, pays nothing
		// and logs the not-shown message rather than an error.
		Assert.False(Player.Do("click SellPrizeSell"));
		Assert.Equal(44, Coins);
		Assert.False(Logged("Error:"));
		Assert.False(Player.Do("click CoinGet55"));
		Assert.False(Logged("Purchase failed"));
		Assert.False(Player.Do("drag VolumeSlider 0"));
		Assert.NotEqual(0, Find<SoundManager>().vol.scrollValue);
		Assert.True(Logged("Not on the screen shown: click SellPrizeSell"));
	}

	[Fact]
	public void StartingCoinsComeBackWhenNoPlainCoinWasSaved() {
		Player.Start();
		foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin")) {
			// Moving the 8 starting coins onto the Collector scores them (40 + 8 = 48), and with
			// no plain coin saved, the next Start lays out 8 again.
			coin.transform.position = Find<Collector>().transform.position;
		}
		Do("wait 0.02");
		Assert.Equal(48, Coins);
		Engine.Quit();
		Player.Start();
		Assert.Equal(8, OnTable("Coin"));
	}

	[Fact]
	public void WrongLinesSaySo() {
		Player.Start();
		float time = Time.time;
		// Each line is refused with false: click Save, a drag on Nothing, and the unknown command
		// jump, which is also logged. None of them advances game time.
		Assert.False(Player.Do("click Save"));
		Assert.False(Player.Do("drag Nothing 1"));
		Assert.False(Player.Do("jump"));
		Assert.True(Logged("Unknown command or name: jump"));
		Assert.Equal(time, Time.time);
	}
}
