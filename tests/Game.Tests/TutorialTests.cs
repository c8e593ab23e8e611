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
		play = play.Restart().Do(ToMap, "frames 40");
		string screen = play.Screen();
		Assert.DoesNotContain("MessageBox00", screen);
		Assert.Contains("sprite MessageBox01 at 365,641", screen);
		Assert.Contains("sprite MessageBox02 at 441,227", screen);
		play = play.Restart().Do(ToMap, "frames 40");
		Assert.DoesNotContain("MessageBox", play.Screen());
	}

	[Fact]
	public void CastHintAnimatesTheDevicePullHintSpinsTheReelMarkAndNeitherShowsTwice()
	{
		Play play = new Play();
		Tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_CAST);
		Tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_PULLLURE);
		Sprite device = Find("Device"), spin = Find("Spin");
		Vector2 frame = device.lowerLeftUV;
		play.Do("frames 40");
		Assert.NotEqual(frame, device.lowerLeftUV);
		Assert.NotEqual(0, spin.clientTransform.eulerAngles.z);
		string screen = play.Screen();
		Assert.Contains("sprite MessageBox08 at 318,437", screen);
		Assert.Contains("sprite MessageBox09 at 318,552", screen);
		Assert.Contains("sprite Spin at 320,288", screen);
		Tutorial.HideTutorial();
		Tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_CAST);
		play.Do("frames 1");
		screen = play.Screen();
		Assert.DoesNotContain("Device", screen);
		Assert.DoesNotContain("Spin", screen);
		Assert.DoesNotContain("MessageBox", screen);
	}

	[Fact]
	public void EquipmentShopHelpShowsAtMostThreeTimesCountedAcrossRestarts()
	{
		string shop = "tap 320 580", close = "tap 450 80", back = "key Escape";
		Play play = new Play().Do(ToMap, "frames 40", "tap 550 280", "frames 45", shop, "frames 60");
		string help = GlobalData.Instance().textSetup.GetString(45).Replace("\n", "\\n");
		Assert.Contains(help, play.Screen());
		play.Do(back, "frames 60");
		Assert.Contains(help, play.Screen());
		play.Do(close, "frames 5");
		Assert.DoesNotContain("popup", play.Screen());
		play.Do(back, "frames 60", shop, "frames 60", close, "frames 5", back, "frames 60");
		play = play.Restart().Do(ToMap, "frames 40", "tap 550 280", "frames 45", shop, "frames 60");
		Assert.Contains(help, play.Screen());
		play.Do(close, "frames 5", back, "frames 60", shop, "frames 60");
		Assert.DoesNotContain("popup", play.Screen());
	}

	static Sprite Find(string name)
	{
		foreach (RF_SpriteManager man in RF_SpriteManager.All)
			if (man != null)
				foreach (Sprite s in man.Sprites)
					if (s.client != null && s.client.name == name) return s;
		return null;
	}
}
