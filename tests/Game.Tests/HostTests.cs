// The host: what a player reads off drawn numbers and unlabelled texts, and the keyboard.
using Xunit;

/// <summary>
/// Checks how Play.Screen describes what a player sees. Digit sprites read as the number they show,
/// icons and texts are tagged with what they mean, and keys typed with no field open go nowhere.
/// The trade screen is opened through PlayerInfoOptionTests.Open.
/// </summary>
public class HostTests
{
	[Fact]
	public void PricesAndQuantitiesReadAsDigitsAndTextsSayWhatTheyAre()
	{
		Play play = PlayerInfoOptionTests.Open(GUIStatusDefine.eGUITrade).Do("tap 450 80", "frames 2", "tap 600 480", "frames 30", "tap 600 480", "frames 30");
		string screen = play.Screen();
		Assert.Contains("sprite UIFontNum0 at 554,340 shows 0", screen);
		Assert.Contains("sprite UIFontNum1 at 444,340 shows 4", screen);
		Assert.Contains("sprite CoinIcon at 361,340 (coins)", screen);
		Assert.Contains("text \"50\" at 170,860 (Coins)", screen);
		play.Do("tap 90 400", "frames 10", "tap 320 480", "frames 2", "tap 459 410", "frames 2");
		Assert.Contains("sprite QuantityNum0 at 349,410 shows 2", play.Screen());
	}

	[Fact]
	public void TextTypedWithNoFieldOpenIsLost()
	{
		// The text is typed before any field opens, so the name field still reads NONAME.
		Play play = PlayerInfoOptionTests.Open(GUIStatusDefine.eGUIMain, new Play().Do("type Oops")).Do("tap 380 645", "frames 2");
		Assert.Contains("field \"NONAME\"", play.Screen());
	}
}
