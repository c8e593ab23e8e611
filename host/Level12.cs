// Level 12, the quest board, loaded over the map: QuestSceneManager on the root (closing destroys
// it), the three boards with their mark and fish under the scrolled QuestBoardProcess, and the
// quest details popup, kept inactive until a board is tapped.
using UnityEngine;

public static partial class Levels
{
	static void Level12()
	{
		GameObject root = Obj("QuestScene", null, 0, 0, 0, UI, false);
		root.tag = "TouchObject";
		QuestSceneManager scene = root.AddComponent<QuestSceneManager>();
		Transform t = root.transform;

		QuestBoardProcess boards = Add<QuestBoardProcess>("QuestBoards", t, 0, 0, 0, UI);
		boards.fishTextures = Mats("QuestFish", 50);
		boards.board = new Transform[3];
		boards.questMark = new GameObject[3];
		boards.questFish = new GameObject[3];
		float[] boardY = { 250, -40, -330 };
		for (int i = 0; i < 3; i++)
		{
			boards.board[i] = Image("QuestBoard" + i, boards.transform, 0, boardY[i]).transform;
			boards.questMark[i] = Image("QuestMark" + i, boards.board[i], 70, 90);
			boards.questFish[i] = Image("QuestFish" + i, boards.board[i], 0, -10);
		}
		scene.boardProcess = boards;

		GameObject popupObj = Obj("QuestInfoPopup", t, 0, 0, -20, UI, false);
		QuestInfoPopup popup = popupObj.AddComponent<QuestInfoPopup>();
		Transform p = popupObj.transform;
		popup.spriteMan = Sprites("QuestInfoSprites", p, UI);
		popup.spQuestTitle = Text("QuestTitle", p, 0, 300, UI);
		popup.spQuestInfo = Text("QuestInfo", p, 0, 240, UI);
		popup.spQuestPurpose = Text("QuestPurpose", p, 60, -130, UI);
		popup.spQuestReward = Text("QuestReward", p, 0, -370, UI);
		popup.questFish = Image("QuestInfoFish", p, -150, -130);
		scene.infoPopup = popup;

		root.SetActive(true);
	}
}
