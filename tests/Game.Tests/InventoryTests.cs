// The inventory frame (UIFrameProcess type 6): browse, equip, lower a requirement, the
// pheromone, repair and upgrade for bucks.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the inventory frame. It is reached through PlayerInfoOptionTests.Open after Inventory
/// gives the player extra rods, a line, lures, pheromones and bucks. Tabs sit down the left at y
/// 750, 575, 400 and 225; Next, Prev and Centre browse and act on the shown entry, and Yes answers
/// question popups. Results are checked in Player and again after Restart reloads the save.
/// </summary>
public class InventoryTests
{
	const string Next = "tap 600 480", Prev = "tap 160 480", Centre = "tap 320 480", Yes = "tap 190 80";

	/// <summary>The inventory of a player who owns rods 0, 1 and 5 (rank 3), lines 0 and 2 (rank 1),
	/// lures 0 and 3, the fish tank and 2 pheromones, with the bucks given.</summary>
	static Play Inventory(int bucks = 100)
	{
		Play play = new Play();
		Player p = Player.Instance();
		p.AddRod(1, false);
		p.AddRod(5, false);
		p.AddLine(2, false);
		p.AddLure(3, 4);
		p.AddItem(7, 2);
		p.Bucks = bucks;
		return PlayerInfoOptionTests.Open(GUIStatusDefine.eGUIInfo, play);
	}

	[Fact]
	public void TabsBrowseWhatIsOwnedAndGreyWhatIsAboveTheLevel()
	{
		Play play = Inventory();
		Assert.Contains("image Bamboo Rod", play.Screen());
		play.Do(Next, "frames 30");
		Assert.Contains("image Willow Rod", play.Screen());
		Assert.DoesNotContain("image Disable", play.Screen());
		play.Do(Next, "frames 30");
		string screen = play.Screen();
		Assert.Contains("image Carbon Rod", screen);
		// The Carbon Rod is above the player's level, so it is greyed with Disable and offered for
		// Reduce.
		Assert.Contains("image Disable", screen);
		Assert.Contains("image Reduce", screen);
		play.Do(Prev, "frames 30", Prev, "frames 30");
		Assert.Contains("image Bamboo Rod", play.Screen());
		play.Do("tap 90 575", "frames 10", Next, "frames 30");
		Assert.Contains("image Nylon 4lb", play.Screen());
		Assert.Contains("image Reduce", play.Screen());
		play.Do("tap 90 400", "frames 10");
		Assert.Contains("image Lure 1", play.Screen());
		// The lure tab opens on the first lure, whose count reads 5.
		Assert.Contains("text \"5\"", play.Screen());
		play.Do("tap 90 225", "frames 10", Next, "frames 30");
		Assert.Contains("image Pheromone", play.Screen());
		Assert.Contains("text \"2\"", play.Screen());
	}

	[Fact]
	public void ACentreTapEquipsTheRodAndLureAndTheyAreSaved()
	{
		Play play = Inventory().Do(Next, "frames 30", Centre, "frames 2");
		Assert.Equal(1, Player.Instance().SelectRod);
		Assert.Contains("sprite Equiped", play.Screen());
		// Next from lure 0 reaches lure 3, which sits at index 1 and is named Lure 4.
		play.Do("tap 90 400", "frames 10", Next, "frames 30", Centre, "frames 2");
		Assert.Equal(1, Player.Instance().SelectLure);
		Assert.Equal("Lure 4", Player.Instance().GetSelectLureData().lurename);
		play.Do("tap 591 915", "frames 60").Restart();
		Assert.Equal("Willow Rod", Player.Instance().GetSelectRodData().rodname);
		Assert.Equal(1, Player.Instance().SelectLure);
	}

	[Fact]
	public void AGreyedEntryOffersALowerRequirementForBucksWhileTheyLast()
	{
		// With 50 bucks, Centre on the greyed Carbon Rod asks message 44. Back leaves both the
		// question and the frame open; Yes pays 42, lowers rank to 2 and leaves 8.
		Play play = Inventory(50).Do(Next, "frames 30", Next, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(44), play.Screen());
		play.Do("tap 591 915", "frames 30");
		Assert.Contains(Play.Message(44), play.Screen());
		Assert.Contains("image Title_Inventory", play.Screen());
		play.Do(Yes, "frames 60");
		Assert.Equal(2, Player.Instance().GetRodData(2).rank);
		Assert.Equal(8, Player.Instance().Bucks);
		Assert.Contains("text \"8\"", play.Screen());
		// A second try with only 8 bucks shows message 28, and the rank stays 2.
		play.Do(Centre, "frames 2", Yes, "frames 2");
		Assert.Contains(Play.Message(28), play.Screen());
		Assert.Equal(2, Player.Instance().GetRodData(2).rank);
		play.Do("tap 450 80", "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
	}

	[Fact]
	public void ThePheromoneIsForTheFishingScreenWhereItIsUsedOnceAtATime()
	{
		Play play = Inventory().Do("tap 90 225", "frames 10", Next, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(35), play.Screen());
		play.Do("tap 450 80", "frames 2", "tap 591 915", "frames 60");
		// The fishing screen's menu opens the inventory over its spot (UIMainMapLayOut).
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameBoat;
		GlobalData.Instance().GameStatus = GameStatusDefine.eGameUI;
		GlobalData.Instance().GuiStatus = GUIStatusDefine.eGUIInfo;
		UIFrameProcess.Instance().FrameStart();
		play.Do("frames 60", "tap 90 225", "frames 10", Next, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(36), play.Screen());
		// Yes uses one pheromone, leaving 1, and sets UsePeromon; another centre tap then shows
		// message 37 instead.
		play.Do(Yes, "frames 2");
		Assert.True(GameData.Instance().UsePeromon);
		Assert.Contains("text \"1\"", play.Screen());
		play.Do(Centre, "frames 2");
		Assert.Contains(Play.Message(37), play.Screen());
	}

	[Fact]
	public void RepairAndUpgradeChargeBucksUpToLevelFive()
	{
		Play play = Inventory();
		// Rod 0 worn to 70 costs 4 bucks to repair, taking 100 down to 96.
		Player.Instance().GetRodData(0).CurDuration = 70;
		// The rod's wear shows once its tab is drawn again.
		play.Do("tap 90 575", "frames 10", "tap 90 750", "frames 10", "down 455 327", "up 455 327", "frames 2");
		Assert.Contains(Play.Message(23), play.Screen());
		Assert.Contains("text \"4Bucks\"", play.Screen());
		play.Do(Yes, "frames 2");
		Assert.Equal(100f, Player.Instance().GetRodData(0).CurDuration);
		Assert.Equal(96, Player.Instance().Bucks);
		Assert.DoesNotContain("sprite RepairIcon", play.Screen());
		// The five upgrades cost 5, 7, 9, 11 and 13, which is 45 in all, so 96 becomes 51; no
		// upgrade icon is left after level 5.
		for (int level = 1; level <= 5; level++)
		{
			play.Do("down 535 327", "up 535 327", "frames 2");
			Assert.Contains("text \"Lv " + level + " -> Lv " + (level + 1) + "\"", play.Screen());
			play.Do(Yes, "frames 2");
		}
		RodData rod = Player.Instance().GetRodData(0);
		Assert.Equal(5, rod.UpgradeLevel);
		Assert.True(rod.power > 12);
		Assert.Contains("text \"" + rod.power + "\"", play.Screen());
		Assert.Equal(96 - 5 - 7 - 9 - 11 - 13, Player.Instance().Bucks);
		Assert.DoesNotContain("sprite UpgradeIcon", play.Screen());
		play.Restart();
		Assert.Equal(5, Player.Instance().GetRodData(0).UpgradeLevel);
		Assert.Equal(51, Player.Instance().Bucks);
	}

	[Fact]
	public void ARepairPressReleasedOffTheIconLeavesTheNextConfirmAlone()
	{
		Play play = Inventory();
		Player.Instance().GetRodData(0).CurDuration = 70;
		// The press starts on the repair icon but is released off it, so no repair question opens.
		// Prev wraps to the Carbon Rod, and the Yes answers its reduce question: 100 - 42 = 58.
		play.Do("tap 90 575", "frames 10", "tap 90 750", "frames 10", "down 455 327", "up 455 200", "frames 2", Prev, "frames 30", Centre, "frames 2");
		Assert.Contains(Play.Message(44), play.Screen());
		play.Do(Yes, "frames 60");
		Assert.Equal(2, Player.Instance().GetRodData(2).rank);
		Assert.Equal(100 - 42, Player.Instance().Bucks);
	}
}
