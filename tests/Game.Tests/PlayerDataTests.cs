// Player data: the catalogues, a new game's starting kit, and save and load through FileIO.
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each save test builds a state and records it as Describe() text. It then saves, boots again on
/// the same data path with Restart, and compares the text exactly; any value Describe leaves out
/// gets its own assert.
/// </summary>
public class PlayerDataTests
{
	[Fact]
	public void AFirstStartGivesTheStartingKitAndASaveKeepsIt()
	{
		Play play = new Play();
		Assert.Contains("screen: level 1", play.Screen());
		string kit = Describe();
		Assert.StartsWith("NONAME lv0 exp0/35 coins50 bucks0 net10 sel0,0,0 fishing0\nrod 0 100/100 up0 power10 rank0\n"
			+ "line 0 300/300 up0 tension30 rank0\nlure 0 x5 level0\nitem 3 x0 level0\n", kit.Replace("\r", ""));
		// Quests 0-9 and 65 are enabled, all are new.
		string flags = string.Concat(Enumerable.Range(0, 70).Select(i => i < 10 || i == 65 ? "EN- " : "-N- "));
		// Each quest adds four characters (enabled, new and completed flags, then a space), in the
		// same form that Describe writes.
		Assert.Contains(flags, kit);
		// Nothing is written at the title: the map (level 2) saves on arrival, as it does here.
		Assert.False(File.Exists(Path.Combine(play.DataPath, "data")));
		// The save is called directly, because at the title nothing writes the file.
		GlobalData.Instance().fileIO.DataSave();

		play.Restart();
		Assert.Equal(kit, Describe());
	}

	[Fact]
	public void ARestartLoadsBackEverythingSaved()
	{
		Play play = new Play();
		Player p = Player.Instance();
		GlobalData g = GlobalData.Instance();
		// A name with non-ASCII letters checks that the name comes back unchanged through the
		// save.
		p.CallName = "Söderström the angler";
		p.Level = 3; p.ExpPoint = 300; p.NextExpPoint = 660; p.Coins = 1234; p.Bucks = 56;
		p.FishTankUpgrade();
		// The true flag makes the rod S class, which Describe prints as " S". Two Upgrade calls
		// then give up2, as the expected "rod 14 371/37.5 S up2" shows.
		p.AddRod(14, true);
		p.GetRodData(1).Upgrade(); p.GetRodData(1).Upgrade();
		p.GetRodData(1).CurDuration = 37.5f; p.GetRodData(1).CurMaxDuration = 371;
		p.GetRodData(0).rank = 2;
		p.SelectRod = 1;
		p.AddLine(16, false);
		p.GetLineData(1).Upgrade();
		p.GetLineData(0).CurLength = 120.25f; p.GetLineData(0).CurMaxLength = 280;
		p.AddLure(28, 7); p.GetLureData(1).level = 3; p.SelectLure = 1;
		p.AddItem(0, 4); p.AddItem(11, 30); p.AddItem(7, 2);
		p.AddFish(5, 3.25f, 0); p.AddFish(12, 20.5f, 0); p.AddFish(5, 4.5f, 0);
		p.SetLockFish(1);
		p.SetMaxFishSize(5, 4.5f); p.SetMaxFishSize(53, 99.75f);
		p.AddQuest(0); p.AddQuest(65);
		p.GetQuestData(0).CurCount = 1; p.GetQuestData(1).Progressed = true; p.GetQuestData(1).CurCount = 2;
		g.SetQuestEnable(12, true); g.SetQuestComplete(50); g.SetQuestNew(3, false);
		p.FishingCount = 4;
		g.tutorial.tutorialLevel[0] = g.tutorial.tutorialLevel[4] = g.tutorial.tutorialLevel[10] = true;
		g.tutorial.HelpEquipCount = 2;
		string saved = Describe();
		Assert.Contains("rod 14 371/37.5 S up2", saved);
		g.fileIO.DataSave();

		play.Restart();
		Assert.Equal(saved, Describe());
		// Describe does not include the fish tank level, so the single FishTankUpgrade is checked
		// separately as level 1.
		Assert.Equal(1, Player.Instance().fishTankLevel);
	}

	[Fact]
	public void OptionsAndTheAlbumAreSavedAndLoadedBack()
	{
		Play play = new Play();
		GlobalData g = GlobalData.Instance();
		g.option.musicVolume = 0.25f; g.option.soundVolume = 0.5f; g.option.reelPosX = 40; g.option.reelPosY = -150;
		g.option.vibration = false; g.option.writeReview = true;
		g.fishAlbum[3] = g.fishAlbum[49] = g.fishAlbum[52] = true;
		Player.Instance().SetMaxFishSize(55, 80.5f);
		g.fileIO.OptionSave();
		g.fileIO.AlbumSave();
		g.fileIO.UpdateDataSave();
		// A raw file goes beside the others, whatever was saved before, and loads back.
		g.fileIO.FileSave("raw", new byte[] { 1, 2, 3 }, 3);
		byte[] raw = new byte[3];
		g.fileIO.FileLoad("raw", ref raw, 3);
		Assert.Equal(new byte[] { 1, 2, 3 }, raw);
		Assert.True(File.Exists(Path.Combine(play.DataPath, "raw")));

		play.Restart();
		g = GlobalData.Instance();
		Assert.Equal("0.25 0.5 40 -150 False True", g.option.musicVolume + " " + g.option.soundVolume + " " + g.option.reelPosX + " "
			+ g.option.reelPosY + " " + g.option.vibration + " " + g.option.writeReview);
		// Album ids 0-49 come back with the album save: 3 and 49 are set, and 52 is not checked
		// here.
		for (int i = 0; i < 50; i++)
			Assert.Equal(i == 3 || i == 49, g.fishAlbum[i]);
		// Fish 50-55 came with an update: their album marks and best sizes live in UpdateData.
		Assert.True(g.fileIO.UpdateDataLoad());
		Assert.True(g.fishAlbum[52]);
		Assert.Equal(80.5f, Player.Instance().GetMaxSize(55));
	}

	[Fact]
	public void WithNoSaveFileDataLoadAnswersFalseAndANewGameStarts()
	{
		Play play = new Play();
		Assert.False(GlobalData.Instance().fileIO.DataLoad());
		Player.Instance().Coins = 999;
		Player.Instance().AddRod(3, false);
		GlobalData.Instance().fileIO.DataSave();
		// Saving and then deleting the file means the restart finds no save and starts a new game:
		// 50 coins and one rod, not 999 coins and two rods.
		File.Delete(Path.Combine(play.DataPath, "data"));

		play.Restart();
		Player p = Player.Instance();
		Assert.Equal(50, p.Coins);
		Assert.Equal(1, p.GetRodCount());
	}

	[Fact]
	public void TheSelectedCatalogueEntryIsKeptUntilDeletedOrReselected()
	{
		Play play = new Play();
		ObjectSetup rods = GlobalData.Instance().rodObject;
		rods.SelectedIndex = 2;
		GameObject rod = rods.GetObject();
		// The same index returns the same object until the selection changes. A new index returns
		// another object, here rod id 5.
		Assert.Same(rod, rods.GetObject());
		rods.SelectedIndex = 5;
		GameObject other = rods.GetObject();
		Assert.Equal(5, other.GetComponent<RodData>().id);
		rods.DeleteObject();
		play.Do("frames 1");
		// The deleted objects compare equal to null only after a frame has run.
		Assert.True(rod == null && other == null);
		// After the delete, GetObject still answers for the selected index 5. An index one past
		// the end gives null.
		Assert.Equal(5, rods.GetObject().GetComponent<RodData>().id);
		Assert.Null(rods.GetObject(rods.ObjectCount));
	}

	[Fact]
	public void UpgradesAndTheSClassRaiseStrengthAndABucksRepairMakesGearNew()
	{
		new Play();
		Player p = Player.Instance();
		GameObject shop = GlobalData.Instance().rodObject.GetObject(4);
		// Rod 4's catalogue entry has a duration of 180, which SetMaxDuration restores later in
		// this test.
		Assert.Equal(180, shop.GetComponent<RodData>().CurDuration);
		p.AddRod(4, true);
		RodData rod = p.GetRodData(1);
		Assert.Equal(40.8f, rod.power);
		rod.Upgrade();
		// One Upgrade raises power by 2, from 40.8 to 42.8.
		Assert.Equal(42.8f, rod.power);
		rod.CurMaxDuration = 160; rod.CurDuration = 3;
		rod.SetMaxDuration();
		// SetMaxDuration sets both the maximum and the current value to the catalogue's 180,
		// overwriting 160 and 3.
		Assert.Equal(new[] { 180f, 180f }, new[] { rod.CurMaxDuration, rod.CurDuration });
		LineData line = p.GetLineData(0);
		line.SetUpgradeLevel(2);
		Assert.Equal(33.1f, line.tension);
		line.CurMaxLength = 250; line.CurLength = 10;
		line.SetMaxLength();
		// SetMaxLength does the same for length: 250 and 10 both become the catalogue's 300.
		Assert.Equal(new[] { 300f, 300f }, new[] { line.CurMaxLength, line.CurLength });
	}

	[Fact]
	public void TheCataloguesHoldWhatTheCodeReadsFromThem()
	{
		new Play();
		GlobalData g = GlobalData.Instance();
		for (int i = 0; i < g.rodObject.ObjectCount; i++)
		{
			RodData r = g.rodObject.GetObject(i).GetComponent<RodData>();
			// Rods below id 13 are priced in coins only and the rest in bucks only. Lines split
			// the same way at 15, and lures at 28.
			Assert.True(i == r.id && (r.id < 13 ? r.coins > 0 && r.bucks == 0 : r.coins == 0 && r.bucks > 0));
		}
		for (int i = 0; i < g.lineObject.ObjectCount; i++)
		{
			LineData l = g.lineObject.GetObject(i).GetComponent<LineData>();
			Assert.True(i == l.id && (l.id < 15 ? l.coins > 0 && l.bucks == 0 : l.coins == 0 && l.bucks > 0));
		}
		for (int i = 0; i < g.lureObject.ObjectCount; i++)
		{
			LureData l = g.lureObject.GetObject(i).GetComponent<LureData>();
			Assert.True(i == l.id && (l.id < 28 ? l.coins > 0 && l.bucks == 0 : l.coins == 0 && l.bucks > 0));
			// The shop shows the grades a lure draws as E up to the first grade it skips.
			Assert.Equal(7, l.fishLevelPercent.Length);
			for (int k = 1; k < 7; k++)
				Assert.False(l.fishLevelPercent[k] > 0 && l.fishLevelPercent[k - 1] <= 0);
		}
		// Items 4, 5 and 6 pair with the rod, lure and line catalogues in that order. Item 5's
		// level costs, for example, may have no more entries than there are lures, and each item's
		// costs sum to at most 100.
		int[] counts = { g.rodObject.ObjectCount, g.lureObject.ObjectCount, g.lineObject.ObjectCount };
		for (int i = 0; i < g.itemObject.ObjectCount; i++)
		{
			ItemData item = g.itemObject.GetObject(i).GetComponent<ItemData>();
			Assert.True(i == item.id && item.ItemInfo != null && (item.id < 3) == (item.coins > 0));
			if (item.id == 3) Assert.Equal(5, item.levelCost.Length);
			if (item.id >= 4 && item.id <= 6)
				Assert.True(item.levelCost.Sum() <= 100 && item.levelCost.Length <= counts[item.id - 4]);
		}
		Assert.Equal(56, g.fishObject.ObjectCount);
		foreach (FishData f in g.GetAllFishData())
			Assert.InRange(f.level, 0, 6);
		for (int i = 50; i < g.questObject.ObjectCount; i++)
		{
			QuestData q = Quest(i);
			// Quests 50-64 have a target weight. From 65 on, each quest targets a map: quest 65
			// targets map 0 and quest 69 targets map 4.
			Assert.True(i < 65 ? q.targetWeight > 0 : q.targetMap == i - 65);
		}
		Assert.Equal(70, g.questObject.ObjectCount);
	}

	/// <summary>Everything a save holds, as text.</summary>
	static string Describe()
	{
		// Writes the save as text. First comes a player summary, then one line for each rod, line,
		// lure, item and fish, and a best line for each fish id 0-55 with a positive size. Next
		// come one line per taken quest, four flag characters per catalogue quest such as "EN- ",
		// and finally the tutorial flags as 1 or 0 with the help count.
		Player p = Player.Instance();
		GlobalData g = GlobalData.Instance();
		StringBuilder s = new StringBuilder();
		s.AppendLine(p.CallName + " lv" + p.Level + " exp" + p.ExpPoint + "/" + p.NextExpPoint + " coins" + p.Coins + " bucks" + p.Bucks
			+ " net" + p.MaxFishNet + " sel" + p.SelectRod + "," + p.SelectLine + "," + p.SelectLure + " fishing" + p.FishingCount);
		for (int i = 0; i < p.GetRodCount(); i++)
		{
			RodData r = p.GetRodData(i);
			s.AppendLine("rod " + r.id + " " + r.CurMaxDuration + "/" + r.CurDuration + (r.SClass ? " S" : "") + " up" + r.UpgradeLevel + " power" + r.power + " rank" + r.rank);
		}
		for (int i = 0; i < p.GetLineCount(); i++)
		{
			LineData l = p.GetLineData(i);
			s.AppendLine("line " + l.id + " " + l.CurMaxLength + "/" + l.CurLength + (l.SClass ? " S" : "") + " up" + l.UpgradeLevel + " tension" + l.tension + " rank" + l.rank);
		}
		for (int i = 0; i < p.GetLureCount(); i++)
			s.AppendLine("lure " + p.GetLureData(i).id + " x" + p.GetLureData(i).Quantity + " level" + p.GetLureData(i).level);
		for (int i = 0; i < p.GetItemCount(); i++)
			s.AppendLine("item " + p.GetItemData(i).id + " x" + p.GetItemData(i).Quantity + " level" + p.GetItemData(i).Level);
		foreach (FishData f in p.GetAllFishData())
			s.AppendLine("fish " + f.id + " " + f.Size + (f.Lock ? " locked" : ""));
		for (int i = 0; i < 56; i++)
			if (p.GetMaxSize(i) > 0) s.AppendLine("best " + i + " " + p.GetMaxSize(i));
		for (int i = 0; i < p.GetQuestCount(); i++)
		{
			QuestData q = p.GetQuestData(i);
			// The four flags print as booleans run together, for example TrueFalseFalseFalse.
			s.AppendLine("quest " + q.id + " " + q.Enabled + q.NewQuest + q.Progressed + q.Completed + " " + q.CurCount);
		}
		for (int i = 0; i < g.questObject.ObjectCount; i++)
		{
			QuestData q = Quest(i);
			s.Append(q.Enabled ? "E" : "-").Append(q.NewQuest ? "N" : "-").Append(q.Completed ? "C " : "- ");
		}
		s.AppendLine();
		foreach (bool t in g.tutorial.tutorialLevel) s.Append(t ? "1" : "0");
		s.AppendLine(" help" + g.tutorial.HelpEquipCount);
		return s.ToString();
	}

	static QuestData Quest(int id)
	{
		GameObject copy = GlobalData.Instance().GetQuestData(id);
		// Object.Destroy is deferred to the end of the frame, so the copy's QuestData can still be
		// read now, and the copy does not outlive the frame.
		Object.Destroy(copy);
		return copy.GetComponent<QuestData>();
	}
}
