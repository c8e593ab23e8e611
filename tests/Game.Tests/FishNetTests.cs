/*
 * Tests the fish net, the album and the sales panel by filling the player's net directly, then
 * tapping through map select. Caught takes flat pairs of species id and size, adding each fish and
 * raising its best size as the result screen does. Open splits a panel string at '|' into the map
 * button and the panel row to tap. Size reads the shown size back from the digit sprites instead
 * of from text, so tests check float rounding as it is drawn. Saved state is checked with Restart,
 * which reloads the save.
 */
using UnityEngine;
using Xunit;

public class FishNetTests
{
	// Fish put in the net as the result screen does.
	static Play Caught(params float[] idSize)
	{
		Play play = new Play();
		// Arguments are read two at a time: the id, cast from float to int, then the size.
		for (int i = 0; i < idSize.Length; i += 2)
		{
			Player.Instance().AddFish((int)idSize[i], idSize[i + 1], 0);
			Player.Instance().SetMaxFishSize((int)idSize[i], idSize[i + 1]);
		}
		return play;
	}

	// Map select (host/Level2.cs): the menu button and the harbor open their panels, whose rows lie
	// at y 730, 580, 430, 280; the net is the menu's last row, the sales the harbor's first.
	const string Net = "550 80|320 280", Sales = "90 280|320 730";

	static Play Open(Play play, string panel)
	{
		string[] tap = panel.Split('|');
		// The frame waits let each panel slide in before the next tap; tap[0] is the map button
		// and tap[1] the row in the panel it opens.
		return play.Do("frames 10", "tap 320 450", "frames 40", "tap " + tap[0], "frames 40", "tap " + tap[1], "frames 60");
	}

	// The size as the digit sprites show it: whole digits, then the two decimals.
	static string Size()
	{
		string whole = "", dec = "";
		foreach (Sprite s in Play.Find<UIDigitObject>().spriteMan.Sprites)
		{
			// The digit comes from where the sprite's UV starts; in the whole-digit sprites
			// UIFontNum0 and UIFontNum1 a value of 10 or more is skipped.
			int d = Mathf.RoundToInt(s.lowerLeftUV.x * 1024 / 72);
			// Whole digits are prepended, so for 13.25 sprites listed as 3 then 1 give "13";
			// sprites scaled below 1 are the decimals, appended in list order.
			if (s.client.name == "UIFontNum0" || s.client.name == "UIFontNum1") { if (d < 10) whole = d + whole; }
			else if (s.clientTransform.localScale.x < 1) dec += d;
		}
		return whole + "." + dec;
	}

	[Fact]
	public void NetShowsEachKeptFishAndTheEdgesBrowseWrapping()
	{
		Play play = Open(Caught(0, 2.5f, 1, 13.25f), Net);
		string screen = play.Screen();
		Assert.Contains("text \"1/2\"", screen);
		Assert.Contains("text \"Perch\"", screen);
		Assert.Contains("Grade : E\\n\\nBest : 2.50 LBS", screen);
		Assert.DoesNotContain("LockMark", screen);
		Assert.Equal("2.50", Size());
		// Tap 600 480 is the next edge and 40 480 the previous; next from 2/2 wraps to 1/2 and
		// previous from 1/2 wraps to 2/2.
		play.Do("tap 600 480", "frames 40");
		Assert.Contains("text \"2/2\"", play.Screen());
		Assert.Contains("text \"Bluegill\"", play.Screen());
		Assert.Equal("13.25", Size());
		play.Do("tap 600 480", "frames 40");
		Assert.Contains("text \"1/2\"", play.Screen());
		play.Do("tap 40 480", "frames 40");
		Assert.Contains("text \"2/2\"", play.Screen());
	}

	[Fact]
	public void ASizeStoredJustBelowItsHundredthsShowsThemWhole()
	{
		// 2.3f is stored slightly under 2.3, so cutting to hundredths would give 2.29; the drawn
		// size must read 2.30.
		Open(Caught(0, 2.3f), Net);
		Assert.Equal("2.30", Size());
	}

	[Fact]
	public void ACentreTapLocksTheFishAndTheLockIsKeptAfterSaveAndLoad()
	{
		Play play = Open(Caught(0, 2.5f, 1, 3.25f), Net);
		// A centre tap toggles the lock on the shown fish; after the restart only fish 0 is still
		// locked, and a second tap unlocks it.
		play.Do("tap 320 480", "frames 2");
		Assert.Contains("image LockMark", play.Screen());
		play.Do("key Escape", "frames 40");
		Assert.Contains("image Title_Menu", play.Screen());
		Assert.DoesNotContain("FishNetFrame", play.Screen());
		play = Open(play.Restart(), Net);
		Assert.True(Player.Instance().GetAllFishData()[0].Lock);
		Assert.False(Player.Instance().GetAllFishData()[1].Lock);
		Assert.Contains("image LockMark", play.Screen());
		play.Do("tap 320 480", "frames 2");
		Assert.DoesNotContain("LockMark", play.Screen());
		Assert.False(Player.Instance().GetAllFishData()[0].Lock);
	}

	[Fact]
	public void AlbumListsAll56SpeciesTheUncaughtAsUnknownAndBackReturnsToTheTitle()
	{
		Play play = new Play();
		// Only species 1 is marked in the album, so entry 1/56 (species 0) reads UNKNOWN and 2/56
		// reads Bluegill.
		GlobalData.Instance().fishAlbum[1] = true;
		play.Do("frames 10", "tap 320 90", "frames 5");
		string screen = play.Screen();
		Assert.Contains("text \"1/56\"", screen);
		Assert.Contains("text \"UNKNOWN\"", screen);
		Assert.Contains("text \"Unknown fish\"", screen);
		play.Do("tap 600 480", "frames 40");
		Assert.Contains("text \"2/56\"", play.Screen());
		Assert.Contains("text \"Bluegill\"", play.Screen());
		Assert.Contains("Grade : E", play.Screen());
		// Two previous taps from 2/56 wrap to 56/56, and the centre tap there draws no lock mark.
		play.Do("tap 40 480", "frames 40", "tap 40 480", "frames 40", "tap 320 480", "frames 2");
		Assert.Contains("text \"56/56\"", play.Screen());
		Assert.DoesNotContain("LockMark", play.Screen());
		play.Do("tap 591 915", "frames 40");
		Assert.Contains("sprite MenuStart", play.Screen());
		Assert.DoesNotContain("FishNetFrame", play.Screen());
	}

	[Fact]
	public void SalesSellEveryUnlockedFishForSizeTimesPriceRatioKeepTheLockedAndSave()
	{
		// Three fish: species 0 at 2.5 (locked next), species 8 at 4.5 and species 0 at 1.5. The
		// two unlocked fish price at 7 together, so 50 starting coins become 57 and only the 2.5
		// fish is left.
		Play play = Caught(0, 2.5f, 8, 4.5f, 0, 1.5f);
		Player.Instance().SetLockFish(0);
		play = Open(play, Sales);
		string screen = play.Screen();
		Assert.Contains("text \"Fish : 2\"", screen);
		Assert.Contains("text \"Price : 7\"", screen);
		Assert.Contains("text \"Coins : 50\"", screen);
		play.Do("tap 320 280", "frames 2");
		Assert.Contains("text \"Fish : 0\"", play.Screen());
		Assert.Contains("text \"Coins : 57\"", play.Screen());
		play.Restart();
		Assert.Equal(57, Player.Instance().Coins);
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
		Assert.Equal(2.5f, Player.Instance().GetAllFishData()[0].Size);
	}

	[Fact]
	public void AnEmptyNetReadsNoughtAndIgnoresTaps()
	{
		// With an empty net every browse and centre tap is ignored, the counter reads 0/0 and no
		// fish body is drawn.
		Play play = Open(new Play(), Net);
		play.Do("tap 600 480", "frames 40", "tap 40 480", "frames 40", "tap 320 480", "frames 2");
		string screen = play.Screen();
		Assert.Contains("text \"0/0\"", screen);
		Assert.DoesNotContain("LockMark", screen);
		Assert.DoesNotContain("image Body", screen);
	}

	[Fact]
	public void ASingleFishBrowsesOntoItselfBothWays()
	{
		Play play = Open(Caught(1, 3.25f), Net);
		// With one fish, both the previous and the next tap land back on 1/1.
		play.Do("tap 40 480", "frames 40", "tap 600 480", "frames 40");
		string screen = play.Screen();
		Assert.Contains("text \"1/1\"", screen);
		Assert.Contains("text \"Bluegill\"", screen);
		Assert.Contains("image Body", screen);
	}

	[Fact]
	public void SalesStayWhileSlidingInSellNothingWhenAllAreLockedAndBackReturnsToTheHarbor()
	{
		Play play = Caught(0, 2.5f);
		Player.Instance().SetLockFish(0);
		// Only two frames after the tap the sales frame is still sliding in, so HideUIFrame
		// returns false and the frame stays open.
		play.Do("frames 10", "tap 320 450", "frames 40", "tap 90 280", "frames 40", "tap 320 730", "frames 2");
		Assert.False(UIFrameProcess.Instance().HideUIFrame());
		// The Escape in the same slide is ignored as well, so 40 frames later the sell tap still
		// reaches the panel; the only fish is locked, so nothing sells and coins stay at 50.
		play.Do("key Escape", "frames 40", "tap 320 280", "frames 2");
		Assert.Contains("text \"Fish : 0\"", play.Screen());
		Assert.Equal(50, Player.Instance().Coins);
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
		play.Do("key Escape", "frames 40");
		Assert.DoesNotContain("Fish :", play.Screen());
		Assert.Contains("image Title_Harbor", play.Screen());
	}
}
