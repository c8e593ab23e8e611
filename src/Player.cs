/*
 * Holds the player's game state as a scene singleton: coins and bucks, level and experience, owned
 * rods, lines, lures, items and accepted quests, the net of caught fish, and the best size caught
 * per fish id. Rods, lines, lures, items and quests are stored as GameObject copies parented under
 * the player. Each copy is made by fetching an object from an ObjectSetup, copying its data
 * component and destroying the fetched object. Awake creates the lists and calls InitPlayer, which
 * either loads saved data or builds a starter set. Fish enter the net through AddFish, and
 * CheckQuest and CheckPlayerLevel advance quests and level and enable quests in GlobalData.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	/// <summary>
	/// One caught fish in the net: its fish id, its size, and bLock; locked fish are skipped by
	/// GetUnlockFishCount and RemoveUnlockFish.
	/// </summary>
	public	struct _FishInfo
	{
		public	int		id;
		public	float	size;
		public	bool	bLock;
	}

	/// <summary>
	/// Orders fish by size, smallest first: a smaller x gives -1, equal sizes give 0, anything else
	/// gives 1; id and lock state play no part.
	/// </summary>
	public static int CompareInfo(_FishInfo x, _FishInfo y)
	{ 
		if (x.size < y.size)
		{
			return -1;
		}
		else if (x.size == y.size)
		{
			return 0;
		}

		return 1;
	}

	public int		Coins
	{
		get { return nCoin; }
		set { nCoin = value; }
	}

	public int		Bucks
	{
		get { return nBucks; }
		set { nBucks = value; }
	}

	public string	CallName
	{
		get { return callname; }
		set { callname = value; }
	}

	public int		Level
	{
		get { return level; }
		set { level = value; }
	}

	public int		ExpPoint
	{
		get { return expPoint; }
		set { expPoint = value; }
	}

	public int		NextExpPoint
	{
		get { return nextExpPoint; }
		set { nextExpPoint = value; }
	}

	public ObjectSetup	rodObjects;
	public ObjectSetup	lineObjects;
	public ObjectSetup	lureObjects;
	public ObjectSetup	fishObjects;
	public ObjectSetup	itemObjects;
	public ObjectSetup	questObjects;

	public	int			rodIndex;
	public	int			lineIndex;
	public	int			lureIndex;

	public	int			fishTankLevel;

	int					level = 0;
	int					expPoint = 0;
	string				callname = "NONAME";
	/// <summary>
	/// Experience needed for the next level; it starts at 35 for level 0 and is raised by
	/// CheckPlayerLevel on each level-up.
	/// </summary>
	int					nextExpPoint = 35;
	int					nCoin = 50;
	int					nBucks = 0;
	
	/// <summary>
	/// Net capacity checked by AddFish; FishTankUpgrade raises it through 10, 15, 20, 25, 30.
	/// </summary>
	int					maxFishNet = 10;
	int					maxQuest = 3;
	ArrayList			rod;
	ArrayList			wire;
	ArrayList			lure;
	ArrayList			item;
	ArrayList			quest;
	/// <summary>
	/// Best size per fish id, indexed directly by the id.
	/// </summary>
	float[]				bestFish;
	
	/// <summary>
	/// Caught fish grouped by fish id; each key holds the list of that fish's catches, in the order
	/// AddFish added them.
	/// </summary>
	MultyMap<int, _FishInfo>	fishNets;

	/// <summary>
	/// Indices into rod, wire and lure; nSelectLure can be -1, meaning no lure is selected.
	/// </summary>
	int					nSelectRod = 0;
	int					nSelectLine = 0;
	int					nSelectLure = 0;
	bool				bFirstLoad = true;
	int					nFishingCount = 0;
	bool				bAgreement = false;

	public bool FirstLoad
	{
		get { return bFirstLoad; }
		set { bFirstLoad = value; }
	}

	public int SelectRod
	{
		get { return nSelectRod; }
		set { nSelectRod = value; }
	}
	
	public int SelectLine
	{
		get { return nSelectLine; }
		set { nSelectLine = value; }
	}
	
	public int SelectLure
	{
		get { return nSelectLure; }
		set { nSelectLure = value; }
	}

	public int MaxFishNet
	{
		get { return maxFishNet; }
		set { maxFishNet = value; }
	}

	public int	FishingCount
	{
		get { return nFishingCount; }
		set { nFishingCount = value; }
	}

	public bool	Agreement
	{
		get { return bAgreement; }
		set { bAgreement = value; }
	}

	// Singleton //////////////////////////////////////////////////////////////
	
	private static Player s_Instance = null;

	/// <summary>
	/// Returns the cached instance, otherwise the first Player found in the scene, otherwise a new
	/// "Player" GameObject with the component added. Unity runs Awake during AddComponent, so
	/// InitPlayer has already run when the new instance is returned.
	/// </summary>
	public static Player Instance()
	{
		// 포인터가 null(초기화되지 않은 경우 )인 경우
		if (s_Instance == null)
		{
			// 인스턴스를 검색
			s_Instance = FindObjectOfType(typeof(Player)) as Player;
			
			// 인스턴스가 없으면 만든다
			if(s_Instance == null)
			{
				GameObject container = new GameObject("Player");
				s_Instance = container.AddComponent(typeof (Player)) as Player;
			}
		}
		
		return s_Instance;
	}
		
	void Awake()
	{
		rod = new ArrayList();
		wire = new ArrayList();
		lure = new ArrayList();
		item = new ArrayList();
		quest = new ArrayList();

		fishNets = new MultyMap<int, _FishInfo>();	// 한종류의 생선을 한그릇에 담을 수 있습니다!
		// One slot per fish id, so fish ids passed to GetMaxSize and SetMaxFishSize must stay
		// below 56.
		bestFish = new float[56];
		InitPlayer();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Empties the rod, line, lure, item and quest lists, then asks GlobalData's fileIO to load
	/// saved data; a false result leads to the starter set being built instead. Both paths end by
	/// adding Support.GetPresentBucks() to nBucks, so each further call adds it again.
	/// </summary>
	public void InitPlayer()
	{
		rod.Clear();
		wire.Clear();
		lure.Clear();
		item.Clear();
		quest.Clear();

		if(GlobalData.Instance().fileIO.DataLoad() == false)
		{
			// Each starter piece comes from the ObjectSetup entry picked by the inspector index;
			// the fetched object is deleted after copying, and the copy is parented to the player.
			rodObjects.SelectedIndex = rodIndex;
			GameObject temp = rodObjects.GetObject().GetComponent<RodData>().NewCopyData();
			rodObjects.DeleteObject();
			temp.transform.parent = this.transform;
			rod.Add(temp);

			lureObjects.SelectedIndex = lureIndex;
			temp = lureObjects.GetObject().GetComponent<LureData>().NewCopyData();
			lureObjects.DeleteObject();
			// The starter lure stack begins with 5.
			temp.GetComponent<LureData>().Quantity = 5;
			temp.transform.parent = this.transform;
			lure.Add(temp);

			lineObjects.SelectedIndex = lineIndex;
			temp = lineObjects.GetObject().GetComponent<LineData>().NewCopyData();
			lineObjects.DeleteObject();
			temp.transform.parent = this.transform;
			wire.Add(temp);

			temp = itemObjects.GetObject(3);
			GameObject tempItem = temp.GetComponent<ItemData>().NewCopyData();
			Destroy(temp);
			tempItem.transform.parent = this.transform;
			item.Add(tempItem);

			// A second starter item, with a quantity of 100, is added only when
			// GlobalData.freeVersion is false.
			if (GlobalData.freeVersion == false)
			{
				temp = itemObjects.GetObject(11);
				tempItem = temp.GetComponent<ItemData>().NewCopyData();
				tempItem.GetComponent<ItemData>().Quantity = 100;
				Destroy(temp);
				tempItem.transform.parent = this.transform;
				item.Add(tempItem);
			}

			// A fresh start enables quests 0 through 9 and 65; CheckPlayerLevel enables later
			// quests.
			for (int i = 0; i < 10; ++i)
			{
				GlobalData.Instance().SetQuestEnable(i, true);
			}
			GlobalData.Instance().SetQuestEnable(65, true);

			bFirstLoad = true;
		}
		else
		{
			// With saved data, the tank level is derived from maxFishNet, but only if an item with
			// id 3 is in the list as it stands after DataLoad. (maxFishNet - 10) / 5 reverses the
			// FishTankUpgrade capacity table; for example, 20 gives level 2. Otherwise
			// fishTankLevel keeps its current value.
			for (int i = 0; i < item.Count; ++i)
			{
				GameObject temp = (GameObject)item[i];
				if (temp == null)
				{
					continue;
				}
				
				ItemData data = temp.GetComponent<ItemData>();
				if (data.id == 3)
				{
					fishTankLevel = (maxFishNet - 10) / 5;
					break;
				}
			}
		}

		nBucks += Support.GetPresentBucks();
	}

	public int GetSelectRodID()
	{
		// There is no bounds check, so nSelectRod must be a valid index into rod.
		GameObject temp = rod[nSelectRod] as GameObject;
		
		RodData rodData = temp.GetComponent<RodData>();

		return rodData.id;
	}

	public RodData GetSelectRodData()
	{
		return ((GameObject)rod[nSelectRod]).GetComponent<RodData>();	
	}

	/// <summary>
	/// An index past the end is clamped to the last rod: with 3 rods, index 5 reads rod 2. Negative
	/// indexes are not clamped. The index-based rod, line, item and quest getters below use the
	/// same clamp.
	/// </summary>
	public int GetRodID(int index)
	{
		if (index >= rod.Count)
		{
			index = rod.Count - 1;
		}

		RodData rodData = ((GameObject)rod[index]).GetComponent<RodData>();

		return rodData.id;
	}

	public RodData GetRodData(int index)
	{
		if (index >= rod.Count)
		{
			index = rod.Count - 1;
		}
		
		RodData rodData = ((GameObject)rod[index]).GetComponent<RodData>();
		
		return rodData;
	}

	public int GetRodCount()
	{
		return rod.Count;
	}

	public int GetSelectLureID()
	{
		// Returns 0 when no lure is selected (-1) or when no lures are owned.
		if (nSelectLure < 0 || lure.Count == 0)
		{
			return 0;
		}

		LureData lureData = ((GameObject)lure[nSelectLure]).GetComponent<LureData>();
		
		return lureData.id;
	}

	public LureData GetSelectLureData()
	{
		// Returns null when no lure is selected.
		if (nSelectLure < 0)
		{
			return null;
		}
		
		return ((GameObject)lure[nSelectLure]).GetComponent<LureData>();
	}

	public int GetLureID(int index)
	{
		// A negative index gives 0 here, unlike the other index getters.
		if (index < 0)
		{
			return 0;
		}
		if (index >= lure.Count)
		{
			index = lure.Count - 1;
		}
		
		if (index >= lure.Count)
		{
			index = lure.Count - 1;
		}
		
		LureData lureData = ((GameObject)lure[index]).GetComponent<LureData>();
		
		return lureData.id;
	}
	
	public LureData GetLureData(int index)
	{
		if (index >= lure.Count)
		{
			index = lure.Count - 1;
		}
		
		LureData lureData = ((GameObject)lure[index]).GetComponent<LureData>();
		
		return lureData;
	}

	public int GetLureCount()
	{
		return lure.Count;
	}
	
	public int GetSelectLineID()
	{
		LineData lineData = ((GameObject)wire[nSelectLine]).GetComponent<LineData>();
		// Returns 0 when the selected line object has no LineData component.
		if (lineData == null)
		{
			return 0;
		}

		return lineData.id;
	}

	public LineData GetSelectLineData()
	{
		return ((GameObject)wire[nSelectLine]).GetComponent<LineData>();
	}

	public int GetLineID(int index)
	{
		if (index >= wire.Count)
		{
			index = wire.Count - 1;
		}

		LineData lineData = ((GameObject)wire[index]).GetComponent<LineData>();
		
		return lineData.id;
	}

	public LineData GetLineData(int index)
	{
		if (index >= wire.Count)
		{
			index = wire.Count - 1;
		}
		
		LineData lineData = ((GameObject)wire[index]).GetComponent<LineData>();
		
		return lineData;
	}

	public int GetLineCount()
	{
		return wire.Count;
	}

	public int GetItemID(int index)
	{
		if (index >= item.Count)
		{
			index = item.Count - 1;
		}
		
		ItemData itemData = ((GameObject)item[index]).GetComponent<ItemData>();
		
		return itemData.id;
	}

	public ItemData GetItemData(int index)
	{
		if (index >= item.Count)
		{
			index = item.Count - 1;
		}

		ItemData itemData = ((GameObject)item[index]).GetComponent<ItemData>();

		return itemData;
	}
	
	public int GetItemCount()
	{
		return item.Count;
	}

	/// <summary>
	/// Returns the position of the first item whose id matches. It returns 0 when the list is empty
	/// or nothing matches, which is the same value as a match at position 0.
	/// </summary>
	public int FindItem(int id)
	{
		int size = item.Count;
		if (size == 0)
		{
			return 0;
		}

		for (int i = 0; i < size; ++i)
		{
			ItemData itemData = ((GameObject)item[i]).GetComponent<ItemData>();
			if (itemData.id == id)
			{
				return i;
			}
		}
		
		return 0;
	}

	public int GetQuestID(int index)
	{
		if (index >= quest.Count)
		{
			index = quest.Count - 1;
		}
		
		QuestData questData = ((GameObject)quest[index]).GetComponent<QuestData>();
		
		return questData.id;
	}

	public QuestData GetQuestData(int index)
	{
		if (index >= quest.Count)
		{
			index = quest.Count - 1;
		}
		
		QuestData questData = ((GameObject)quest[index]).GetComponent<QuestData>();
		
		return questData;
	}

	public int GetQuestCount()
	{
		return quest.Count;
	}

	public float GetFishSize(int id, int index)
	{
		// fishNets[id] gives the catches of that fish id; index is clamped to the last of them.
		List<_FishInfo> fishes = fishNets[id];
		if (index >= fishes.Count)
		{
			index = fishes.Count - 1;
		}
		
		return fishes[index].size;
	}

	public int GetFishCount(int id)
	{
		List<_FishInfo> fishes = fishNets[id];
		
		return fishes.Count;
	}

	public float GetMaxSize(int id)
	{
		return bestFish[id];
	}

	/// <summary>
	/// Keeps the larger size: a smaller size is ignored, and an equal or larger size is stored.
	/// </summary>
	public void SetMaxFishSize(int fishID, float size)
	{
		if (bestFish[fishID] > size)
		{
			return;
		}
		
		bestFish[fishID] = size;
	}

	public int GetTotalFishCount()
	{
		return fishNets.Count();
	}

	/// <summary>
	/// Counts every unlocked fish and adds its sale value to coins, which is added to and not
	/// reset. The value is size times the fish's priceRatio, truncated to int; for example, size
	/// 12.7 with priceRatio 2 adds 25. Each fish object is fetched from GlobalData only to read
	/// priceRatio and is then destroyed. No fish leaves the net here.
	/// </summary>
	public int GetUnlockFishCount(ref int coins)
	{
		IEnumerator<int> keys = fishNets.keys.GetEnumerator();
		int count = 0;
		while (keys.MoveNext())
		{
			int fishID = keys.Current;
			List<_FishInfo> fishes = fishNets[fishID];
			foreach(_FishInfo info in fishes)
			{
				if (info.bLock == false)
				{
					count ++;
					GameObject	fish = GlobalData.Instance().fishObject.GetObject(fishID);
					FishData	fishData = fish.GetComponent<FishData>();
					coins += (int)(info.size * fishData.priceRatio);
					Destroy(fish);
				}			
			}

		}


		return count;

	}

	/// <summary>
	/// sclass is set on the fetched object before copying, so the copy carries it. An id that
	/// yields no object adds nothing.
	/// </summary>
	public void AddRod(int rodID, bool sclass)
	{
		GameObject temp = rodObjects.GetObject(rodID);
		if (temp == null)
		{
			return;
		}

		RodData rodData = temp.GetComponent<RodData>();
		if (sclass == true)
		{
			rodData.SClass = true;
		}
		GameObject newRod = rodData.NewCopyData();
		Destroy(temp);
		newRod.transform.parent = this.transform;
		rod.Add(newRod);
	}

	public void RemoveRod(int index)
	{
		GameObject temp = (GameObject)rod[index];
		if (temp == null)
		{
			return;
		}
		
		// Removing an entry before the selection moves the selection down so it keeps pointing at
		// the same rod: with rod 2 selected, removing 0 gives 1. Removing the selected entry
		// itself leaves the index unchanged.
		if (index < nSelectRod)
		{
			nSelectRod --;
		}

		rod.RemoveAt(index);
		Destroy(temp);
	}

	public void AddLine(int lineID, bool  sclass)
	{
		GameObject temp = lineObjects.GetObject(lineID);
		if (temp == null)
		{
			return;
		}
		
		LineData lineData = temp.GetComponent<LineData>();
		if (sclass == true)
		{
			lineData.SClass = true;
		}
		GameObject newLine = lineData.NewCopyData();
		Destroy(temp);
		newLine.transform.parent = this.transform;
		wire.Add(newLine);
	}

	public void RemoveLine(int index)
	{
		GameObject temp = (GameObject)wire[index];
		if (temp == null)
		{
			return;
		}
		
		// Keeps the line selection on the same line, as RemoveRod does for rods.
		if (index < nSelectLine)
		{
			nSelectLine --;
		}

		wire.RemoveAt(index);
		Destroy(temp);
	}

	/// <summary>
	/// Lures stack by id: an owned id only gains quantity, and any other id creates a new entry
	/// holding the given quantity. An id that yields no object adds nothing.
	/// </summary>
	public void AddLure(int lureID, int quantity)
	{
		for (int i = 0; i < lure.Count; ++i)
		{
			if (((GameObject)lure[i]).GetComponent<LureData>().id == lureID)
			{
				((GameObject)lure[i]).GetComponent<LureData>().Quantity += quantity;
				return;
			}
		}
		
		GameObject temp = lureObjects.GetObject(lureID);
		if (temp == null)
		{
			return;
		}
		
		GameObject newLure = temp.GetComponent<LureData>().NewCopyData();
		Destroy(temp);
		newLure.GetComponent<LureData>().Quantity = quantity;
		newLure.transform.parent = this.transform;
		lure.Add(newLure);
	}

	/// <summary>
	/// Returns -1 for a null slot, 0 when the stack only shrinks, and 1 when the entry is removed,
	/// which happens when quantity is equal to or greater than what is held. With lures [A,B,C] and
	/// 2 selected, removing 0 moves the selection to 1. Removing 2 leaves the index at 2, which is
	/// now past the end, so the selection becomes -1.
	/// </summary>
	public int RemoveLure(int index, int quantity)
	{
		GameObject temp = (GameObject)lure[index];
		if (temp == null)
		{
			return -1;
		}
		
		int result = 0;
		LureData data = temp.GetComponent<LureData>();
		if (data.Quantity > quantity)
		{
			data.Quantity -= quantity;
			result = 0;
		}
		else
		{
			if (index < nSelectLure)
			{
				nSelectLure --;
			}

			lure.RemoveAt(index);
			Destroy(temp);
			if (nSelectLure >= lure.Count)
			{
				nSelectLure = -1;
			}
			result = 1;
		}
		
		return result;	// 0 : lure count 보다 작을때, 1 : 0개 됨
	}

	/// <summary>
	/// Picks the highest-positioned lure whose level is at or below the player's level, scanning
	/// from the end. The result is -1 when no lures are owned or none are usable.
	/// </summary>
	public int SelectEnableLure()
	{
		int cnt = lure.Count;
		if (cnt <= 0)
		{
			nSelectLure = -1;
		}
		else
		{
			for (int i = cnt - 1; i >= 0; --i)
			{
				GameObject	temp = (GameObject)lure[i];
				LureData	data = temp.GetComponent<LureData>();
				if (data.level <= level)
				{
					nSelectLure = i;
					return nSelectLure;
				}
			}
			nSelectLure = -1;	// lure가 사용가능 레벨이 없음.
		}
	
		return nSelectLure;
	}

	/// <summary>
	/// Items stack by id like lures: an existing entry gains quantity, and a new entry is created
	/// otherwise.
	/// </summary>
	public void AddItem(int itemID, int quantity)
	{
		for (int i = 0; i < item.Count; ++i)
		{
			if (((GameObject)item[i]).GetComponent<ItemData>().id == itemID)
			{
				((GameObject)item[i]).GetComponent<ItemData>().Quantity += quantity;
				return;
			}
		}

		GameObject temp = itemObjects.GetObject(itemID);
		if (temp == null)
		{
			return;
		}

		GameObject tempItem = temp.GetComponent<ItemData>().NewCopyData();
		Destroy(temp);
		tempItem.GetComponent<ItemData>().Quantity = quantity;
		tempItem.transform.parent = this.transform;
		item.Add(tempItem);
	}

	/// <summary>
	/// Same as AddItem(itemID, quantity), except a newly created entry gets the given level; adding
	/// to an existing stack leaves its level as it was.
	/// </summary>
	public void AddItem(int itemID, int quantity, int level)
	{
		for (int i = 0; i < item.Count; ++i)
		{
			if (((GameObject)item[i]).GetComponent<ItemData>().id == itemID)
			{
				((GameObject)item[i]).GetComponent<ItemData>().Quantity += quantity;
				return;
			}
		}
		
		GameObject temp = itemObjects.GetObject(itemID);
		if (temp == null)
		{
			return;
		}
		
		GameObject tempItem = temp.GetComponent<ItemData>().NewCopyData();
		Destroy(temp);
		tempItem.GetComponent<ItemData>().Quantity = quantity;
		tempItem.GetComponent<ItemData>().Level = level;
		tempItem.transform.parent = this.transform;
		item.Add(tempItem);
	}

	/// <summary>
	/// Same return codes as RemoveLure: -1 for a null slot, 0 when the stack shrinks, 1 when it is
	/// removed (quantity equal to or greater than what is held). Items have no selection to adjust.
	/// </summary>
	public int RemoveItem(int index, int quantity)
	{
		GameObject temp = (GameObject)item[index];
		if (temp == null)
		{
			return -1;
		}
		
		int result = 0;
		ItemData data = temp.GetComponent<ItemData>();
		if (data.Quantity > quantity)
		{
			data.Quantity -= quantity;
			result = 0;
		}
		else
		{
			item.RemoveAt(index);
			Destroy(temp);
			result = 1;
		}
		
		return result;	// 0 : item count 보다 작을때, 1 : 0개 됨
	}

	/// <summary>
	/// Returns 0 when the fish is added, 1 when the net already holds maxFishNet, and 2 when the
	/// fish's level is above what the tank level allows.
	/// </summary>
	public int AddFish(int fishID, float size, int level)
	{
		if (fishNets.Count() >= maxFishNet)
		{
			return 1;
		}

		// db판매 첫 fishtank요구레벨 이였으나 fishtank 없는 상태에서 4레벨짜리가 있어 전 레벨보다 1이 적어야 한다는 소리이다.
		// 그래서 fishtank레벨을 2, fishtanklevel레벨을 1 적게 한다.
		if (fishTankLevel == 0)
		{
			level --;
		}
		else
		{
			level -= 2;
		}

		// For example, tank level 0 accepts fish up to level 1 (1 - 1 = 0), and tank level 2
		// accepts up to level 4 (4 - 2 = 2); a level 5 fish then returns 2.
		if (fishTankLevel < level)
		{
			return 2;
		}

		_FishInfo f = new _FishInfo();
		f.id = fishID;
		f.size = size;
		f.bLock = false;
		fishNets.Add(fishID, f);
		
		return 0;
	}

	public void RemoveFish(int fishId, int index)
	{
		fishNets.Remove(fishId, index);
	}

	/// <summary>
	/// Removes every unlocked catch under each fish id; after each removal, i steps back so the
	/// same position is examined again.
	/// </summary>
	public void RemoveUnlockFish()
	{		
		IEnumerator<int> keys = fishNets.keys.GetEnumerator();
		while (keys.MoveNext())
		{
			int fishID = keys.Current;
			List<_FishInfo> fishes = fishNets[fishID];
			for (int i = 0; i < fishes.Count; ++i)
			{
				if (fishes[i].bLock == true)
				{
					continue;
				}
				RemoveFish (fishID, i);
				--i;
			}
		}
	}

	/// <summary>
	/// Returns one fish GameObject per catch, with its rigidbody destroyed and FishData.Size set
	/// from the net. These objects are not destroyed here, so the caller must dispose of them.
	/// </summary>
	public List<GameObject> GetAllFishObject()
	{
		List<GameObject> fishList = new List<GameObject>();
		IEnumerator<int> keys = fishNets.keys.GetEnumerator();
		while (keys.MoveNext())
		{
			int fishID = keys.Current;
			List<_FishInfo> fishes = fishNets[fishID];
			foreach(_FishInfo info in fishes)
			{
				GameObject fishObject = GlobalData.Instance().fishObject.GetObject(fishID);
				Destroy(fishObject.rigidbody);
				fishObject.GetComponent<FishData>().Size = info.size;
				fishList.Add(fishObject);
			}	
		}
	
		return fishList;
	}

	/// <summary>
	/// Builds one FishData per catch, with its size and lock state copied from the net. Each source
	/// object is passed to Destroy, which Unity carries out at the end of the frame, so the
	/// returned components should be read within the same frame.
	/// </summary>
	public List<FishData> GetAllFishData()
	{		
		List<FishData> fishList = new List<FishData>();
		IEnumerator<int> keys = fishNets.keys.GetEnumerator();
		while (keys.MoveNext())
		{
			int fishID = keys.Current;
			List<_FishInfo> fishes = fishNets[fishID];
			foreach(_FishInfo info in fishes)
			{
				GameObject fishObject = GlobalData.Instance().fishObject.GetObject(fishID);
				FishData fishData = fishObject.GetComponent<FishData>();
				fishData.Size = info.size;
				fishData.Lock = info.bLock;
				fishList.Add(fishData);
				Destroy(fishObject);
			}	
		}
		
		return fishList;
	}

	/// <summary>
	/// index counts catches across all fish ids in key enumeration order. With 2 catches under the
	/// first key and 3 under the second, index 3 toggles the second catch of the second key. The
	/// change is written back with Replace, because _FishInfo is a struct and info is only a copy.
	/// </summary>
	public void SetLockFish(int index)
	{
		int idx = 0;
		IEnumerator<int> keys = fishNets.keys.GetEnumerator();
		while (keys.MoveNext())
		{
			int fishID = keys.Current;
			List<_FishInfo> fishes = fishNets[fishID];
			for (int j = 0; j < fishes.Count; ++j)
			{
				if (idx == index)
				{
					_FishInfo info = fishes[j];
					if (info.bLock == true)
					{
						info.bLock = false;
					}
					else
					{
						info.bLock = true;
					}

					fishNets.Replace(fishID, j, info);
					return;
				}
				
				idx++;
			}
		}
	}

	/// <summary>
	/// Raises the tank level by one, up to 4, and sets the net capacity from the table; for
	/// example, level 1 becomes 2 with a capacity of 20.
	/// </summary>
	public void FishTankUpgrade()
	{
		if (fishTankLevel >= 4)	// 0 ~ 4
		{
			return;
		}
		
		int[] capacity = new int[5] {10, 15, 20, 25, 30};
		fishTankLevel ++;
		maxFishNet = capacity[fishTankLevel];
	}

	/// <summary>
	/// At most maxQuest (3) quests can be held; further calls are ignored. The quest's new flag is
	/// cleared both on the copy and in GlobalData.
	/// </summary>
	public void AddQuest(int questId)
	{
		if (quest.Count >= maxQuest)
		{
			return;
		}

		GameObject temp = questObjects.GetObject(questId);
		if (temp == null)
		{
			return;
		}
		QuestData data = temp.GetComponent<QuestData>();
		data.NewQuest = false;		
		
		GameObject tempQuest = data.NewCopyData();
		Destroy(temp);
		tempQuest.transform.parent = this.transform;
		quest.Add(tempQuest);

		GlobalData.Instance().SetQuestNew(questId, false);
	}

	public void RemoveQuest(int index)
	{
		GameObject temp = (GameObject)quest[index];
		if (temp == null)
		{
			return;
		}

		quest.RemoveAt(index);
		Destroy(temp);
	}

	/// <summary>
	/// Counts a catch toward each held quest. Ids below 50 count catches of that fish id, ids 50 to
	/// 64 count catches at least targetWeight in size, and ids from 65 up count catches on
	/// targetMap. Every quest whose count has reached targetCount is marked complete in GlobalData
	/// and locally. The return value is the position of the last quest that was counted, or -1 if
	/// none was.
	/// </summary>
	public int CheckQuest(int fishId, float size)
	{
		int comIndex = -1;
		int cnt = quest.Count;
		for (int i = 0; i < cnt; ++i)
		{
			GameObject temp = (GameObject)quest[i];
			QuestData data = temp.GetComponent<QuestData>();
			if (data.id < 50)
			{
				if (data.id == fishId)
				{
					data.CurCount++ ;
					comIndex = i;
				}
			}
			else if (data.id < 65)
			{
				if (data.targetWeight <= size)
				{
					data.CurCount ++;
					comIndex = i;
				}
			}
			else
			{
				if (data.targetMap == GameData.Instance().mapIndex)
				{
					data.CurCount ++;
					comIndex = i;
				}
			}

			if (data.targetCount <= data.CurCount)
			{
				GlobalData.Instance().SetQuestComplete(data.id);
				data.Completed = true;
			}
		}

		return comIndex;
	}

	/// <summary>
	/// Raises level by at most one per call once expPoint reaches nextExpPoint, sets the next
	/// threshold, enables that level's quests, and returns true. expPoint is not reduced here, so
	/// each threshold is compared with the same running total (35, 140, 255, ...). At level 9,
	/// expPoint is pinned to nextExpPoint and the call returns false.
	/// </summary>
	public bool CheckPlayerLevel()
	{
		if (level == 9)
		{
			expPoint = nextExpPoint;
			return false;
		}
		
		if (expPoint >= nextExpPoint)
		{
			level ++;
			
			if (level == 1)			// Lv2 이면
			{
				nextExpPoint = 140;	// 적중수 140개
				for (int i = 10; i < 10 + 9; ++i)
				{
					GlobalData.Instance().SetQuestEnable(i, true);	// 퀘스트 9개 활성
				}

				GlobalData.Instance().SetQuestEnable(50, true);		// 퀘스트 50번 활성
			}
			else if (level == 2)	// Lv3 이면
			{
				nextExpPoint = 255;		// 적중수 255개
				
				for (int i = 19; i < 19 + 12; ++i)
				{
					GlobalData.Instance().SetQuestEnable(i, true);
				}
				
				// The quests in the 50s and 60s enabled in these branches depend on a specific
				// earlier quest being complete at the moment of the level-up; completing it later
				// does not enable them here.
				if (GlobalData.Instance().IsQuestComplete(50) == true)
				{
					GlobalData.Instance().SetQuestEnable(51, true);
				}
			}
			else if (level == 3)
			{
				nextExpPoint = 660;
				
				for (int i = 31; i < 31 + 8; ++i)
				{
					GlobalData.Instance().SetQuestEnable(i, true);
				}
				
				if (GlobalData.Instance().IsQuestComplete(51) == true)
				{
					GlobalData.Instance().SetQuestEnable(52, true);
				}
			}
			else if (level == 4)
			{
				nextExpPoint = 1470;
				if (GlobalData.Instance().IsQuestComplete(53) == true)
				{
					GlobalData.Instance().SetQuestEnable(54, true);
				}
			}
			else if (level == 5)
			{
				nextExpPoint = 3000;
				
				for (int i = 39; i < 39 + 7; ++i)
				{
					GlobalData.Instance().SetQuestEnable(i, true);
				}
				
				if (GlobalData.Instance().IsQuestComplete(56) == true)
				{
					GlobalData.Instance().SetQuestEnable(57, true);
				}
			}
			else if (level == 6)
			{
				nextExpPoint = 6000;
				if (GlobalData.Instance().IsQuestComplete(58) == true)
				{
					GlobalData.Instance().SetQuestEnable(59, true);
				}
			}
			else if (level == 7)
			{
				nextExpPoint = 12400;
				if (GlobalData.Instance().IsQuestComplete(61) == true)
				{
					GlobalData.Instance().SetQuestEnable(62, true);
				}
			}
			else if (level == 8)
			{
				nextExpPoint = 25000;
				
				for (int i = 46; i < 46 + 4; ++i)
				{
					GlobalData.Instance().SetQuestEnable(i, true);
				}
				
				if (GlobalData.Instance().IsQuestComplete(62) == true)
				{
					GlobalData.Instance().SetQuestEnable(63, true);
				}
			}
			return true;
		}
		return false;
	}
}
