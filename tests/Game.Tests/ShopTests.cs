// The equipment shop (UIFrameProcess type 7), gear sales (8) and coin repair (9), opened
// from the map's store panel.
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Tap points reused across the tests. Next and Prev step the shown entry, Centre acts on it,
	/// Yes and Ok answer the popup, and Up and Down move the quantity picker.
	/// </summary>
	const string Next = "tap 600 480", Prev = "tap 160 480", Centre = "tap 320 480", Yes = "tap 190 80", Ok = "tap 450 80";
	const string Up = "tap 459 410", Down = "tap 181 410";

	/// <summary>A frame of the store panel for a player with the coins and bucks given; the shop's
	/// equipment help is closed.</summary>
	static Play Store(int gui, int coins, int bucks, System.Action<Player> kit = null)
	{
		Play play = new Play();
		// Balances and kit are set before the panel opens, so the opened panel starts from them.
		Player.Instance().Coins = coins;
		Player.Instance().Bucks = bucks;
		if (kit != null) kit(Player.Instance());
		PlayerInfoOptionTests.Open(gui, play);
		// Only the trade panel gets the extra Ok; the sales and repair panels come back as opened.
		return gui == GUIStatusDefine.eGUITrade ? play.Do(Ok, "frames 2") : play;
	}

	/// <summary>Seeds the engine's chance so that draw, repeating the game's own draws, comes true.</summary>
	static void SeedWhere(System.Func<bool> draw)
	{
		int seed = 0;
		// Tries seeds 1, 2, 3 and so on, running draw after each one. Draw consumes numbers, so
		// the found seed is set again to rewind the engine to the start of those draws. If no seed
		// passes, the loop never ends.
		do Random.seed = ++seed; while (!draw());
		Random.seed = seed;
	}

	[Fact]
	public void RodsSellForCoinsOrBucksAndTheCountersCountToTheSavedBalance()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 5000, 200).Do(Centre, "frames 2");
		Assert.Contains(Play.Message(30), play.Screen());
		play.Do(Yes, "frames 5");
		// Five frames in, the coin total lies between 5000 and 4900, so the 100-coin price comes
		// off over frames. By 60 frames the display reads 4900.
		Assert.InRange(Player.Instance().Coins, 4901, 4999);
		play.Do("frames 60");
		Assert.Contains("text \"4900\"", play.Screen());
		play.Do(Prev, "frames 30", Centre, "frames 2", Yes, "frames 60");
		// The neighbouring rod is paid in bucks, 130 of 200.
		Assert.Equal(200 - 130, Player.Instance().Bucks);
		Assert.Contains("image Disable", play.Screen());
		// A disabled entry opens no popup when tapped.
		play.Do(Centre, "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
		// The bought rods and both balances are still there after the restart, so the purchases
		// were saved.
		play.Restart();
		Player p = Player.Instance();
		Assert.Equal(new[] { "Bamboo Rod", "Bamboo Rod", "Poseidon Rod" }, new[] { p.GetRodData(0).rodname, p.GetRodData(1).rodname, p.GetRodData(2).rodname });
		Assert.Equal(4900, p.Coins);
		Assert.Equal(70, p.Bucks);
	}

	[Fact]
	public void ThePickerBuysUpToWhatTheBalanceAllows()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 100, 0).Do("tap 90 400", "frames 10", Centre, "frames 2");
		play.Do(Up, Up, Down, Down, Down, Yes, "frames 60");
		// The stack started at 5, so 15 means ten were bought, which takes all 100 coins and
		// leaves the entry disabled.
		Assert.Equal(5 + 10, Player.Instance().GetLureData(0).Quantity);
		Assert.Equal(0, Player.Instance().Coins);
		Assert.Contains("image Disable", play.Screen());
	}

	[Fact]
	public void TheTankUpgradeRaisesTheNetUpToThirty()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 0, 200).Do("tap 90 225", "frames 10", Next, "frames 30", Next, "frames 30", Next, "frames 30");
		Assert.Contains("image Fish Tank Lv2", play.Screen());
		foreach (int net in new[] { 15, 20, 25, 30 })
		{
			play.Do(Centre, "frames 2", Yes, "frames 60");
			Assert.Equal(net, Player.Instance().MaxFishNet);
		}
		// Four upgrades at 10, 20, 40 and 80 bucks take 200 down to 50 and the net from 15 to 30,
		// after which the entry is disabled.
		Assert.Equal(200 - 10 - 20 - 40 - 80, Player.Instance().Bucks);
		Assert.Contains("image Disable", play.Screen());
		Assert.Contains("image Fish Tank Lv5", play.Screen());
	}

	[Fact]
	public void TheTankGreysOutWhenTheRestCannotPayTheNextLevel()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 0, 25).Do("tap 90 225", "frames 10", Next, "frames 30", Next, "frames 30", Next, "frames 30");
		play.Do(Centre, "frames 2", Yes, "frames 60");
		// 25 minus the first 10 leaves 15, short of the next level's 20, so the entry greys out
		// and opens no popup.
		Assert.Equal(15, Player.Instance().Bucks);
		Assert.Contains("image Disable", play.Screen());
		play.Do(Centre, "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
	}

	[Fact]
	public void LotteryBoxesGiveARodTenLuresOrALineSometimesSClass()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 0, 100).Do("tap 90 225", "frames 10");
		for (int i = 0; i < 4; i++) play.Do(Next, "frames 30");
		// The delegate repeats the draws the box makes before its 10-in-100 class roll, so the
		// chosen seed makes that roll succeed.
		SeedWhere(delegate { ExtRandom<int>.Shuffle(new int[100]); Random.Range(0, 100); return ExtRandom<int>.Chance(10, 100); });
		play.Do(Centre, "frames 2", Yes, "frames 2");
		RodData prize = Player.Instance().GetRodData(1);
		Assert.True(prize.SClass);
		Assert.Contains(Play.Message(12), play.Screen());
		Assert.Contains("text \"" + prize.rodname + "\"", play.Screen());
		play.Do(Ok, "frames 60", Next, "frames 30", Centre, "frames 2", Yes, "frames 2");
		int lures = 0;
		// Lures are summed over every entry, because the ten prize lures may land on a new entry
		// or on the starting stack of 5.
		for (int i = 0; i < Player.Instance().GetLureCount(); i++) lures += Player.Instance().GetLureData(i).Quantity;
		Assert.Equal(5 + 10, lures);
		play.Do(Ok, "frames 60", Next, "frames 30", Centre, "frames 2", Yes, "frames 2", Ok, "frames 60");
		Assert.Equal(2, Player.Instance().GetLineCount());
		// The three boxes cost 10, 5 and 10 bucks.
		Assert.Equal(100 - 10 - 5 - 10, Player.Instance().Bucks);
	}

	[Fact]
	public void ExchangesPayCoinsAndTicketPacksPayTickets()
	{
		Play play = Store(GUIStatusDefine.eGUITrade, 0, 100).Do("tap 90 225", "frames 10");
		for (int i = 0; i < 8; i++) play.Do(Next, "frames 30");
		play.Do(Centre, "frames 2", Yes, "frames 60");
		// The exchange takes 10 bucks for 1100 coins. The ticket pack then takes 40 more bucks for
		// 100 of item 11.
		Assert.Equal(1100, Player.Instance().Coins);
		Assert.Equal(90, Player.Instance().Bucks);
		for (int i = 0; i < 5; i++) play.Do(Next, "frames 30");
		Assert.Contains("image All-Spot Ticket x100", play.Screen());
		play.Do(Centre, "frames 2", Yes, "frames 60");
		Assert.Equal(100, Player.Instance().GetItemData(Player.Instance().FindItem(11)).Quantity);
		Assert.Equal(50, Player.Instance().Bucks);
	}

	[Fact]
	public void GearSalesSellWhatIsNotEquippedForItsWornPrice()
	{
		Play play = Store(GUIStatusDefine.eGUIHarborOption, 0, 0, delegate (Player p) { p.AddRod(1, false); p.AddLure(3, 4); });
		play.Do(Centre, "frames 2");
		// The first entry is the equipped rod, which opens no sale popup.
		Assert.DoesNotContain("popup", play.Screen());
		Player.Instance().GetRodData(1).CurDuration = 60;
		play.Do(Next, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(31), play.Screen());
		play.Do(Yes, "frames 60");
		Assert.Equal(1, Player.Instance().GetRodCount());
		// 250 * 0.4 * 0.5 truncates to 50 coins for the worn rod.
		Assert.Equal((int)(250 * 0.4f * 0.5f), Player.Instance().Coins);
		Assert.Contains("image Bamboo Rod", play.Screen());
		play.Do("tap 90 575", "frames 10", "tap 90 400", "frames 10", Next, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(39), play.Screen());
		play.Do(Down, Yes, "frames 60");
		Assert.Equal(1, Player.Instance().GetLureCount());
		// Selling all four lures removes their entry, at 13 coins each: 50 + 52 = 102.
		Assert.Equal(50 + 4 * 13, Player.Instance().Coins);
		Assert.Contains("image Lure 1", play.Screen());
	}

	[Fact]
	public void AfterASaleBothNeighboursOfTheShownEntryStayReachable()
	{
		Play play = Store(GUIStatusDefine.eGUIHarborOption, 0, 0, delegate (Player p)
		{
			for (int id = 1; id < 4; id++) { p.AddRod(id, false); p.AddLine(id, false); p.AddLure(id, 1); }
		});
		// Each sale is followed by a Next or Prev. The asserted image shows that the shortened
		// list still reaches that neighbour.
		play.Do(Next, "frames 30", Next, "frames 30", Centre, "frames 2", Yes, "frames 60", Next, "frames 30");
		Assert.Contains("image River Rod", play.Screen());
		play.Do("tap 90 575", "frames 10", Next, "frames 30", Centre, "frames 2", Yes, "frames 60", Prev, "frames 30");
		Assert.Contains("image Nylon 6lb", play.Screen());
		play.Do("tap 90 400", "frames 10", Next, "frames 30", Next, "frames 30", Centre, "frames 2", Yes, "frames 60", Next, "frames 30");
		Assert.Contains("image Lure 4", play.Screen());
	}

	[Fact]
	public void CoinRepairRefillsForCoinsAndSometimesShortensTheMaximum()
	{
		Play play = Store(GUIStatusDefine.eGUIHarborCredit, 100, 0, delegate (Player p) { p.GetRodData(0).CurDuration = 70; p.GetLineData(0).CurLength = 150; });
		play.Do(Centre, "frames 2");
		Assert.Contains(Play.Message(9), play.Screen());
		Assert.Contains("text \"Durability 70 (100)\"", play.Screen());
		// Seeds so that the 5-in-100 roll fails and the rod's maximum stays 100.
		SeedWhere(delegate { return !ExtRandom<int>.Chance(5, 100); });
		play.Do(Yes, "frames 60");
		Assert.Equal(100f, Player.Instance().GetRodData(0).CurDuration);
		// The rod repair costs 2 + 6 coins, leaving 92. A full rod then opens no popup.
		Assert.Equal(100 - (2 + 6), Player.Instance().Coins);
		play.Do(Centre, "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
		play.Do("tap 90 575", "frames 10", Centre, "frames 2");
		Assert.Contains("text \"Distance 150 (300)\"", play.Screen());
		// Seeds so that the 5-in-100 roll succeeds and Random.Range(1, 3), which returns 1 or 2,
		// returns 2.
		SeedWhere(delegate { return ExtRandom<int>.Chance(5, 100) && Random.Range(1, 3) == 2; });
		play.Do(Yes, "frames 60");
		LineData line = Player.Instance().GetLineData(0);
		// The maximum drops from 300 to 289 and the length is refilled to it, for 2 + 3 coins: 92
		// - 5 = 87.
		Assert.Equal(300 - 2 - 9, line.CurMaxLength);
		Assert.Equal(line.CurMaxLength, line.CurLength);
		Assert.Equal(92 - (2 + 3), Player.Instance().Coins);
	}
}
