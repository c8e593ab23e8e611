// The catalogues the Unity project held as prefabs (rods, lines, lures, items, fish, quests): one
// prefab a row of src/Resources/Catalogue/<kind>.csv, whose header names the data component's
// public fields (arrays separated by ';'). Level 0's ObjectSetups hold them.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	static void Catalogues(GlobalData global, Transform root)
	{
		global.rodObject = Catalogue<RodData>("rods", root);
		global.lineObject = Catalogue<LineData>("lines", root);
		global.lureObject = Catalogue<LureData>("lures", root);
		global.itemObject = Catalogue<ItemData>("items", root);
		global.fishObject = Catalogue<FishData>("fish", root);
		global.questObject = Catalogue<QuestData>("quests", root);
	}

	static ObjectSetup Catalogue<T>(string kind, Transform root) where T : Component
	{
		ObjectSetup setup = Add<ObjectSetup>(kind, root);
		string path = DataPath(Path.Combine("Catalogue", kind + ".csv"));
		string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		setup.objects = new GameObject[Math.Max(0, lines.Length - 1)];
		if (lines.Length == 0) return setup;
		string[] header = lines[0].Split(',');
		for (int row = 1; row < lines.Length; row++)
		{
			string[] cells = lines[row].Split(',');
			setup.objects[row - 1] = Engine.MakePrefab(delegate
			{
				GameObject go = Obj(kind + (row - 1));
				T data = go.AddComponent<T>();
				for (int i = 0; i < header.Length && i < cells.Length; i++)
				{
					FieldInfo f = typeof(T).GetField(header[i].Trim());
					if (f != null) f.SetValue(data, Parse(cells[i].Trim(), f.FieldType));
				}
				Parts(kind, go);
				return go;
			});
		}
		return setup;
	}

	static object Parse(string cell, Type type)
	{
		if (type.IsArray)
		{
			string[] parts = cell.Length == 0 ? new string[0] : cell.Split(';');
			Array arr = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++) arr.SetValue(Parse(parts[i], type.GetElementType()), i);
			return arr;
		}
		if (type == typeof(string)) return cell;
		if (type == typeof(bool)) return cell == "1" || cell.ToLower() == "true";
		return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
	}

	/// <summary>The model parts a catalogue entry's scripts reach for: fish have their animation and
	/// a body for the line to hold; rods, lines, lures and items a model, rods their animation and the
	/// bone chain the line's edge hangs from, lures a rigidbody.</summary>
	static void Parts(string kind, GameObject go)
	{
		if (kind == "fish")
		{
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<Animation>();
			Obj("Body", go.transform).AddComponent<Renderer>();
		}
		else if (kind != "quests")
		{
			// The model the menu frames turn (a blank placeholder); a lure's body falls.
			go.AddComponent<Renderer>();
			if (kind == "lures") go.AddComponent<Rigidbody>();
			if (kind == "rods")
			{
				go.AddComponent<Animation>().clip = new AnimationClip();
				Transform bone = go.transform;
				for (int i = 1; i <= 10; i++) bone = Obj("Bone" + i.ToString("00"), bone, 0, 0.3f).transform;
			}
		}
	}
}
