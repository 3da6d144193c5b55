/*
 * Each test drives the example scene one frame per clicked name and reads single values back out
 * of the last screen line. The money sums in the assertions start from a balance of 200 and the
 * first stake of 5 that a fresh load shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts keep static state (Dealer.Main, Slot.TotalBet, the scene): no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene from an empty preferences file and clicks its buttons through the frame step.
public class GameTests {

	/// <summary>
	/// Null until the first Click, and Regex.Match throws on null, so every test clicks before it
	/// calls Shown.
	/// </summary>
	string screen;

	public GameTests() {
		File.Delete("prefs.txt");
		Program.Load();
	}

	void Click(params string[] names) {
		foreach (string name in names) {
			screen = Program.Frame(name);
		}
	}

	// The value that the last frame shows for that name, or null when it is hidden.
	string Shown(string name) {
		// Matching is lazy up to the next " word=" or the end, so a value with spaces such as "Âm
		// thanh: Bật" is kept whole.
		Match shown = Regex.Match(screen, "(?:^| )" + name + "=(.*?)(?= \\w+=|$)");
		return shown.Success ? shown.Groups[1].Value : null;
	}

	int[] Dice() {
		return new[] { 1, 2, 3 }.Select(n => int.Parse(Shown("Dice" + n))).ToArray();
	}

	[Fact]
	public void FirstOpeningShowsAllTwos() {
		// An empty line clicks no button and presses no key, so this frame only runs Update.
		Click("");
		Assert.Equal(new[] { 2, 2, 2 }, Dice());
		Assert.Equal("Xốc", Shown("Status"));
	}

	[Fact]
	public void StakeCycles() {
		Click("");
		foreach (string stake in new[] { "5", "10", "20", "5" }) {
			Assert.Equal(stake, Shown("Stake"));
			Click("Stake");
		}
	}

	[Fact]
	public void BetsTakeTheStakeWithinBalanceAndRoundCap() {
		Click("Slot1");
		Assert.Null(Shown("Bet1"));
		// Two bets at stake 5 give Bet1 10 and 200 − 10 = 190. Then a balance of 3, below the
		// stake, leaves the bet unchanged.
		Click("Shake", "Slot1", "Slot1");
		Assert.Equal("10", Shown("Bet1"));
		Assert.Equal("190", Shown("Money"));
		GameController.Main.Money = 3;
		Click("Slot1");
		Assert.Equal("10", Shown("Bet1"));
		GameController.Main.Money = 200;
		// At stake 20, four bets make Bet2 80 and a total of 90 with Slot1. The fifth would reach
		// 110, over the cap of 100, so it is refused and the money is 200 − 80 = 120.
		Click("Stake", "Stake", "Slot2", "Slot2", "Slot2", "Slot2", "Slot2");
		Assert.Equal("80", Shown("Bet2"));
		Assert.Equal("120", Shown("Money"));
		Assert.Equal("Tổng tiền đặt tối đa 100 coin.", Shown("Message"));
	}

	[Fact]
	public void OpeningPaysMatchesAndClosingClearsTheRound() {
		Click("Shake", "Slot1", "Slot2", "Slot3", "Slot4", "Slot5", "Slot6", "Shake");
		int[] dice = Dice();
		int balance = 170;
		for (int n = 1; n <= 6; n++) {
			int count = dice.Count(face => face == n);
			// Six 5-coin bets leave 170. A face on two dice pays (2 + 1) × 5 = 15.
			int prize = count > 0 ? (count + 1) * 5 : 0;
			balance += prize;
			Assert.Equal(count > 0 ? "+" + prize : null, Shown("Prize" + n));
		}
		Assert.Equal(balance.ToString(), Shown("Money"));
		Assert.Equal(balance, PlayerPrefs.GetInt("Money", 0));
		GameController.Main.Money = 0;
		Click("Shake");
		Assert.DoesNotContain("Bet", screen);
		Assert.DoesNotContain("Prize", screen);
		Assert.Equal(0, Slot.TotalBet);
		Assert.Equal("200", Shown("Money"));
	}

	[Fact]
	public void AvoidedFaceNeverShows() {
		for (int round = 0; round < 10; round++) {
			Click("Shake", "Avoid3", "Shake");
			Assert.DoesNotContain(3, Dice());
		}
	}

	[Fact]
	public void FourOrSixForcesOneDieInTurn() {
		int[] forced = { 1, 2, 3, 5 };
		for (int round = 0; round < forced.Length; round++) {
			Click("Shake");
			// Dice1 is set while the dealer is closed, so the next opening sees a 4 or a 6. The
			// expected forced face then moves through 1, 2, 3 and 5 round by round.
			GameObject.Find("Dice1").GetComponent<Dice>().Value = round % 2 == 0 ? 4 : 6;
			Click("Shake");
			Assert.Contains(forced[round], Dice());
		}
	}

	[Fact]
	public void DisabledDealerIgnoresShakeAndBets() {
		Click("Shake");
		Dealer.Main.SetEnable(false);
		Click("Slot1", "Shake");
		Assert.Null(Shown("Bet1"));
		Assert.Equal("Mở", Shown("Status"));
	}

	[Fact]
	public void SoundSwitchesOffAndOn() {
		Click("Sound");
		Assert.Equal("Âm thanh: Tắt", Shown("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Click("Sound");
		Assert.Equal("Âm thanh: Bật", Shown("Sound"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndMenuAsksForItsLevel() {
		Click("Escape");
		Assert.Equal("Yes", Shown("Yes"));
		Click("No");
		Assert.Null(Shown("Yes"));
		Click("Menu");
		Assert.Equal("Menu", Application.LoadedLevel);
		Click("Escape", "Yes");
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void ALoadKeepsTheBalanceAndTheFirstLaunchDate() {
		Click("Shake", "Slot1");
		// The second Load keeps prefs.txt, so the 195 left after one bet is read back. The
		// startDate value is parsed as DateTime.ToBinary output.
		Program.Load();
		Click("");
		Assert.Equal("195", Shown("Money"));
		DateTime firstLaunch = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("startDate", "")));
		Assert.True((DateTime.Now - firstLaunch).TotalMinutes < 1);
		Assert.True(Dealer.Main.cheat);
		PlayerPrefs.SetString("startDate", DateTime.Now.AddDays(-31).ToBinary().ToString());
		Program.Load();
		Assert.False(Dealer.Main.cheat);
	}
}
