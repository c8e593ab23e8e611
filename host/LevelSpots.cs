// Levels 4-8, the five fishing spots (map index 0-4), loaded in place of the map select, with
// level 3 over them: the scenery, the spot's GameData (its mapIndex) and its fish table
// (src/Resources/MapFish.csv: the fish ids by distance band; each fish's grade is its catalogue
// level).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Levels
{
	static readonly string[] spotNames = { "SunnyBeach", "Lighthouse", "TwinRocks", "Trench", "DriftIce" };

	static void Level4() { Spot(0); }
	static void Level5() { Spot(1); }
	static void Level6() { Spot(2); }
	static void Level7() { Spot(3); }
	static void Level8() { Spot(4); }

	static void Spot(int map)
	{
		GameObject root = Obj("Spot" + map);
		Image(spotNames[map], root.transform, 0, 2, 0).transform.localPosition = new Vector3(0, 2, 20);
		GameObject water = Image("Water", root.transform, 0, -2, 0);
		water.AddComponent<WaterSimulation>();

		GameData data = Add<GameData>("GameData", root.transform);
		data.mapIndex = map;

		MapFishData fish = Add<MapFishData>("MapFishData", root.transform);
		List<int> ids = new List<int>(), levels = new List<int>(), areas = new List<int>();
		foreach (string line in File.ReadAllLines(DataPath("MapFish.csv")))
		{
			string[] cells = line.Split(',');
			int m, id, area;
			if (cells.Length < 3 || !int.TryParse(cells[0], out m) || m != map) continue;
			id = int.Parse(cells[1]);
			area = int.Parse(cells[2]);
			ids.Add(id);
			levels.Add(GlobalData.Instance().fishObject.objects[id].GetComponent<FishData>().level);
			areas.Add(area);
		}
		fish.fishID = ids.ToArray();
		fish.fishLevel = levels.ToArray();
		fish.fishArea = areas.ToArray();
	}
}
