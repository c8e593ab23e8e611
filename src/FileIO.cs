/*
 * Saves and loads game state as binary files under Unity's persistent data folder: the
 * DES-encrypted player record ("data"), options, the fish album, achievement counters, and an
 * unencrypted "UpdateData" file holding fields kept outside the main record. Each field is written
 * with BitConverter at a running byte offset and read back at the same offsets in the same order,
 * so any change to a writer must be mirrored in its reader. DataSave ends by calling
 * UpdateDataSave, and DataLoad ends by calling UpdateDataLoad, which depends on the rods, lines
 * and lures DataLoad has just rebuilt. DataLoad, OptionLoad, AlbumLoad and UpdateDataLoad return
 * false when their file cannot be opened.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class FileIO : MonoBehaviour
{
	/// <summary>
	/// Its ASCII bytes serve as both the DES key and the IV for the main save file; changing it
	/// means existing data files no longer decrypt to their saved values.
	/// </summary>
	private const string sSecretKey = "Password";

	/// <summary>
	/// DataLoad sets this to true when no UpdateData file exists; otherwise it is read from, and
	/// saved as, the first byte of UpdateData.
	/// </summary>
	private bool bUpdateStart;

	/// <summary>
	/// Awake sets this with a trailing slash, so every path here is built by plain concatenation,
	/// and the save and load methods depend on Awake having run first.
	/// </summary>
	private string dataPath		= string.Empty;
	private string resourcePath = string.Empty;
	/// <summary>
	/// Holds only the path of the most recent file operation; every method overwrites it before
	/// using it.
	/// </summary>
	private string fileName		= string.Empty;

	// get property----------------------------------
	public bool UpdateStart
	{get{ return bUpdateStart; }}


	// build-in function-------------------------------
	void Awake()
	{
		dataPath = Application.persistentDataPath + "/";
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// save and load function------------------------
	public void FileSave(string fName, byte[] data, int size)
	{
		// FileMode.Create truncates any existing file, so the file ends up holding exactly the
		// first size bytes of data, which requires size to be no larger than data.Length.
		fileName = dataPath + fName;

		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		saveFile.Write(data, 0, size);
		saveFile.Close();
	}

	/// <summary>
	/// Fills the caller's existing array in place with up to size bytes; a short file leaves the
	/// remaining elements as they were, because Read may return fewer bytes than requested.
	/// </summary>
	public void FileLoad(string fName, ref byte[] data, int size)
	{
		fileName = dataPath + fName;
		
		FileStream loadFile = new FileStream(fileName, FileMode.Open);
		loadFile.Read(data, 0, size);
		loadFile.Close();
	}


	/// <summary>
	/// Encrypts by pulling bytes through a CryptoStream layered over the plaintext, so the
	/// encryptor transforms data as it is read, and returns the first size ciphertext bytes.
	/// DataSave passes a size rounded up to whole 8-byte DES blocks, so the returned bytes cover
	/// the record exactly; the rest of the input buffer also flows into the stream, but its
	/// ciphertext is discarded.
	/// </summary>
	byte[] EncryptFile(byte[] bytearrayinput, int size, string sKey)
	{
		MemoryStream mStream = new MemoryStream(bytearrayinput);
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
		
		cryptic.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
		cryptic.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
		
		ICryptoTransform encryptor = cryptic.CreateEncryptor();
		
		CryptoStream cryptStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Read);
		
		byte[] tmp = new byte[size];
		// ReadExactly throws if the stream ends before size bytes arrive, so the input array must
		// be long enough to produce them.
		cryptStream.ReadExactly(tmp, 0, size);
		
		cryptStream.Close();
		mStream.Close();
		
		return tmp;
	}
	
	
	/// <summary>
	/// Mirrors EncryptFile: pulls size plaintext bytes through a decrypting CryptoStream. In the
	/// default CBC mode each plaintext block depends only on its own ciphertext block and the one
	/// before it, so the first size bytes decrypt correctly even though the input array continues
	/// past them.
	/// </summary>
	byte[] DecryptFile(byte[] sInputData, int size, string sKey)
	{
		DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
		
		// Must match the key and IV set in EncryptFile, or the decrypted record will not match
		// what was saved.
		cryptic.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
		cryptic.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
		
		MemoryStream mStream = new MemoryStream(sInputData);
		
		ICryptoTransform decryptor = cryptic.CreateDecryptor();
		CryptoStream cryptStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read);
		
		byte[] tmp = new byte[size];
		cryptStream.ReadExactly(tmp, 0, size);
		
		cryptStream.Close();
		mStream.Close();
		
		return tmp;
	}


	/// <summary>
	/// Serialises the player into a growable buffer in a fixed order: name, stats, rods, lures,
	/// lines, items, fish, 50 best sizes, quests, global quest flags, fishing count and 11 tutorial
	/// flags. It then encrypts the buffer and writes a 4-byte length followed by the ciphertext.
	/// Example: a 3-byte name writes 3 at offset 0 and the name bytes at offsets 4–6, and Level
	/// lands at offset 84 in every case.
	/// </summary>
	public void DataSave()
	{
		fileName = dataPath + "data";

		Player player = Player.Instance();
		// Starts at 2048 bytes; each loop adds another 2048 whenever the write offset comes within
		// 100 bytes of the end, which leaves room for the next record and for the fixed fields
		// written between checks.
		byte[] data = new byte[2048];
		int arraySize = 2048;

		// The name's UTF-8 byte length is written first as an int, then the bytes themselves in a
		// slot that reserves 80 bytes from offset 4; DataLoad caps the length at 80 when reading.
		int index = System.Text.Encoding.UTF8.GetByteCount(player.CallName);
		BitConverter.GetBytes(index).CopyTo(data, 0);
		index = 4;
		System.Text.Encoding.UTF8.GetBytes(player.CallName).CopyTo(data, index);
		index += 80;
		BitConverter.GetBytes(player.Level).CopyTo(data , index);
		index += 4;
		BitConverter.GetBytes(player.ExpPoint).CopyTo(data, index);
		index += 4;
		BitConverter.GetBytes(player.NextExpPoint).CopyTo(data, index);
		index += 4;
		BitConverter.GetBytes(player.Coins).CopyTo(data, index);
		index += 4;
		BitConverter.GetBytes(player.Bucks).CopyTo(data, index);
		index += 4;
		BitConverter.GetBytes(player.MaxFishNet).CopyTo(data, index);
		index += 4;

		// rod
		BitConverter.GetBytes(player.GetRodCount()).CopyTo(data, index);
		index += 4;
		// Each rod record is 17 bytes: id, CurDuration and CurMaxDuration (read back as floats), a
		// one-byte SClass flag, and UpgradeLevel.
		for(int i = 0; i < player.GetRodCount(); ++i)
		{
			RodData rod = player.GetRodData(i);
			BitConverter.GetBytes(rod.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(rod.CurDuration).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(rod.CurMaxDuration).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(rod.SClass).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(rod.UpgradeLevel).CopyTo(data, index);
			index += 4;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}
		// The selected rod is written after the rod records and before the lure count.
		BitConverter.GetBytes(player.SelectRod).CopyTo(data, index);
		index += 4;

		// lure
		BitConverter.GetBytes(player.GetLureCount()).CopyTo(data, index);
		index += 4;
		// Each lure record is 8 bytes: id and quantity.
		for(int i = 0; i < player.GetLureCount(); ++i)
		{
			LureData lure = player.GetLureData(i);
			BitConverter.GetBytes(lure.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(lure.Quantity).CopyTo(data, index);
			index += 4;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}
		BitConverter.GetBytes(player.SelectLure).CopyTo(data, index);
		index += 4;

		// line
		BitConverter.GetBytes(player.GetLineCount()).CopyTo(data, index);
		index += 4;
		// Line records use the rod layout: id, two 4-byte lengths, a one-byte flag and the upgrade
		// level, 17 bytes in all.
		for(int i = 0; i < player.GetLineCount(); ++i)
		{
			LineData line = player.GetLineData(i);
			BitConverter.GetBytes(line.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(line.CurLength).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(line.CurMaxLength).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(line.SClass).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(line.UpgradeLevel).CopyTo(data, index);
			index += 4;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}
		BitConverter.GetBytes(player.SelectLine).CopyTo(data, index);
		index += 4;


		// item
		BitConverter.GetBytes(player.GetItemCount()).CopyTo(data, index);
		index += 4;
		// Each item record is 12 bytes: id, level and quantity; unlike rods, lures and lines, no
		// selection value follows the items.
		for(int i = 0; i < player.GetItemCount(); ++i)
		{
			ItemData item = player.GetItemData(i);
			BitConverter.GetBytes(item.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(item.Level).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(item.Quantity).CopyTo(data, index);
			index += 4;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}


		// fish
		List<FishData> fishList = player.GetAllFishData();
		BitConverter.GetBytes(fishList.Count).CopyTo(data, index);
		index += 4;
		// Each fish record is 9 bytes: id, size as a float, and a one-byte lock flag.
		for(int i = 0; i < fishList.Count; ++i)
		{
			FishData fish = fishList[i];
			BitConverter.GetBytes(fish.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(fish.Size).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(fish.Lock).CopyTo(data, index);
			index += 1;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}
		
		// Best sizes for fish indices 0–49, at 4 bytes each; indices 50–55 are stored in
		// UpdateData instead.
		for(int i = 0; i < 50; ++i)
		{
			BitConverter.GetBytes(player.GetMaxSize(i)).CopyTo(data, index);
			index += 4;
			
			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}


		if(index >= arraySize - 100)
		{
			arraySize += 2048;
			System.Array.Resize(ref data, arraySize);
		}

		// Quest
		BitConverter.GetBytes(player.GetQuestCount()).CopyTo(data, index);
		index += 4;
		// Each quest record is 12 bytes: id, four one-byte flags (Enabled, NewQuest, Progressed,
		// Completed), and CurCount.
		for(int i = 0; i < player.GetQuestCount(); ++i)
		{
			QuestData quest = player.GetQuestData (i);
			BitConverter.GetBytes(quest.id).CopyTo(data, index);
			index += 4;
			BitConverter.GetBytes(quest.Enabled).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.NewQuest).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.Progressed).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.Completed).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.CurCount).CopyTo(data, index);
			index += 4;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}
		// Writes three flag bytes per global quest object in ObjectCount order, with no count
		// stored, so DataLoad needs the same ObjectCount when it reads. Each GameObject returned
		// by GetQuestData is destroyed once its flags have been copied.
		for(int i = 0; i < GlobalData.Instance().questObject.ObjectCount; ++i)
		{
			GameObject objQuest = GlobalData.Instance().GetQuestData(i);
			QuestData quest = objQuest.GetComponent<QuestData>();

			BitConverter.GetBytes(quest.Enabled).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.NewQuest).CopyTo(data, index);
			index += 1;
			BitConverter.GetBytes(quest.Completed).CopyTo(data, index);
			index += 1;
			
			Destroy(objQuest);

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}


		BitConverter.GetBytes(player.FishingCount).CopyTo(data, index);
		index += 4;

		// tutorial
		for(int i = 0; i < 11; ++i)
		{
			// Eleven tutorial flags, one byte each, end the record.
			BitConverter.GetBytes(GlobalData.Instance().tutorial.tutorialLevel[i]).CopyTo(data, index);
			index += 1;

			if(index >= arraySize - 100)
			{
				arraySize += 2048;
				System.Array.Resize(ref data, arraySize);
			}
		}


		// save (whole cipher blocks, so the last bytes decrypt too)
		index = (index + 7) / 8 * 8;
		// Here index has been rounded up to a multiple of the 8-byte DES block, so 1003 becomes
		// 1008; the extra bytes are zeros left in the buffer, and this rounded length is the one
		// that gets stored.
		byte[] saveData = EncryptFile(data, index, sSecretKey);

		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		// The 4-byte length prefix tells DataLoad how many ciphertext bytes to read and decrypt.
		saveFile.Write(BitConverter.GetBytes(index), 0, 4);
		saveFile.Write(saveData, 0, index);
		saveFile.Close();
		
		// UpdateData is written after the main file, so it records per-item values for the same
		// rod, line and lure lists.
		UpdateDataSave();
	}

	/// <summary>
	/// Reads the length prefix, decrypts the record and rebuilds the player by reading fields at
	/// the offsets DataSave used. It returns false only when the file cannot be opened. It then
	/// loads UpdateData; if that file is missing, it sets the update-start flag and sets MaxFishNet
	/// to 30.
	/// </summary>
	public bool DataLoad()
	{
		Player player = Player.Instance();

		fileName = dataPath + "data";

		FileStream loadFile;
		try
		{
			loadFile = new FileStream(fileName, FileMode.Open);
		}
		catch
		{
			return false;
		}

		byte[] sizeData = new byte[4];
		loadFile.Read(sizeData, 0, 4);

		int dataSize = BitConverter.ToInt32(sizeData, 0);

		// The buffer is 1024 bytes longer than the ciphertext, so the decrypting stream still has
		// input after the saved blocks while the dataSize bytes are being read from it.
		byte[] loadData = new byte[dataSize+1024];
		loadFile.Read(loadData, 0, dataSize);
		loadFile.Close();

		loadData = DecryptFile(loadData, dataSize, sSecretKey);

		// The name length is capped at 80 to stay inside its reserved slot; reading then jumps to
		// offset 84 whatever the length was.
		int index = BitConverter.ToInt32(loadData, 0);
		if(index > 80)
			index = 80;
		byte[] nameData = new byte[index];
		Array.ConstrainedCopy(loadData, 4, nameData, 0, index);
		player.CallName = System.Text.Encoding.UTF8.GetString(nameData);
		index = 84;
		player.Level = BitConverter.ToInt32(loadData, index);
		index += 4;
		player.ExpPoint = BitConverter.ToInt32(loadData, index);
		index += 4;
		player.NextExpPoint = BitConverter.ToInt32(loadData, index);
		index += 4;
		player.Coins = BitConverter.ToInt32(loadData, index);
		index += 4;
		player.Bucks = BitConverter.ToInt32(loadData, index);
		index += 4;
		player.MaxFishNet = BitConverter.ToInt32(loadData, index);
		index += 4;

		// rod
		int count = BitConverter.ToInt32(loadData, index);
		index += 4;
		for(int i = 0; i < count; ++i)
		{
			int rodIndex = BitConverter.ToInt32(loadData, index);
			index += 4;
			// GetRodData(i) is expected to return the rod AddRod has just appended, which holds
			// when the player's rod list starts out empty; the same pattern applies to lures,
			// lines, items and quests.
			player.AddRod(rodIndex, false);
			RodData rod = player.GetRodData(i);
			rod.CurDuration = BitConverter.ToSingle(loadData, index);
			index += 4;
			rod.CurMaxDuration = BitConverter.ToSingle(loadData, index);
			index += 4;
			rod.SClass = BitConverter.ToBoolean(loadData, index);
			index += 1;
			int upgradeLevel = BitConverter.ToInt32(loadData, index);
			rod.SetUpgradeLevel(upgradeLevel);
			index += 4;
		}
		player.SelectRod = BitConverter.ToInt32(loadData, index);
		index += 4;

		// lure
		count = BitConverter.ToInt32(loadData, index);
		index += 4;
		// A lure count outside 0–100 is treated as zero, and the lure records are skipped.
		if(count < 0 || count > 100)
			count = 0;
		for(int i = 0; i < count; ++i)
		{
			int lureIndex = BitConverter.ToInt32(loadData, index);
			if(lureIndex < 0 || lureIndex > 100)
				continue;

			index += 4;
			player.AddLure(lureIndex, 0);
			LureData lure = player.GetLureData(i);
			lure.Quantity = BitConverter.ToInt32(loadData, index);
			index += 4;
		}
		player.SelectLure = BitConverter.ToInt32(loadData, index);
		index += 4;

		// line
		count = BitConverter.ToInt32(loadData, index);
		index += 4;
		// Line records are read with the same 17-byte layout as rods.
		for(int i = 0; i < count; ++i)
		{
			int lineIndex = BitConverter.ToInt32(loadData, index);
			index += 4;
			player.AddLine(lineIndex, false);
			LineData line = player.GetLineData(i);
			line.CurLength = BitConverter.ToSingle(loadData, index);
			index += 4;
			line.CurMaxLength = BitConverter.ToSingle(loadData, index);
			index += 4;
			line.SClass = BitConverter.ToBoolean(loadData, index);
			index += 1;
			int upgradeLevel = BitConverter.ToInt32(loadData, index);
			line.SetUpgradeLevel(upgradeLevel);
			index += 4;
		}
		player.SelectLine = BitConverter.ToInt32(loadData, index);
		index += 4;


		// item
		count = BitConverter.ToInt32(loadData, index);
		index += 4;
		for(int i = 0; i < count; ++i)
		{
			int itemIndex = BitConverter.ToInt32(loadData, index);
			index += 4;
			player.AddItem(itemIndex, 0);
			ItemData item = player.GetItemData(i);
			item.Level = BitConverter.ToInt32(loadData, index);
			index += 4;
			item.Quantity = BitConverter.ToInt32(loadData, index);
			index += 4;
		}


		// fish
		count = BitConverter.ToInt32(loadData, index);
		index += 4;
		for(int i = 0; i < count; ++i)
		{
			int fishIndex = BitConverter.ToInt32(loadData, index);
			index += 4;
			float size = BitConverter.ToSingle(loadData, index);
			index += 4;
			// AddFish must run before SetLockFish(i), which refers to the newly added fish by its
			// position.
			player.AddFish(fishIndex, size, 0);
			bool fishLock = BitConverter.ToBoolean(loadData, index);
			index += 1;
			if(fishLock)
			{
				player.SetLockFish(i);
			}
		}

		// Fills best sizes 0–49; sizes 50–55 come from UpdateDataLoad.
		for(int i = 0; i < 50; ++i)
		{
			float size = BitConverter.ToSingle(loadData, index);
			player.SetMaxFishSize(i, size);
			index += 4;
		}


		// quest
		count = BitConverter.ToInt32(loadData, index);
		index += 4;
		for(int i = 0; i < count; ++i)
		{
			int questIndex = BitConverter.ToInt32(loadData, index);
			index += 4;
			player.AddQuest(questIndex);
			QuestData quest = player.GetQuestData(i);

			quest.Enabled = BitConverter.ToBoolean(loadData, index);
			index += 1;
			quest.NewQuest = BitConverter.ToBoolean(loadData, index);
			index += 1;
			quest.Progressed = BitConverter.ToBoolean(loadData, index);
			index += 1;
			quest.Completed = BitConverter.ToBoolean(loadData, index);
			index += 1;
			quest.CurCount = BitConverter.ToInt32(loadData, index);
			index += 4;
		}
		// Global quest flags are read for the current ObjectCount; SetQuestComplete is called only
		// when the stored byte is true, so a false byte leaves completion unchanged.
		for(int i = 0; i < GlobalData.Instance().questObject.ObjectCount; ++i)
		{
			GlobalData.Instance().SetQuestEnable(i, BitConverter.ToBoolean(loadData, index));
			index += 1;
			GlobalData.Instance().SetQuestNew(i, BitConverter.ToBoolean(loadData, index));
			index += 1;

			if(BitConverter.ToBoolean(loadData, index))
			{
				GlobalData.Instance().SetQuestComplete(i);
			}
			index += 1;
		}

		player.FishingCount = BitConverter.ToInt32(loadData, index);
		index += 4;

		// tutorial
		for(int i = 0; i < 11; ++i)
		{
			GlobalData.Instance().tutorial.tutorialLevel[i] = BitConverter.ToBoolean(loadData, index);
			index += 1;
		}

		// This call must come after the rods, lines and lures are rebuilt, because UpdateDataLoad
		// reads one value per entry in the current lists.
		if(UpdateDataLoad() == false)
		{
			bUpdateStart = true;
			player.MaxFishNet = 30;
		}

		return true;

	}


	//-----------------------------------------
	// Option save/load
	public void OptionSave()
	{
		fileName = dataPath + "option";
		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		byte[] data = new byte[19];
		GlobalData us = GlobalData.Instance();

		int saveSize = 0;

		BitConverter.GetBytes(us.option.musicVolume).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(us.option.soundVolume).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(us.option.reelPosX).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(us.option.reelPosY).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(us.option.vibration).CopyTo(data, saveSize);
		saveSize += 1;
		BitConverter.GetBytes(us.option.writeReview).CopyTo(data, saveSize);
		saveSize += 1;

		saveFile.Write(data, 0, saveSize);
		saveFile.Close();
	}

	/// <summary>
	/// Fields are read as floats and bools at the offsets OptionSave used; if the file is shorter
	/// than 18 bytes, the missing bytes stay zero.
	/// </summary>
	public bool OptionLoad()
	{
		GlobalData us = GlobalData.Instance();

		fileName = dataPath + "option";

		FileStream loadFile;
		try
		{
			loadFile = new FileStream(fileName, FileMode.Open);
		}
		catch
		{
			return false;
		}
		
		byte[] loadData = new byte[18];
		loadFile.Read(loadData, 0, 18);
		loadFile.Close();

		int index = 0;
		us.option.musicVolume = BitConverter.ToSingle(loadData, index);
		index += 4;
		us.option.soundVolume = BitConverter.ToSingle(loadData, index);
		index += 4;
		us.option.reelPosX = BitConverter.ToSingle(loadData, index);
		index += 4;
		us.option.reelPosY = BitConverter.ToSingle(loadData, index);
		index += 4;
		us.option.vibration = BitConverter.ToBoolean(loadData, index);
		index += 1;
		us.option.writeReview = BitConverter.ToBoolean(loadData, index);
		index += 1;

		return true;
	}



	//-----------------------------------------
	// Album save/load
	public void AlbumSave()
	{
		fileName = dataPath + "album";
		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		byte[] data = new byte[50];
		GlobalData us = GlobalData.Instance();
		
		int saveSize = 0;
		
		for(int i = 0; i < 50; ++i) 
		{
			BitConverter.GetBytes(us.fishAlbum[i]).CopyTo(data, saveSize);
			saveSize += 1;
		}

		saveFile.Write(data, 0, saveSize);
		saveFile.Close();
	}

	/// <summary>
	/// If the file is shorter than 50 bytes, the remaining entries are read from zeroed bytes and
	/// come out false.
	/// </summary>
	public bool AlbumLoad()
	{
		GlobalData us = GlobalData.Instance();

		fileName = dataPath + "album";
		
		FileStream loadFile;
		try
		{
			loadFile = new FileStream(fileName, FileMode.Open);
		}
		catch
		{
			return false;
		}

		byte[] loadData = new byte[50];
		loadFile.Read(loadData, 0, 50);
		loadFile.Close();
		
		int index = 0;
		
		for(int i = 0; i < 50; ++i)
		{
			us.fishAlbum[i] = BitConverter.ToBoolean(loadData, index);
			index += 1;
		}

		return true;
	}


	//-----------------------------------------
	// Achivement save/lode
	public void AchivementSave()
	{
		fileName = dataPath + "achivement";
		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		byte[] data = new byte[40];
		
		int saveSize = 0;
		BitConverter.GetBytes(Achievement.fishSuccessCnt).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.questCount).CopyTo(data, saveSize);
		saveSize += 4;
		
		BitConverter.GetBytes(Achievement.gradeFish[0]).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[1]).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[2]).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[3]).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[4]).CopyTo(data, saveSize);
		saveSize += 4;
		
		BitConverter.GetBytes(Achievement.fishFailedCnt).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[5]).CopyTo(data, saveSize);
		saveSize += 4;
		BitConverter.GetBytes(Achievement.gradeFish[6]).CopyTo(data, saveSize);
		saveSize += 4;
		
		saveFile.Write(data, 0, saveSize);
		saveFile.Close();
	}

	public bool AchivementLoad()
	{
		return true;
	}



	//----------------------------------------
	public void UpdateDataSave()
	{
		fileName = dataPath + "UpdateData";
		FileStream saveFile = new FileStream(fileName, FileMode.Create);
		byte[] data = new byte[2048];
		Player pl = Player.Instance();
		GlobalData us = GlobalData.Instance();
		
		int saveSize = 0;
		BitConverter.GetBytes(bUpdateStart).CopyTo(data, saveSize);
		saveSize += 1;
		
		for(int i = 0; i < 6; ++i)
		{
			BitConverter.GetBytes(pl.GetMaxSize(i + 50)).CopyTo(data, saveSize);
			saveSize += 4;
		}
		
		for(int i = 0; i < 6; ++i)
		{
			BitConverter.GetBytes(us.fishAlbum[i + 50]).CopyTo(data, saveSize);
			saveSize += 1;
		}
		
		for(int i = 0; i < pl.GetRodCount(); ++i)
		{
			RodData rod = pl.GetRodData(i);
			BitConverter.GetBytes(rod.rank).CopyTo(data, saveSize);
			saveSize += 4;
		}
		for(int i = 0; i < pl.GetLineCount(); ++i)
		{
			LineData line = pl.GetLineData(i);
			BitConverter.GetBytes(line.rank).CopyTo(data, saveSize);
			saveSize += 4;
		}
		for(int i = 0; i < pl.GetLureCount(); ++i)
		{
			LureData lure = pl.GetLureData(i);
			BitConverter.GetBytes(lure.level).CopyTo(data, saveSize);
			saveSize += 4;
		}

		BitConverter.GetBytes(us.tutorial.HelpEquipCount).CopyTo(data, saveSize);
		saveSize += 4;

		saveFile.Write(data, 0, saveSize);
		saveFile.Close();
	}

	/// <summary>
	/// Reads up to 2048 bytes and walks them in UpdateDataSave's order, using the player's current
	/// rod, line and lure counts as the number of entries, so it lines up only after DataLoad has
	/// rebuilt those lists.
	/// </summary>
	public bool UpdateDataLoad()
	{
		fileName = dataPath + "UpdateData";
		
		FileStream loadFile;
		try
		{
			loadFile = new FileStream(fileName, FileMode.Open);
		}
		catch
		{
			return false;
		}
		
		byte[] loadData = new byte[2048];
		loadFile.Read(loadData, 0, 2048);
		loadFile.Close();
		
		Player pl = Player.Instance();
		GlobalData us = GlobalData.Instance();
		
		int index = 0;
		bUpdateStart = BitConverter.ToBoolean(loadData, index);
		index += 1;
		
		for(int i = 0; i < 6; ++i)
		{
			float size = BitConverter.ToSingle(loadData, index);
			pl.SetMaxFishSize(i + 50, size);
			index += 4;
		}
		
		for(int i = 0; i < 6; ++i)
		{
			us.fishAlbum[i + 50] = BitConverter.ToBoolean(loadData, index);
			index += 1;	
		}
		
		int count = pl.GetRodCount();
		for(int i = 0; i < count; ++i)
		{
			RodData rod = pl.GetRodData(i);
			rod.rank = BitConverter.ToInt32(loadData, index);
			index += 4;
		}
		count = pl.GetLineCount();
		for(int i = 0; i < count; ++i)
		{
			LineData line = pl.GetLineData(i);
			line.rank = BitConverter.ToInt32(loadData, index);
			index += 4;
		}
		count = pl.GetLureCount();
		for(int i = 0; i < count; ++i)
		{
			LureData lure = pl.GetLureData(i);
			lure.level = BitConverter.ToInt32(loadData, index);
			index += 4;
		}
		us.tutorial.HelpEquipCount = BitConverter.ToInt32(loadData, index);
		index += 4;

		return true;
	}
}
