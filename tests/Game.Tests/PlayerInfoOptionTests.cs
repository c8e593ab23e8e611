// The player info and options frames (UIFrameProcess types 0 and 1).
using UnityEngine;
using Xunit;

/// <summary>
/// Frames are reached by taps, either through the map panels with Open or straight from the title
/// with Options.
/// </summary>
public class PlayerInfoOptionTests
{
	/// <summary>A frame opened from the map: the menu panel (550,80) or the store panel (550,280),
	/// then its row; shown once it has slid in.</summary>
	public static Play Open(int gui, Play play = null)
	{
		// Main, Option and Info sit on the menu panel, and every other GUI goes through the store
		// panel. The row is 730 for Main, 580 for Info or Trade, 430 for Option or HarborOption,
		// and 280 otherwise, so eGUIHarborCredit opens row 280 of the store panel.
		bool menu = gui == GUIStatusDefine.eGUIMain || gui == GUIStatusDefine.eGUIOption || gui == GUIStatusDefine.eGUIInfo;
		int row = gui == GUIStatusDefine.eGUIMain ? 730 : gui == GUIStatusDefine.eGUIInfo || gui == GUIStatusDefine.eGUITrade ? 580
			: gui == GUIStatusDefine.eGUIOption || gui == GUIStatusDefine.eGUIHarborOption ? 430 : 280;
		return (play ?? new Play()).Do("frames 10", "tap 320 450", "frames 40", menu ? "tap 550 80" : "tap 550 280", "frames 45",
			"tap 320 " + row, "frames 60");
	}

	/// <summary>
	/// A tap at 320,330 on the title opens the options frame without passing through the map.
	/// </summary>
	static Play Options() { return new Play().Do("frames 40", "tap 320 330", "frames 40"); }

	[Fact]
	public void PlayerInfoShowsNameLevelExperienceMoneyAndGear()
	{
		Play play = new Play();
		Player.Instance().Coins = 2345678;
		Player.Instance().Bucks = 12345;
		Player.Instance().ExpPoint = 200;
		Player.Instance().NextExpPoint = 255;
		string screen = Open(GUIStatusDefine.eGUIMain, play).Screen();
		foreach (string text in new[] { "NONAME", "2M", "12k", "52%" })
			Assert.Contains("text \"" + text + "\"", screen);
		RodData rod = Player.Instance().GetSelectRodData();
		LineData line = Player.Instance().GetSelectLineData();
		foreach (object stat in new object[] { rod.power, (int)rod.CurDuration, line.tension, line.CurLength })
			Assert.Contains("text \"" + stat + "\"", screen);
		Assert.Contains("sprite PlayerLevelIcon", screen);
	}

	[Fact]
	public void TappingTheNameOpensAFieldAndTypedTextBecomesTheName()
	{
		Play play = Open(GUIStatusDefine.eGUIMain).Do("tap 380 645", "frames 2");
		Assert.Contains("field \"NONAME\"", play.Screen());
		play.Do("tap 591 915", "frames 30", "type Bob the angler of the lake", "frames 2");
		// Typed text is cut to its first 15 characters, trailing space included.
		Assert.Equal("Bob the angler ", Player.Instance().CallName);
		string screen = play.Screen();
		Assert.Contains("text \"Bob the angler \"", screen);
		Assert.DoesNotContain("field", screen);
		play.Do("tap 591 915", "frames 60");
		Assert.Contains("image Title_Menu", play.Screen());
		// The restart shows that the name was saved without any save call in the test.
		play.Restart();
		Assert.Equal("Bob the angler ", Player.Instance().CallName);
	}

	[Fact]
	public void GaugesSetTheVolumesAndTheMusicFollows()
	{
		// The expected volumes fit a music gauge that starts at x 230 and is 280 pixels wide. A
		// release at 300 gives (300 - 230) / 280 = 0.25, and a later test's release at 230 gives
		// 0.
		Play play = Options().Do("down 510 676", "move 300 676", "up 300 676", "down 510 578", "move 400 578", "move 600 578", "up 600 578");
		GlobalData.Option option = GlobalData.Instance().option;
		Assert.Equal(0.25f, option.musicVolume, 2);
		// The playing background music takes the new volume at once.
		Assert.Equal(0.25f, GlobalData.Instance().BackMusic.volume, 2);
		Assert.True(GlobalData.Instance().BackMusic.isPlaying);
		Assert.Equal(170f / 280, option.soundVolume, 3);
		Assert.Contains("sprite MusicButton at 300,676", play.Screen());
	}

	[Fact]
	public void ReelButtonShowsTheReelWhichADragMovesAndADoubleTapResets()
	{
		Play play = Open(GUIStatusDefine.eGUIOption).Do("tap 384 403", "frames 2");
		string screen = play.Screen();
		Assert.Contains("image UIReel at 320,288", screen);
		Assert.Contains(GlobalData.Instance().textSetup.GetString(15), screen);
		Assert.DoesNotContain("sprite MusicGauge", screen);
		// A drag moves the reel to the release point and stores its position, without opening a
		// popup.
		play.Do("down 320 300", "move 200 100", "up 200 100", "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
		Assert.Contains("image UIReel at 200,100", play.Screen());
		Assert.Equal(-380f, GlobalData.Instance().option.reelPosY);
		// Two quick taps put the reel back at its default 320,288.
		play.Do("frames 20", "tap 300 300", "tap 300 300", "frames 2");
		Assert.Contains("image UIReel at 320,288", play.Screen());
		// The first tap at 591,915 hides the reel and brings the gauges back; a second tap closes
		// the frame to the menu panel.
		play.Do("frames 20", "tap 591 915", "frames 30");
		string back = play.Screen();
		Assert.DoesNotContain("UIReel", back);
		Assert.Contains("sprite MusicGauge", back);
		play.Do("tap 591 915", "frames 60");
		Assert.Contains("image Title_Menu", play.Screen());
	}

	[Fact]
	public void VibrationTogglesAndClosingSavesTheOptionsForTheNextStart()
	{
		// The vibration counter is static and keeps counting across tests, so only its increase is
		// asserted.
		int vibrations = iPhoneUtils.vibrations;
		Play play = Options().Do("tap 455 288", "frames 2");
		Assert.False(GlobalData.Instance().option.vibration);
		play.Do("down 510 676", "move 230 676", "up 230 676", "frames 20", "tap 384 403", "frames 20", "down 320 300", "move 320 500", "up 320 500", "frames 20");
		// Closing the frame saves the options without a save call: after the restart, music is 0,
		// vibration is off and the reel has its new y.
		play.Do("tap 591 915", "frames 2", "tap 591 915", "frames 40");
		Assert.Contains("sprite MenuOption", play.Screen());
		play = play.Restart();
		GlobalData.Option option = GlobalData.Instance().option;
		Assert.Equal(0f, option.musicVolume);
		Assert.False(option.vibration);
		Assert.Equal(20f, option.reelPosY);
		play.Do("frames 40", "tap 320 330", "frames 40", "tap 455 288", "frames 2");
		Assert.True(GlobalData.Instance().option.vibration);
		Assert.Equal(vibrations + 1, iPhoneUtils.vibrations);
	}
}
