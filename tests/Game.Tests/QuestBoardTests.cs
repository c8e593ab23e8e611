/*
 * Tests the quest board opened from the harbor panel's second row. Open drives the title, map,
 * harbor panel and row, and then waits for the slide. Do splits a '|'-joined script so the shared
 * ScrollUp drag can come before later taps. Board(i) reads the live QuestBoardProcess and turns
 * board i's texture offset, mark and fish into a short string. Quests are set up through Player
 * and GlobalData before Open, and Restart with a second Open checks what was saved.
 */
using UnityEngine;
using Xunit;

public class QuestBoardTests
{
	/// <summary>
	/// In every test here, the detail buttons at y 66 are tapped only after this 100-pixel drag.
	/// </summary>
	const string ScrollUp = "down 320 300|move 320 350|move 320 400|up 320 400|frames 20";

	// Map select (host/Level2.cs): the harbor's second row opens the board.
	static Play Open(Play play)
	{
		return play.Do("frames 10", "tap 320 450", "frames 40", "tap 90 280", "frames 40", "tap 320 580", "frames 60");
	}

	static Play Do(Play play, string commands) { return play.Do(commands.Split('|')); }

	static QuestBoardProcess Boards() { return Play.Find<QuestBoardProcess>(); }

	// Kind (texture column 0-2), mark (0 new, 1 completed, -1 none) and whether the fish shows.
	static string Board(int i)
	{
		QuestBoardProcess b = Boards();
		GameObject mark = b.questMark[i];
		// A board offset of 1/3 times 3 rounds to kind 1, and a mark offset of 0.5 times 2 rounds
		// to mark 1. A hidden mark gives -1 and a hidden fish gives "-".
		return Mathf.RoundToInt(b.board[i].renderer.material.mainTextureOffset.x * 3) + " "
			+ (mark.activeSelf ? Mathf.RoundToInt(mark.renderer.material.mainTextureOffset.x * 2) : -1) + " "
			+ (b.questFish[i].activeSelf ? b.questFish[i].renderer.material.name : "-");
	}

	[Fact]
	public void TheBoardsSlideInWithTheEnabledQuestsAndADragScrollsThem()
	{
		Play play = Open(new Play());
		string screen = play.Screen();
		Assert.Contains("image QuestBoard0 at 320,730", screen);
		Assert.Contains("image QuestBoard1 at 32", screen);
		// A new game has quests 0-9 enabled and new, so the first boards show their fish with the
		// new mark.
		Assert.Equal("0 0 QuestFish0", Board(0));
		Assert.Equal("0 0 QuestFish2", Board(2));
		Do(play, ScrollUp);
		Assert.Contains("image QuestBoard0 at 320,88", play.Screen());
		Do(play, "down 320 400|move 320 380|up 320 380|frames 20");
		Assert.Contains("image QuestBoard0 at 320,72", play.Screen());
	}

	[Fact]
	public void ATapOnABoardOpensItsTitleWhatToCatchAndReward()
	{
		Play play = Open(new Play()).Do("tap 320 730", "frames 2");
		string screen = play.Screen();
		Assert.Contains("text \"Catch Perch\"", screen);
		Assert.Contains("text \"Catch 1\\nPerch\"", screen);
		Assert.Contains("text \"Coins : 50\\nBucks : 0\\nExp : 20\"", screen);
		Assert.Contains("image QuestInfoFish", screen);
	}

	[Fact]
	public void AcceptAddsTheQuestToThePlayersNoLongerNewAndSaved()
	{
		Play play = Open(new Play()).Do("tap 320 730", "frames 2");
		Do(play, ScrollUp + "|tap 260 66|frames 2");
		Assert.DoesNotContain("PopupBack", play.Screen());
		Assert.Equal(1, Player.Instance().GetQuestCount());
		Assert.Equal(0, Player.Instance().GetQuestID(0));
		// Accepting clears quest 0's new mark, while board 1 keeps its own.
		Assert.Equal("0 -1 QuestFish0", Board(0));
		Assert.Equal("0 0 QuestFish1", Board(1));
		play = Open(play.Restart());
		Assert.Equal(0, Player.Instance().GetQuestID(0));
		Assert.Equal("0 -1 QuestFish0", Board(0));
		Assert.Equal("0 0 QuestFish1", Board(1));
	}

	[Fact]
	public void CollectPaysTheRewardRaisesTheLevelLeavesTheListAndSaves()
	{
		Play play = new Play();
		Player player = Player.Instance();
		player.AddQuest(0);
		// CheckQuest with 2f meets quest 0, so its board shows the completed mark in yellow.
		player.CheckQuest(0, 2f);
		// The reward is 50 coins and 20 experience, so coins reach 50 + 50 = 100. Experience
		// reaches 30 + 20 = 50, which passes the starting 35 needed and makes the level 1.
		player.ExpPoint = 30;
		Open(play);
		Assert.Equal("0 1 QuestFish0", Board(0));
		Assert.Equal(Color.yellow, Boards().board[0].renderer.material.color);
		play.Do("tap 320 730", "frames 2");
		Do(play, ScrollUp + "|tap 260 66|frames 2");
		Assert.Equal(100, player.Coins);
		Assert.Equal(1, player.Level);
		Assert.Equal(0, player.GetQuestCount());
		Assert.Equal("0 0 QuestFish1", Board(0));
		play.Restart();
		Assert.Equal(100, Player.Instance().Coins);
		Assert.Equal(1, Player.Instance().Level);
		Assert.Equal(0, Player.Instance().GetQuestCount());
	}

	[Fact]
	public void BackWaitsForTheSlideAndTheDetailsThenClosesTheBoardToTheHarbor()
	{
		Play play = new Play().Do("frames 10", "tap 320 450", "frames 40", "tap 90 280", "frames 40", "tap 320 580", "frames 3");
		QuestSceneManager scene = Play.Find<QuestSceneManager>();
		// Escape is pressed while the boards still slide and again with a board's details open.
		// Neither press closes the scene; it closes only after the details are shut with 491,66.
		play.Do("key Escape", "frames 60", "tap 320 730", "frames 20", "key Escape", "frames 20");
		Assert.True(scene != null);
		Assert.Contains("PopupBack", play.Screen());
		Do(play, ScrollUp + "|tap 491 66|frames 2|key Escape|frames 60");
		// Unity's == reports a destroyed component as null, so this checks that the scene object
		// is gone.
		Assert.True(scene == null);
		string screen = play.Screen();
		Assert.DoesNotContain("QuestBoard", screen);
		Assert.Contains("image Title_Harbor", screen);
		Assert.Contains("sprite button1", screen);
	}

	[Fact]
	public void WeightAndSpotQuestsShowTheirKindWithoutAFish()
	{
		Play play = new Play();
		// With quests 0-9 no longer new, only two boards show: kinds 1 and 2, neither drawing a
		// fish, and the third board is hidden.
		for (int i = 0; i < 10; i++) GlobalData.Instance().SetQuestNew(i, false);
		GlobalData.Instance().SetQuestEnable(50, true);
		Open(play);
		Assert.Equal("1 0 -", Board(0));
		Assert.Equal("2 0 -", Board(1));
		Assert.False(Boards().board[2].gameObject.activeSelf);
		play.Do("tap 320 440", "frames 2");
		Assert.Contains("text \"Catch 3 fish at\\nSunny Beach\"", play.Screen());
		Assert.DoesNotContain("QuestInfoFish", play.Screen());
	}

	[Fact]
	public void WithThreeQuestsTakenOnlyTheyShowAndTheFirstButtonOfOneInProgressOnlyCloses()
	{
		Play play = new Play();
		for (int i = 3; i < 6; i++) Player.Instance().AddQuest(i);
		Open(play);
		Assert.Equal("0 -1 QuestFish3", Board(0));
		Assert.Equal("0 -1 QuestFish5", Board(2));
		// A short drag on a board does not open its details.
		Do(play, "down 320 730|move 320 760|up 320 760|frames 20");
		Assert.DoesNotContain("PopupBack", play.Screen());
		play.Do("tap 320 730", "frames 2");
		// For a quest already taken and still in progress, the button at 260,66 only closes the
		// details. No quest is added and coins stay at 50.
		Do(play, ScrollUp + "|tap 260 66|frames 2");
		Assert.DoesNotContain("PopupBack", play.Screen());
		Assert.Equal(3, Player.Instance().GetQuestCount());
		Assert.Equal(50, Player.Instance().Coins);
	}
}
