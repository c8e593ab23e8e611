/*
 * Plays the map-select level through Play command strings (taps at screen coordinates, frame
 * counts, key presses, and presses and releases given apart) and checks the printed screen,
 * GlobalData's GUI and game status, Application.loadedLevel and the save file. Each test reaches
 * the map through Map(). Player state is changed directly between commands, so a case such as a
 * missing lure or an extra item needs no play to set it up. The tap strings use the marker and row
 * coordinates listed at the top of the class.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapSelectTests
{
	// Markers (host/Level2.cs): Spot1 170,700 · Spot2 450,740 · Spot4 480,460 · Spot5 300,260 ·
	// Store 550,280 · Harbor 90,280. Menu button 550,80; panel rows at y 730, 580, 430, 280.
	static Play Map() { return new Play().Do("frames 10", "tap 320 450", "frames 40"); }

	/// <summary>
	/// The map writes this file on arrival and a launch writes it again. Tests check that it
	/// exists, and delete it first when a later step must prove that it writes the file again.
	/// </summary>
	static string SavePath(Play play) { return Path.Combine(play.DataPath, "data"); }

	[Fact]
	public void StartOnTheTitleLoadsTheMapWhichSaves()
	{
		Play play = new Play().Do("frames 10");
		// Title frames alone write nothing; the file appears only once the map is reached.
		Assert.False(File.Exists(SavePath(play)));
		play.Do("tap 320 450", "frames 40");
		string screen = play.Screen();
		Assert.Contains("level 2", screen);
		foreach (string s in new[] { "image Spot1", "image Spot5", "image Store", "image Harbor", "sprite MenuButton", "music MapMusic" })
			Assert.Contains(s, screen);
		// The banner is absent on the bare map and shows only while a panel is open, as the menu
		// test checks.
		Assert.DoesNotContain("ad banner", screen);
		Assert.True(File.Exists(SavePath(play)));
	}

	[Fact]
	public void ASpotShowsItsInfoAndSideTapsBrowseWrapping()
	{
		Play play = Map().Do("tap 300 260", "frames 40");
		string screen = play.Screen();
		foreach (string s in new[] { "image FishNames_Marlin", "image Body", "sprite MapName", "sprite UI_Next" })
			Assert.Contains(s, screen);
		// A tap on the right side steps to the spot's next fish, Perch after Marlin; a tap on the
		// left steps back to Marlin.
		play.Do("tap 600 480", "frames 30");
		Assert.Contains("image FishNames_Perch", play.Screen());
		play.Do("tap 40 480", "frames 30");
		Assert.Contains("image FishNames_Marlin", play.Screen());
	}

	[Fact]
	public void NoLureOrAWornRodStopsTheLaunchAndTheButtonReturnsToTheMap()
	{
		Play play = Map();
		Player player = Player.Instance();
		// The starting kit holds five of lure 0, so removing five leaves the player with no lure.
		player.RemoveLure(0, 5);
		play.Do("tap 170 700", "frames 40", "tap 320 480", "frames 30");
		Assert.Contains(Play.Message(20), play.Screen());
		// The popup's button at 450,80 closes it and leaves the map with its menu button.
		play.Do("tap 450 80", "frames 30");
		string screen = play.Screen();
		Assert.DoesNotContain("popup", screen);
		Assert.Contains("sprite MenuButton", screen);
		player.AddLure(0, 5);
		player.SelectLure = 0;
		// With a lure back and selected, only the rod's duration blocks the launch: 0.5 here,
		// against the starting 100. Message 21 shows and the level stays 2.
		player.GetSelectRodData().CurDuration = 0.5f;
		play.Do("tap 170 700", "frames 40", "tap 320 480", "frames 30");
		Assert.Contains(Play.Message(21), play.Screen());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AGoodLaunchSpendsTheTicketSavesAndLoadsTheSpot()
	{
		// Without item 0, the Spot2 launch shows message 4 naming the ticket. After one item 0 is
		// added, the same taps load level 5 and leave none of it.
		Play play = Map().Do("tap 450 740", "frames 40", "tap 320 480", "frames 30");
		Assert.Contains(Play.Message(4), play.Screen());
		Assert.Contains("\"Sea Boat Ticket\"", play.Screen());
		play.Do("tap 450 80", "frames 30");
		Player.Instance().AddItem(0, 1);
		File.Delete(SavePath(play));
		play.Do("tap 450 740", "frames 40", "tap 320 480", "frames 60");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(0, Player.Instance().FindItem(0));
		Assert.True(File.Exists(SavePath(play)));
	}

	[Fact]
	public void TicketsGoBySpotAndTheAllSpotTicketIsSpentFirst()
	{
		Play play = Map();
		Player player = Player.Instance();
		// Item 1 alone does not open Spot5, which still asks for its own ticket. With item 11 also
		// held, Spot4 loads level 7, spends item 11 and keeps item 1.
		player.AddItem(1, 1);
		play.Do("tap 300 260", "frames 40", "tap 320 480", "frames 30");
		Assert.Contains("\"Icebreaker Ticket\"", play.Screen());
		play.Do("tap 450 80", "frames 30");
		player.AddItem(11, 1);
		play.Do("tap 480 460", "frames 40", "tap 320 480", "frames 60");
		Assert.Equal(7, Application.loadedLevel);
		Assert.NotEqual(0, player.FindItem(1));
		Assert.Equal(0, player.FindItem(11));
	}

	[Fact]
	public void MenuRowOpensItsFrameAndBackStepsOutToTheTitle()
	{
		Play play = Map().Do("tap 550 80", "frames 45");
		string screen = play.Screen();
		foreach (string s in new[] { "image Title_Menu", "sprite button3", "ad banner" })
			Assert.Contains(s, screen);
		// Row 730 of the menu panel opens the information frame. Escape then steps back one level
		// at a time: frame to panel, panel to bare map, map to level 1.
		play.Do("tap 320 730", "frames 60");
		Assert.Equal(GUIStatusDefine.eGUIMain, GlobalData.Instance().GuiStatus);
		Assert.Equal(GameStatusDefine.eGameUI, GlobalData.Instance().GameStatus);
		Assert.Contains("image Title_Information", play.Screen());
		play.Do("key Escape", "frames 60");
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		Assert.Contains("sprite button3", play.Screen());
		play.Do("key Escape", "frames 45");
		screen = play.Screen();
		Assert.Contains("sprite MenuButton", screen);
		Assert.DoesNotContain("button0", screen);
		Assert.DoesNotContain("ad banner", screen);
		play.Do("key Escape", "frames 5");
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Rows run top to bottom at y 730, 580, 430 and 280. The fish tank row shows no Title_ image.
	/// The harbor panel's row 430 is left out because it does nothing, as a later test shows.
	/// </summary>
	[Theory]
	[InlineData("550 280", 730, GUIStatusDefine.eGUIStore, "Title_BucksShop")]
	[InlineData("550 280", 580, GUIStatusDefine.eGUITrade, "Title_FishingStore")]
	[InlineData("550 280", 430, GUIStatusDefine.eGUIHarborOption, "Title_FishingStore")]
	[InlineData("550 280", 280, GUIStatusDefine.eGUIHarborCredit, "Title_FishingStore")]
	[InlineData("90 280", 730, GUIStatusDefine.eGUIHarbor, "Title_Harbor")]
	[InlineData("90 280", 580, GUIStatusDefine.eGUIQuest, "Title_Quest")]
	[InlineData("550 80", 580, GUIStatusDefine.eGUIInfo, "Title_Inventory")]
	[InlineData("550 80", 430, GUIStatusDefine.eGUIOption, "Title_Setting")]
	[InlineData("550 80", 280, GUIStatusDefine.eGUIFishTank, null)]
	public void EachPanelRowSetsItsScreen(string panel, int row, int gui, string title)
	{
		Play play = Map().Do("tap " + panel, "frames 45", "tap 320 " + row, "frames 45");
		Assert.Equal(gui, GlobalData.Instance().GuiStatus);
		Assert.Equal(GameStatusDefine.eGameUI, GlobalData.Instance().GameStatus);
		if (title != null) Assert.Contains("image " + title, play.Screen());
		else Assert.DoesNotContain("image Title_", play.Screen());
	}

	[Theory]
	[InlineData("550 280", 730, "Title_FishingStore", "sprite button3")]
	[InlineData("90 280", 730, "Title_Harbor", "sprite button1")]
	public void BackFromAScreenReopensThePanelItCameFrom(string panel, int row, string title, string button)
	{
		Play play = Map().Do("tap " + panel, "frames 45", "tap 320 " + row, "frames 60", "key Escape", "frames 60");
		string screen = play.Screen();
		Assert.Contains("image " + title, screen);
		Assert.Contains(button, screen);
		// The harbor panel has two rows, so its third button is not drawn.
		if (panel == "90 280") Assert.DoesNotContain("button2", screen);
	}

	[Fact]
	public void ARowActsOnlyWhenPressAndReleaseMeetAndTheHarborHasTwo()
	{
		// A press on one row with the release on another does nothing: the status stays idle and
		// the menu panel stays open.
		Play play = Map().Do("tap 550 80", "frames 45", "down 320 730", "up 320 580", "frames 30");
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		Assert.Contains("image Title_Menu", play.Screen());
		play.Do("key Escape", "frames 45", "tap 90 280", "frames 45", "tap 320 430", "frames 30");
		Assert.Equal(GameStatusDefine.eGameIdlle, GlobalData.Instance().GameStatus);
		Assert.Contains("image Title_Harbor", play.Screen());
	}

	[Fact]
	public void MarkersIgnoreTouchesWhileAScreenIsOver()
	{
		// With the information frame open, a tap on Spot5's coordinates opens no fish info, and
		// the GUI status stays on the frame.
		Play play = Map().Do("tap 550 80", "frames 45", "tap 320 730", "frames 60", "tap 300 260", "frames 40");
		Assert.DoesNotContain("FishNames_", play.Screen());
		Assert.Equal(GUIStatusDefine.eGUIMain, GlobalData.Instance().GuiStatus);
	}

	[Fact]
	public void TheFullVersionButtonOpensItsStorePage()
	{
		Play play = Map().Do("tap 320 35", "frames 2");
		// This button is checked through the host's output text, not through the screen.
		Assert.Contains("open url ", play.Output.ToString());
	}
}
