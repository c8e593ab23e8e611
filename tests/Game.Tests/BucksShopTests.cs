// The bucks shop (UIFrameProcess type 3, UIBucksShop) with the billing stand-in.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the bucks shop through Play commands. OpenShop goes from the title to the map, opens the
/// store panel and taps its first row; each test then taps one of the four pack rows and answers
/// the question popup with Yes or No. Purchases go through BillingManager, whose static TestPays
/// flag decides whether a charge succeeds. The bucks are read from Player before and after a
/// purchase, and after Restart reloads the save.
/// </summary>
public class BucksShopTests
{
	const string Yes = "tap 190 80", No = "tap 450 80";
	static readonly string[] Packs = { "tap 320 730", "tap 320 570", "tap 320 410", "tap 320 250" };

	/// <summary>A new game on the map with the store panel's first row, the bucks shop, open.</summary>
	static Play OpenShop()
	{
		return new Play().Do("frames 10", "tap 320 450", "frames 40", "tap 550 280", "frames 45", "tap 320 730", "frames 60");
	}

	[Fact]
	public void FourPacksShowAndNoClosesTheQuestion()
	{
		Play play = OpenShop();
		for (int i = 0; i < 4; i++)
			Assert.Contains("sprite MenuButton0" + i + " at 3", play.Screen());
		play.Do(Packs[2], "frames 2");
		Assert.Contains(Play.Message(51), play.Screen());
		play.Do(No, "frames 2");
		string screen = play.Screen();
		Assert.DoesNotContain("popup", screen);
		Assert.Contains("sprite MenuButton02", screen);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndKeepsTheBucks()
	{
		Play play = OpenShop();
		int bucks = Player.Instance().Bucks;
		play.Do(Packs[0], "frames 2", Yes);
		Assert.Contains(Play.Message(32), play.Screen());
		play.Do("frames 3");
		Assert.Contains(Play.Message(34), play.Screen());
		Assert.Equal(2, BillingManager.instnace.BillingResult);
		Assert.Equal(bucks, Player.Instance().Bucks);
		play.Do("tap 320 480", "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
	}

	[Fact]
	public void PaidPurchaseAddsThePacksBucksAndSavesThem()
	{
		Play play = OpenShop();
		int bucks = Player.Instance().Bucks;
		BillingManager.TestPays = true;
		// The flag is static, so it is cleared in finally; otherwise a failed step would leave
		// later tests paying.
		try { play.Do(Packs[3], "frames 2", Yes, "frames 3"); }
		finally { BillingManager.TestPays = false; }
		Assert.Contains(Play.Message(33), play.Screen());
		// Packs[3], the row at y 250, adds 1600 bucks, and the same sum must still be there after
		// the restart.
		Assert.Equal(bucks + 1600, Player.Instance().Bucks);
		play.Restart();
		Assert.Equal(bucks + 1600, Player.Instance().Bucks);
	}

	[Fact]
	public void ReleasingOnAnotherPackAsksNothing()
	{
		// The press lands on the first pack and the release on the second, and no question opens.
		Play play = OpenShop().Do("down 320 730", "move 320 570", "up 320 570", "frames 2");
		Assert.DoesNotContain("popup", play.Screen());
	}

	[Fact]
	public void TheShopWontCloseWhileAQuestionIsOpen()
	{
		// Escape while a question is open leaves the shop title showing; only after No does Escape
		// close the shop back to the store panel.
		Play play = OpenShop().Do(Packs[1], "frames 2", "key Escape", "frames 60");
		Assert.Contains("image Title_BucksShop", play.Screen());
		play.Do(No, "frames 2", "key Escape", "frames 60");
		string screen = play.Screen();
		Assert.DoesNotContain("MenuButton0", screen);
		Assert.Contains("image Title_FishingStore", screen);
		Assert.False(UIFrameProcess.Instance().bucksShop.gameObject.activeSelf);
	}
}
