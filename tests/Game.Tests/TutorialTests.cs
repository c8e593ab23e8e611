// Tutorial hints (TutorialManager) and the equipment shop's help, as their callers use them.
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialManager Tutorial { get { return GlobalData.Instance().tutorial; } }

	[Fact]
	public void AHintSlidesInOnceAndHidesWhenTheCallerHidesIt()
	{
		Play play = new Play();
		Tutorial.ViewTutorial(TutorialManager.ePageType.eTP_MapSelect);
		play.Do("frames 40");
		Assert.Contains("sprite MessageBox00 at 271,677", play.Screen());
		Tutorial.HideTutorial();
		play.Do("frames 1");
		Assert.DoesNotContain("MessageBox", play.Screen());
		Assert.True(Tutorial.IsEnded(TutorialManager.ePageType.eTP_MapSelect));
		Tutorial.ViewTutorial(TutorialManager.ePageType.eTP_MapSelect);
		play.Do("frames 1");
		Assert.DoesNotContain("MessageBox", play.Screen());
	}

	[Fact]
	public void CastHintAnimatesTheDeviceAndPullHintSpinsTheReelMark()
	{
		Play play = new Play();
		Tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_CAST);
		Tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_PULLLURE);
		Sprite device = Find("Device"), spin = Find("Spin");
		Vector2 frame = device.lowerLeftUV;
		play.Do("frames 6");
		Assert.NotEqual(frame, device.lowerLeftUV);
		Assert.NotEqual(0, spin.clientTransform.eulerAngles.z);
		Assert.Contains("sprite Spin at 320,288", play.Screen());
		Tutorial.HideTutorial();
		play.Do("frames 1");
		string screen = play.Screen();
		Assert.DoesNotContain("Device", screen);
		Assert.DoesNotContain("Spin", screen);
		Assert.DoesNotContain("MessageBox", screen);
	}

	[Fact]
	public void EquipmentHelpShowsAtMostThreeTimesCountedAcrossRestarts()
	{
		Play play = new Play();
		string help = GlobalData.Instance().textSetup.GetString(45).Replace("\n", "\\n");
		Assert.True(Tutorial.ShowEquipHelp());
		play.Do("frames 1");
		Assert.Contains(help, play.Screen());
		Assert.False(Tutorial.CheckButton(new Vector3(190, 80, 0)));
		Assert.True(Tutorial.CheckButton(new Vector3(450, 80, 0)));
		Tutorial.CloseEquipHelp();
		play.Do("frames 1");
		Assert.DoesNotContain("popup", play.Screen());
		Assert.True(Tutorial.ShowEquipHelp());
		Tutorial.CloseEquipHelp();
		GlobalData.Instance().fileIO.DataSave();
		play = play.Restart();
		Assert.True(Tutorial.ShowEquipHelp());
		Tutorial.CloseEquipHelp();
		Assert.False(Tutorial.ShowEquipHelp());
		play.Do("frames 1");
		Assert.DoesNotContain(help, play.Screen());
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
