using UnityEngine;

/// <summary>
/// The quest board scene (level 12), loaded over the map. The three boards show the player's own
/// quests first, then the enabled quests never taken yet. A tap on a board opens its details; their
/// first button accepts an offered quest or collects a completed one, the second closes them. A drag
/// scrolls the boards, or the details while they are open.
/// </summary>
public class QuestSceneManager : MonoBehaviour {

	public QuestBoardProcess boardProcess;
	public QuestInfoPopup infoPopup;

	// Per board: the quest id (-1 for an empty board) and its index in the player's list (-1 for
	// an offered quest).
	int[] boardQuest;
	int[] playerIndex;

	int fingerId;
	bool bTouched = false;
	bool bMoved = false;
	float lastMove;
	int selectBoard = -1;
	int selectButton = 0;

	bool bPopup = false;
	int popupBoard;
	bool bClose = false;

	void Start()
	{
		boardQuest = new int[3];
		playerIndex = new int[3];

		infoPopup.gameObject.SetActive(true);
		infoPopup.CreateInfoPopup();
		infoPopup.gameObject.SetActive(false);

		SetBoards();
		boardProcess.MoveIn = true;
	}

	void Update()
	{
		if(bClose && !boardProcess.MoveOut)
			Destroy(transform.root.gameObject);
	}

	/// <summary>
	/// Closes the quest scene: the boards slide out, then the scene's root is destroyed. False while
	/// the boards are still moving or the details are open.
	/// </summary>
	public bool SceneClose()
	{
		if(bClose || bPopup || boardProcess.MoveIn || boardProcess.MoveOut)
			return false;

		boardProcess.MoveOut = true;
		bClose = true;
		return true;
	}

	void SetBoards()
	{
		Player player = Player.Instance();
		int count = 0;

		for(int i = 0; i < player.GetQuestCount() && count < 3; ++i)
		{
			QuestData data = player.GetQuestData(i);
			playerIndex[count] = i;
			SetBoard(count, data.id, data.Completed ? 1 : 2, data.Completed);
			count++;
		}

		for(int id = 0; id < GlobalData.Instance().questObject.ObjectCount && count < 3; ++id)
		{
			GameObject obj = GlobalData.Instance().GetQuestData(id);
			QuestData data = obj.GetComponent<QuestData>();
			if(data.Enabled && data.NewQuest)
			{
				playerIndex[count] = -1;
				SetBoard(count, id, 0, false);
				count++;
			}
			Destroy(obj);
		}

		for(; count < 3; ++count)
		{
			boardQuest[count] = -1;
			boardProcess.board[count].gameObject.active = false;
		}
	}

	// Kind: fish quests (ids below 50), weight quests (50 to 64) and spot quests. Mark: 0 new,
	// 1 completed, 2 none. Fish quests show their fish, whose id is the quest's.
	void SetBoard(int index, int id, int mark, bool completed)
	{
		boardQuest[index] = id;
		boardProcess.board[index].gameObject.active = true;

		int type = 2;
		if(id < 50)
			type = 0;
		else if(id < 65)
			type = 1;

		boardProcess.SetBoardType(index, type, completed);
		boardProcess.SetBoardMarkType(index, mark);
		boardProcess.SetBoardFishType(index, type == 0 ? id : -1, type);
	}

	void OpenPopup(int index)
	{
		QuestData data;
		GameObject obj = null;
		if(playerIndex[index] >= 0)
		{
			data = Player.Instance().GetQuestData(playerIndex[index]);
		}
		else
		{
			obj = GlobalData.Instance().GetQuestData(boardQuest[index]);
			data = obj.GetComponent<QuestData>();
		}

		string purpose;
		if(data.id >= 65)
		{
			string[] mapName = { "Sunny Beach", "Sea around the lighthouse",
				"Twin rocky island", "Marian Trench", "Drift ice sea" };
			purpose = "Catch " + data.targetCount + " fish at\n" + mapName[data.targetMap];
		}
		else if(data.id >= 50)
		{
			purpose = "Catch " + data.targetCount + " fish\nover " + data.targetWeight + " lbs";
		}
		else
		{
			GameObject fish = GlobalData.Instance().fishObject.GetObject(data.id);
			purpose = "Catch " + data.targetCount + "\n" + fish.GetComponent<FishData>().Fishname;
			Destroy(fish);
		}

		string reward = "Coins : " + data.rewardCoin + "\nBucks : " + data.rewardBuck + "\nExp : " + data.rewardExp;

		infoPopup.gameObject.SetActive(true);
		infoPopup.questFish.active = data.id < 50;
		infoPopup.SetQuestInfo(data.QuestTitle, "(" + data.CurCount + "/" + data.targetCount + ")", purpose, reward,
			data.id < 50 ? boardProcess.fishTextures[data.id] : null);

		// Button labels: 0 accept, 1 collect, any other close.
		if(playerIndex[index] < 0)
			infoPopup.SetButtonText(0);
		else if(data.Completed)
			infoPopup.SetButtonText(1);
		else
			infoPopup.SetButtonText(2);

		if(obj != null)
			Destroy(obj);

		popupBoard = index;
		bPopup = true;
	}

	void ClosePopup()
	{
		infoPopup.ClosePopup();
		infoPopup.gameObject.SetActive(false);
		bPopup = false;
	}

	void AcceptQuest()
	{
		Player.Instance().AddQuest(boardQuest[popupBoard]);
		GlobalData.Instance().fileIO.DataSave();
	}

	void CollectQuest()
	{
		Player player = Player.Instance();
		QuestData data = player.GetQuestData(playerIndex[popupBoard]);

		player.Coins += data.rewardCoin;
		player.Bucks += data.rewardBuck;
		player.ExpPoint += data.rewardExp;
		player.CheckPlayerLevel();

		player.RemoveQuest(playerIndex[popupBoard]);
		GlobalData.Instance().fileIO.DataSave();
	}

	void TouchBegin(Touch touch)
	{
		if(bTouched || bClose || boardProcess.MoveIn || boardProcess.MoveOut)
			return;

		fingerId = touch.fingerId;
		bTouched = true;
		bMoved = false;
		lastMove = 0;

		if(bPopup)
		{
			selectButton = infoPopup.CheckButtonTouch(touch.position);
			if(selectButton > 0)
				infoPopup.SetButtonState(selectButton - 1, true);
		}
		else
		{
			selectBoard = boardProcess.CheckBoardTouch(touch.position);
			if(selectBoard >= 0 && boardQuest[selectBoard] >= 0)
				boardProcess.SelectBoard(selectBoard, true);
			else
				selectBoard = -1;
		}
	}

	void TouchMoved(Touch touch)
	{
		if(!bTouched || fingerId != touch.fingerId)
			return;

		float x = touch.deltaPosition.x;
		float move = touch.deltaPosition.y;
		TouchManager.TouchPoint(ref x, ref move, false);
		if(move == 0)
			return;

		bMoved = true;
		lastMove = move;

		if(bPopup)
			infoPopup.MovePopup(move);
		else
			boardProcess.MoveBoard(move);
	}

	void TouchEnded(Touch touch)
	{
		if(!bTouched || fingerId != touch.fingerId)
			return;

		bTouched = false;

		if(bPopup)
		{
			if(selectButton > 0)
				infoPopup.SetButtonState(selectButton - 1, false);

			if(bMoved)
			{
				infoPopup.Scrolling(lastMove);
				return;
			}

			int button = infoPopup.CheckButtonTouch(touch.position);
			if(button == 0 || button != selectButton)
				return;

			if(button == 1 && playerIndex[popupBoard] < 0)
				AcceptQuest();
			else if(button == 1 && Player.Instance().GetQuestData(playerIndex[popupBoard]).Completed)
				CollectQuest();

			ClosePopup();
			SetBoards();
			return;
		}

		if(selectBoard >= 0)
			boardProcess.SelectBoard(selectBoard, false);

		if(bMoved)
		{
			boardProcess.Scrolling(lastMove);
			return;
		}

		if(selectBoard >= 0 && boardProcess.CheckBoardTouch(touch.position) == selectBoard)
			OpenPopup(selectBoard);
	}
}
