/*
 * Drives a fishing session to the result screen and checks what the screen shows and what keeping
 * or releasing the fish does. Caught lands a fish through the FishingTests helpers and asserts the
 * Battle, Catch and Result states in turn. Pounds reads the weight counter from sprite UVs,
 * because the count-up is drawn rather than written as text. Tests that catch twice reuse one
 * Play, so the second catch starts from the player data the first one left.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ResultTests
{
	/// <summary>
	/// Reads the same state as FishingTests, so both classes assert against one game state.
	/// </summary>
	static GameState._State State { get { return FishingTests.State; } }

	/// <summary>Casts, hooks and reels in a fish with the rod lowered, to its result screen.</summary>
	public static Play Caught(Play play)
	{
		play.Do("tilt 0 -1 0", "frames 2");
		FishingTests.Hooked(play).Do("tilt 0 0 -1");
		// Winds at most 80 times while the fight lasts. A fish that never lands leaves the loop
		// and fails the Catch assertion instead of hanging.
		for (int i = 0; i < 80 && State == GameState._State.state_Battle; i++) play.Do(FishingTests.Wind(4));
		Assert.Equal(GameState._State.state_Catch, State);
		play.Do("frames 40");
		Assert.Equal(GameState._State.state_Result, State);
		return play;
	}

	static System.Collections.Generic.IList<Sprite> Digits()
	{
		// Returns the sprites of the first non-null manager named DigitSprites, or null when there
		// is none, which makes Pounds throw.
		foreach (RF_SpriteManager man in RF_SpriteManager.All)
			if (man != null && man.name == "DigitSprites") return man.Sprites;
		return null;
	}

	/// <summary>The whole pounds the weight digits show (blank digits end the number).</summary>
	static int Pounds()
	{
		var digits = Digits();
		RF_SpriteManager man = digits[0].manager;
		int pounds = 0;
		// Reads sprites 5 down to 0, so index 5 is the most significant digit. Each sprite is
		// compared with the UV that PixelCoordToUVCoord gives for (72 * d, 608), for d from 0 to
		// 9; a match appends d, and a sprite that matches none adds nothing. For example, sprites
		// 1 and 0 matching 1 and 2 give 1, then 12.
		for (int i = 5; i >= 0; i--)
			for (int d = 0; d < 10; d++)
				if (digits[i].lowerLeftUV.Equals(man.PixelCoordToUVCoord(72 * d, 608))) pounds = pounds * 10 + d;
		return pounds;
	}

	[Fact]
	public void TheResultShowsTheFishItsGradeAndBestAndCountsTheWeightUp()
	{
		Play play = Caught(FishingTests.Fishing());
		float size = GameData.Instance().FishSize;
		string screen = play.Screen();
		Assert.Contains("text \"Perch\"", screen);
		Assert.Contains(string.Format("text \"Grade : E\\nBest : {0:F2} LBS\"", size), screen);
		Assert.Contains("sprite UI_Button02", screen);
		// The counter reads 0 when the result appears and, thirty frames later, the whole part of
		// the size, so 3.7 shows as 3.
		Assert.Equal(0, Pounds());
		play.Do("frames 30");
		Assert.Equal((int)size, Pounds());
	}

	[Fact]
	public void AQuestCatchShowsTheQuestsProgressAndItsCompletion()
	{
		Play play = FishingTests.Fishing();
		// The quest is added before the catch so that this catch counts toward it, giving 1/1.
		Player.Instance().AddQuest(0);
		Caught(play);
		string screen = play.Screen();
		Assert.Contains("text \"Perch (1/1)\\nBest : ", screen);
		Assert.Contains("text \"Quest Completed.\\n\"", screen);
		Assert.True(GlobalData.Instance().IsQuestComplete(0));
	}

	[Fact]
	public void AFirstCatchMarksTheAlbumAndABiggerOneGivesABuckAndTheRecordBadge()
	{
		Play play = FishingTests.Fishing();
		string album = Path.Combine(play.DataPath, "album");
		// Deleting the album file first makes its existence afterwards prove that this catch saved
		// it.
		File.Delete(album);
		Caught(play).Do("frames 40");
		Assert.True(GlobalData.Instance().fishAlbum[0]);
		Assert.True(File.Exists(album));
		Assert.Contains("image NewFish ", play.Screen());
		Assert.Equal(0, Player.Instance().Bucks);
		float best = GameData.Instance().FishSize;

		// Releases the first fish and catches again on the same Play. That fish must be at least
		// 0.01 heavier, which earns one buck and sets the stored maximum for fish 0.
		Caught(play.Do("tap 455 70", "frames 30")).Do("frames 40");
		Assert.True(GameData.Instance().FishSize >= best + 0.01f);
		Assert.Equal(1, Player.Instance().Bucks);
		string screen = play.Screen();
		Assert.Contains("image NewRecord", screen);
		Assert.Contains("text \"You've got 1 Bucks.\"", screen);
		Assert.Equal(GameData.Instance().FishSize, Player.Instance().GetMaxSize(0));
	}

	[Fact]
	public void KeepNetsTheFishReleaseLetsItGoAndBothReturnToIdleWithExperienceSaved()
	{
		Play play = Caught(FishingTests.Fishing());
		string save = Path.Combine(play.DataPath, "data");
		File.Delete(save);
		// Pressing keep and releasing elsewhere does nothing, so the screen stays on the result.
		play.Do("down 185 70", "up 320 480", "frames 5");
		Assert.Equal(GameState._State.state_Result, State);
		play.Do("tap 185 70", "frames 5");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
		// Keeping gives 5 experience. The release below adds another 5, reaching 10, while the
		// fish count stays 1.
		Assert.Equal(5, Player.Instance().ExpPoint);
		Assert.True(File.Exists(save));
		Assert.DoesNotContain("UI_Button01", play.Screen());

		Caught(play).Do("tap 455 70", "frames 5");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
		Assert.Equal(10, Player.Instance().ExpPoint);
	}

	[Fact]
	public void TheNetBecomingFullOrAlreadyFullShowsItsMessageAndTheFishStaysOut()
	{
		Play play = Caught(FishingTests.Fishing());
		// With a limit of 1, keeping this fish fills the net and shows Message(40). The next catch
		// meets an already full net, shows Message(29) and is not added.
		Player.Instance().MaxFishNet = 1;
		play.Do("tap 185 70", "frames 5");
		Assert.Contains(Play.Message(40), play.Screen());
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
		play.Do("tap 450 80", "frames 5");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.DoesNotContain("popup", play.Screen());

		Caught(play).Do("tap 185 70", "frames 5");
		Assert.Contains(Play.Message(29), play.Screen());
		play.Do("tap 190 80", "frames 5");
		Assert.Equal(GameState._State.state_Idle, State);
		Assert.Equal(1, Player.Instance().GetTotalFishCount());
	}

	[Fact]
	public void AFishAboveTheTanksGradeIsNotKept()
	{
		Play play = new Play(seed: 1);
		Player player = Player.Instance();
		player.AddRod(15, false);
		player.SelectRod = 1;
		player.AddLine(17, false);
		player.SelectLine = 1;
		player.AddLure(10, 5);
		player.SelectLure = 1;
		player.FishingCount = 3;
		player.AddItem(0, 1);
		play.Do("frames 10", "tap 320 450", "frames 40", "tap 450 740", "frames 40", "tap 320 480", "frames 60");
		Caught(play);
		// This set-up yields a grade-2 fish, which keep refuses with Message(41), leaving the net
		// empty.
		Assert.Equal(2, GameData.Instance().FishLevel);
		play.Do("tap 185 70", "frames 5");
		Assert.Contains(Play.Message(41), play.Screen());
		Assert.Equal(0, player.GetTotalFishCount());
	}

	[Fact]
	public void EnoughExperienceRaisesTheLevelWithThePopupAndEnablesTheNextQuests()
	{
		Play play = Caught(FishingTests.Fishing());
		// 34 plus the 5 a release gives is 39, enough for level 1, which raises the popup and
		// enables quest 10.
		Player.Instance().ExpPoint = 34;
		Assert.False(GlobalData.Instance().GetQuestData(10).GetComponent<QuestData>().Enabled);
		play.Do("tap 455 70", "frames 5");
		Assert.Equal(GameState._State.state_PopuMsg, State);
		Assert.Equal(1, Player.Instance().Level);
		string screen = play.Screen();
		Assert.Contains(Play.Message(22), screen);
		Assert.Contains("image LevelMark", screen);
		Assert.True(GlobalData.Instance().GetQuestData(10).GetComponent<QuestData>().Enabled);
		play.Do("tap 450 80", "frames 5");
		Assert.Equal(GameState._State.state_Idle, State);
	}
}
