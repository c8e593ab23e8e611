/*
 * Boots the game through Play and checks the title menu. The tests cover its buttons, their
 * press-and-release behaviour, the swiped help pages, the back-key quit dialog, and two icons
 * whose taps leave the screen and the output unchanged.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void BootShowsTheTitleMenu()
	{
		Play play = new Play();
		string screen = play.Screen();
		Assert.Contains("level 1", screen);
		foreach (string button in new[] { "MenuStart", "MenuOption", "MenuHelp", "MenuFishAlbum" })
			Assert.Contains("sprite " + button, screen);
		Assert.True(GlobalData.Instance().fileIO != null);
		Assert.Null(GameObject.Find("Logo"));
	}

	[Fact]
	public void AButtonHighlightsOnDownAndActsOnRelease()
	{
		Play play = new Play();
		Sprite help = Play.Sprite("MenuHelp");
		Vector2 normal = help.lowerLeftUV;
		play.Do("down 320 210");
		// Pressing changes the button's UV frame without acting. Only the release restores the
		// frame and opens help.
		Assert.NotEqual(normal, help.lowerLeftUV);
		Assert.DoesNotContain("HowToPage1", play.Screen());
		play.Do("up 320 210", "frames 10");
		Assert.Equal(normal, help.lowerLeftUV);
		Assert.Contains("image HowToPage1", play.Screen());
	}

	[Fact]
	public void HelpPagesSnapToTheNextAndPreviousPageAndBackReturnsOnPageOne()
	{
		Play play = new Play().Do("tap 320 210", "frames 10");
		// A leftward drag snaps to page 2, and a rightward drag snaps back to page 1.
		play.Do("down 500 480", "move 300 480", "up 300 480", "frames 30");
		Assert.Contains("image HowToPage2", play.Screen());
		play.Do("down 200 480", "move 500 480", "up 500 480", "frames 30");
		Assert.Contains("image HowToPage1", play.Screen());
		play.Do("down 500 480", "move 300 480", "up 300 480", "frames 30", "tap 591 915", "frames 40");
		string screen = play.Screen();
		Assert.Contains("sprite MenuStart", screen);
		Assert.DoesNotContain("HowToPage", screen);
		// Help was left from page 2, yet reopening it starts on page 1 again.
		play.Do("tap 320 210", "frames 10");
		Assert.Contains("image HowToPage1", play.Screen());
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting()
	{
		Play play = new Play().Do("key Escape", "frames 2");
		string screen = play.Screen();
		Assert.Contains(GlobalData.Instance().textSetup.GetString(48), screen);
		// Dismissing the dialog leaves Host.Quit false; confirming it after the second Escape sets
		// it.
		play.Do("tap 450 80", "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
		Assert.False(play.Host.Quit);
		play.Do("frames 20", "key Escape", "frames 2", "tap 190 80");
		Assert.True(play.Host.Quit);
	}

	[Fact]
	public void FacebookAndPromotionIconsDoNothingOffAndroid()
	{
		Play play = new Play().Do("frames 40");
		string before = play.Screen();
		play.Do("tap 70 900", "tap 570 900", "frames 2");
		Assert.Equal(before, play.Screen());
		Assert.Equal("", play.Output.ToString());
	}
}
