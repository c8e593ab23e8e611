using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game-wide state on the kept root of level 0: options, screen model, menu and game status, quest
/// flags by quest id, the fish album and the catalogues. Boots the game and loads the title.
/// </summary>
public class GlobalData : MonoBehaviour {

	// Free build: nothing changes this.
	public static bool freeVersion = true;

	public enum DeviceModelEnum
	{
		ETC = 0,		// any other screen
		iPHONE,			// 320x480
		iPHONE4,		// 640x960
		iPAD,			// 4:3 screens
		iPHONE5			// 640x1136
	}

	public enum LANGUAGE
	{
		ENGLISH = 0,
		KOREA
	}

	// Catalogue ids of each spot's showcase fish, its first: spot 1 has fish 0-9, 2 10-18, 3 19-30,
	// 4 31-38, 5 39-49 (the batches Player.CheckPlayerLevel opens quests for); 50-55 came later.
	public enum FishEnum
	{
		PERCH = 0,
		SALMON = 10,
		KING = 19,
		GULA = 31,
		MARLIN = 39
	}

	public class Layer
	{
		public const int UI = 8;
	}

	public const int MAP_1_PERCH = 0;
	public const int MAP_2_SALMON = 1;
	public const int MAP_3_KING = 2;
	public const int MAP_4_GULA = 3;
	public const int MAP_5_OTHERS = 4;

	public class Option
	{
		public float musicVolume = 1.0f;
		public float soundVolume = 1.0f;
		public float reelPosX = 0.0f;
		public float reelPosY = -Screen.height * 0.2f;
		public bool vibration = true;
		public bool writeReview = false;
	}

	public Option option = new Option();

	public ObjectSetup rodObject;
	public ObjectSetup lineObject;
	public ObjectSetup lureObject;
	public ObjectSetup itemObject;
	public ObjectSetup fishObject;
	public ObjectSetup questObject;

	public TutorialManager tutorial;
	public FileIO fileIO;
	public TextSetup textSetup;

	public GameObject logo;
	public AudioSource BackMusic;

	public bool[] fishAlbum = new bool[56];

	int guiStatus = 0;
	int gameStatus = GameStatusDefine.eGameIdlle;
	int preGameStatus = GameStatusDefine.eGameIdlle;

	bool[] questEnable;
	bool[] questNew;
	bool[] questComplete;

	public int GuiStatus
	{
		get { return guiStatus; }
		set { guiStatus = value; }
	}

	/// <summary>
	/// Setting it keeps the old value in PreGameStatus.
	/// </summary>
	public int GameStatus
	{
		get { return gameStatus; }
		set
		{
			preGameStatus = gameStatus;
			gameStatus = value;
		}
	}

	public int PreGameStatus
	{
		get { return preGameStatus; }
	}

	public int DeviceModel
	{
		get
		{
			float ratio = (float)Screen.height / (float)Screen.width;

			if(ratio < 1.4f)
				return (int)DeviceModelEnum.iPAD;
			if(ratio > 1.49f && ratio < 1.51f)
			{
				if(Generation == 0)
					return (int)DeviceModelEnum.iPHONE;
				return (int)DeviceModelEnum.iPHONE4;
			}
			if(Screen.width == 640 && Screen.height == 1136)
				return (int)DeviceModelEnum.iPHONE5;

			return (int)DeviceModelEnum.ETC;
		}
	}

	/// <summary>
	/// 0 for half-size screens (under 480 wide), 1 up to 768 wide, 2 above.
	/// </summary>
	public int Generation
	{
		get
		{
			if(Screen.width < 480)
				return 0;
			if(Screen.width > 768)
				return 2;
			return 1;
		}
	}

	/// <summary>
	/// Half the height of the 640-wide UI space: 480 on a 640x960 screen.
	/// </summary>
	public float HalfCamerHeight
	{
		get { return Screen.height * 320.0f / Screen.width; }
	}

	public int Language
	{
		get
		{
			if(Application.systemLanguage == SystemLanguage.Korean)
				return (int)LANGUAGE.KOREA;
			return (int)LANGUAGE.ENGLISH;
		}
	}

	// Singleton //////////////////////////////////////////////////////////////

	private static GlobalData s_Instance = null;

	public static GlobalData Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(GlobalData)) as GlobalData;

			if(s_Instance == null)
			{
				GameObject container = new GameObject("GlobalData");
				s_Instance = container.AddComponent(typeof (GlobalData)) as GlobalData;
			}
		}

		return s_Instance;
	}

	/// <summary>
	/// A y on the 960-high reference screen, in this screen's pixels.
	/// </summary>
	public static float ConvertPointY(float y)
	{
		return y * Screen.height / 960.0f;
	}

	/// <summary>
	/// A y of the 960-high reference layout, in this screen's UI space.
	/// </summary>
	public static float ConvertRatioPointY(float y)
	{
		return y * Instance().HalfCamerHeight / 480.0f;
	}

	void Awake()
	{
		DontDestroyOnLoad(transform.root.gameObject);
	}

	void Start ()
	{
		fileIO.OptionLoad();
		fileIO.AlbumLoad();

		Application.LoadLevel(1);
	}

	public void SetBackMusicVolume(float volume)
	{
		if(BackMusic != null)
			BackMusic.volume = volume;
	}

	public void DestroyLogo()
	{
		if(logo != null)
		{
			Destroy(logo);
			logo = null;
		}
	}

	// Quest flags, indexed by quest id over the questObject catalogue ////////

	/// <summary>
	/// Flag arrays cover the catalogue and id; new quests start not enabled, new and not complete.
	/// </summary>
	void InitQuestFlags(int id)
	{
		int count = id + 1;
		if(questObject != null && questObject.ObjectCount > count)
			count = questObject.ObjectCount;

		if(questEnable != null && questEnable.Length >= count)
			return;

		int oldCount = (questEnable == null) ? 0 : questEnable.Length;
		System.Array.Resize(ref questEnable, count);
		System.Array.Resize(ref questNew, count);
		System.Array.Resize(ref questComplete, count);
		for(int i = oldCount; i < count; ++i)
		{
			questNew[i] = true;
		}
	}

	public void SetQuestEnable(int id, bool enable)
	{
		InitQuestFlags(id);
		questEnable[id] = enable;
	}

	public void SetQuestNew(int id, bool bNew)
	{
		InitQuestFlags(id);
		questNew[id] = bNew;
	}

	public void SetQuestComplete(int id)
	{
		InitQuestFlags(id);
		questComplete[id] = true;
	}

	public bool IsQuestComplete(int id)
	{
		InitQuestFlags(id);
		return questComplete[id];
	}

	/// <summary>
	/// A new copy of catalogue quest id carrying its flags; the caller destroys it.
	/// </summary>
	public GameObject GetQuestData(int id)
	{
		InitQuestFlags(id);

		GameObject obj = questObject.GetObject(id);
		QuestData data = obj.GetComponent<QuestData>();
		data.Enabled = questEnable[id];
		data.NewQuest = questNew[id];
		data.Completed = questComplete[id];

		return obj;
	}

	/// <summary>
	/// Every fish of the catalogue, in id order. Their objects are destroyed at the end of this
	/// frame, so callers read the values at once.
	/// </summary>
	public List<FishData> GetAllFishData()
	{
		List<FishData> fishList = new List<FishData>();
		for(int i = 0; i < fishObject.ObjectCount; ++i)
		{
			GameObject fish = fishObject.GetObject(i);
			fishList.Add(fish.GetComponent<FishData>());
			Destroy(fish);
		}

		return fishList;
	}
}
