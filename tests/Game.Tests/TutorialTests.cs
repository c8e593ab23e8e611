// Tutorial hints (TutorialManager) and the equipment shop's help, as their callers use them.
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialManager Tutorial { get { return GlobalData.Instance().tutorial; } }

	const string ToMap = "tap 320 450";

	[Fact]
	public void MapHintsShowOnceStaySeenAcrossRestartsAndHideWhenAPanelOpens()
	{
		Play play = new Play().Do(ToMap, "frames 40");
		Assert.Contains("sprite MessageBox00 at 271,677", play.Screen());
		play.Do("tap 550 80", "frames 45");
		Assert.DoesNotContain("MessageBox", play.Screen());
		// Each restart checks that the seen state was kept. Box 00 does not return, the next two
		// boxes show, and after a further restart none show.
		play = play.Restart().Do(ToMap, "frames 40");
		string screen = play.Screen();
		Assert.DoesNotContain("MessageBox00", screen);
		Assert.Contains("sprite MessageBox01 at 365,641", screen);
		Assert.Contains("sprite MessageBox02 at 441,227", screen);
		play = play.Restart().Do(ToMap, "frames 40");
		Assert.DoesNotContain("MessageBox", play.Screen());
	}

	[Fact]
	public void FishingHintsFollowTheCastPullFightLakeAndMenuOnceEach()
	{
		Play play = FishingTests.Fishing();
		Player.Instance().GetSelectLineData().tension = 3;
		Play.Find<LineManager>().SetLineType(0);
		Sprite device = Play.Sprite("Device"), spin = Play.Sprite("Spin");
		Vector2 frame = device.lowerLeftUV;
		play.Do("frames 40");
		// The Device sprite's frame changes within 40 frames, so it animates while its hint shows.
		Assert.NotEqual(frame, device.lowerLeftUV);
		Assert.Equal(new[] { "MessageBox08 at 319,437", "Device" }, Hints(play));
		play.Do("tilt 0 0 -1", "frames 100");
		Assert.Equal(new[] { "MessageBox09 at 269,552", "Spin at 320,288" }, Hints(play));
		Assert.NotEqual(0, spin.clientTransform.eulerAngles.z);
		FishingTests.Hooked(play).Do("frames 30");
		Assert.Equal(new[] { "MessageBox10 at 313,552" }, Hints(play));
		play.Do("tilt 0 -1 0");
		for (int i = 0; i < 10 && FishingTests.State == GameState._State.state_Battle; i++) play.Do(FishingTests.Wind(4));
		Assert.Empty(Hints(play));
		play.Do("frames 70", "tap 450 80", "frames 40");
		Assert.Equal(new[] { "MessageBox07 at 204,840" }, Hints(play));
		play.Do("tap 550 80", "frames 40");
		Assert.Equal(new[] { "MessageBox04 at 316,671" }, Hints(play));
		play.Do("key Escape", "frames 40", "tilt 0 0 -1", "frames 100");
		Assert.Equal(GameState._State.state_Lure, FishingTests.State);
		// Casting again after Escape reaches the Lure state with no hints, so each hint appeared
		// only once.
		Assert.Empty(Hints(play));
	}

	static string[] Hints(Play play)
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		// Keeps the screen lines for message boxes and for the Device and Spin sprites, dropping
		// the 7-character "sprite " prefix. A Device line is cut to "Device", so its position is
		// not compared; "sprite Spin at 320,288" becomes "Spin at 320,288".
		foreach (string line in play.Screen().Split('\n'))
			if (line.StartsWith("sprite MessageBox") || line.StartsWith("sprite Device") || line.StartsWith("sprite Spin"))
				list.Add(line.Substring(7).StartsWith("Device") ? "Device" : line.Substring(7));
		return list.ToArray();
	}

	[Fact]
	public void EquipmentShopHelpShowsAtMostThreeTimesCountedAcrossRestarts()
	{
		string shop = "tap 320 580", close = "tap 450 80", back = "key Escape";
		Play play = new Play().Do(ToMap, "frames 40", "tap 550 280", "frames 45", shop, "frames 60");
		// The screen text writes a newline as a backslash followed by n, so the help string is
		// converted the same way before it is searched for.
		string help = GlobalData.Instance().textSetup.GetString(45).Replace("\n", "\\n");
		Assert.Contains(help, play.Screen());
		play.Do(back, "frames 60");
		// After Escape the help is still on screen; the close tap is what removes it.
		Assert.Contains(help, play.Screen());
		play.Do(close, "frames 5");
		Assert.DoesNotContain("popup", play.Screen());
		// Opens the shop a second time. After the restart the third opening still shows the help
		// and the fourth shows none, so the count carries across the restart.
		play.Do(back, "frames 60", shop, "frames 60", close, "frames 5", back, "frames 60");
		play = play.Restart().Do(ToMap, "frames 40", "tap 550 280", "frames 45", shop, "frames 60");
		Assert.Contains(help, play.Screen());
		play.Do(close, "frames 5", back, "frames 60", shop, "frames 60");
		Assert.DoesNotContain("popup", play.Screen());
	}
}
