/*
 * Tests the fishing screen's buttons: back, the system menu with its four panels, gear equipped
 * through the inventory, and the pheromone bait button. Each test reaches the first spot through
 * FishingTests.Fishing or ToSpot, then reads the fishing state through the State shortcut and
 * GlobalData's game status. Going back is checked by the loaded level, by the GameState object
 * being gone, and by the save file being written again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FishingButtonsTests
{
	// Fishing screen (host/Level3.cs): back 591,915, menu 550,80, bait 90,80; menu rows at y 730
	// (player info), 580 (inventory), 430 (options), 280 (fish net).
	static GameState._State State { get { return FishingTests.State; } }

	[Fact]
	public void BackButtonOrKeyWhileIdleReturnsToTheMapAndSaves()
	{
		Play play = FishingTests.Fishing().Do("frames 30");
		string save = Path.Combine(play.DataPath, "data");
		// The save is deleted first, so its existence afterwards shows that going back wrote it.
		File.Delete(save);
		play.Do("tap 591 915", "frames 30");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		Assert.Null(Play.Find<GameState>());
		Assert.Contains("image Spot1", play.Screen());
		Assert.True(File.Exists(save));

		// The second part relaunches from the map and checks that Escape from idle fishing also
		// returns to level 2.
		play.Do("tap 170 700", "frames 40", "tap 320 480", "frames 60", "frames 30", "key Escape", "frames 30");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Null(Play.Find<GameState>());
	}

	[Fact]
	public void BackDoesNothingOnceTheLureIsOut()
	{
		// The full cast puts the lure out; the back button is hidden, and neither Escape nor a tap
		// where the button was leaves the Lure state on level 4.
		Play play = FishingTests.Fishing().Do("frames 30", "tilt 0 0 -1", "frames 100");
		Assert.DoesNotContain("BackButton", play.Screen());
		play.Do("key Escape", "frames 30", "tap 591 915", "frames 30");
		Assert.Equal(GameState._State.state_Lure, State);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void TheMenuOpensEachPanelBackReturnsToItAndClosingItReturnsToIdle()
	{
		Play play = FishingTests.Fishing();
		// One fish is added so the net panel can be checked for 1/1.
		Player.Instance().AddFish(1, 3.25f, 0);
		play.Do("frames 30", "tap 550 80", "frames 30");
		Assert.Equal(GameState._State.state_SystemMenu, State);
		Assert.Contains("image Title_Menu", play.Screen());
		foreach (string[] row in new[] { new[] { "730", "Title_Information" }, new[] { "580", "Title_Inventory" },
			new[] { "430", "Title_Setting" }, new[] { "280", "FishNetFrame" } })
		{
			play.Do("tap 320 " + row[0], "frames 40");
			Assert.Contains("image " + row[1], play.Screen());
			if (row[0] == "280") Assert.Contains("text \"1/1\"", play.Screen());
			// Back from each panel returns to the menu, whose button3 row shows again, with the
			// state still SystemMenu.
			play.Do("tap 591 915", "frames 40");
			string screen = play.Screen();
			Assert.Contains("sprite button3", screen);
			Assert.DoesNotContain("image " + row[1], screen);
			Assert.Equal(GameState._State.state_SystemMenu, State);
		}
		// Back from the menu itself returns to idle fishing with the boat status.
		play.Do("tap 591 915", "frames 40");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.Contains("sprite MenuButton", play.Screen());
		Assert.Equal(GameStatusDefine.eGameBoat, GlobalData.Instance().GameStatus);
	}

	[Fact]
	public void TheRodLureAndLineChosenInTheInventoryArePutOn()
	{
		Play play = new Play(seed: 1);
		Player player = Player.Instance();
		player.AddRod(1, false);
		player.AddLine(1, false);
		player.AddLure(3, 2);
		// The frame takes taps once it has slid in (about 42 frames); on each tab next, then the centre.
		FishingTests.ToSpot(play).Do("frames 30", "tap 550 80", "frames 30", "tap 320 580", "frames 60");
		Assert.Contains("image Title_Inventory", play.Screen());
		foreach (string tab in new[] { "tap 90 750", "tap 90 575", "tap 90 400" })
			play.Do(tab, "frames 10", "tap 600 480", "frames 30", "tap 320 480", "frames 2");
		play.Do("tap 591 915", "frames 40");
		GameData data = GameData.Instance();
		// These values come from the equipped rod and line once the frame is closed.
		Assert.Equal(16, data.PlayerPower);
		Assert.Equal(42, data.MaxTension);
		string screen = play.Screen();
		Assert.Contains("image LureModel3", screen);
		Assert.Contains("image rods1(Clone)", screen);
		Assert.DoesNotContain("image LureModel0", screen);
	}

	[Fact]
	public void TheBaitButtonShowsWithPheromoneAndATapMakesTheNextFishHeavier()
	{
		Play play = FishingTests.Fishing().Do("frames 30");
		// A player without pheromone sees no bait button.
		Assert.DoesNotContain("PeromonButton", play.Screen());

		play = new Play(seed: 1);
		// Item 7 is the pheromone, and one is given. The tap uses it up (count 0); the flag is
		// cleared once the next fish bites, and that fish is at least 1.1 times its species' base
		// size.
		Player.Instance().AddItem(7, 1);
		FishingTests.ToSpot(play).Do("frames 30");
		Assert.Contains("sprite PeromonButton at 90,80", play.Screen());
		play.Do("tap 90 80", "frames 2");
		Assert.True(GameData.Instance().UsePeromon);
		Assert.Equal(0, Player.Instance().FindItem(7));
		FishingTests.Hooked(play);
		Assert.False(GameData.Instance().UsePeromon);
		Assert.True(GameData.Instance().FishSize >= 1.1f * GameData.Instance().fishData.baseSize);
	}
}
