/*
 * Holds one quest's definition and progress flags as a component, and copies them either to a new
 * object that persists across scenes or into an existing QuestData.
 */
using UnityEngine;

public class QuestData : MonoBehaviour {

	public int id;							//id
	public string title;					//퀘스트제목
	public string titleKR;
	public int rewardExp;					//exp보상
	public int rewardCoin;				//coin보상
	public int rewardBuck;				//buck보상
	public int targetCount;					//대상물고기 마리수
	public int targetWeight;					//대상물고기 무게 
	public int targetMap;
	public int infoText;
	
	public string QuestTitle
	{
		get
		{
			// Returns titleKR only when the global language is Korean; every other language gets
			// title.
			if (GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.KOREA)
			{
				return titleKR;
			}
			else
			{
				return title;
			}
		}
	}
	
	//퀘스트 진행여부
	private bool bEnable = false;
	public bool Enabled
	{
		get{return bEnable;}
		set{bEnable = value;}
	}

	private bool bNewQuest = true;
	public bool NewQuest
	{
		get{return bNewQuest;}
		set{bNewQuest = value;}
	}
	
	//퀘스트 진행중
	private bool bProgress = false;
	public bool Progressed
	{
		get{return bProgress;}
		set{bProgress = value;}
	}
	//퀘스트완료여부
	private bool bCompleted = false;
	public bool Completed
	{
		get{return bCompleted;}
		set{bCompleted = value;}
	}

	//현재 진행중인 어획 카운트
	private int curCount = 0;
	public int CurCount
	{
		get{return curCount;}
		set{curCount = value;}
	}


	//퀘스트 데이터
	public GameObject NewCopyData()
	{		
		// The copy sits on a new GameObject marked DontDestroyOnLoad, so it survives scene loads.
		// Every field except Completed is copied, so the new copy starts with Completed false.
		GameObject obj = new GameObject("QuestObject");
		
		QuestData data = obj.AddComponent<QuestData>();
		data.id = id;
		data.title = title;
		data.titleKR = titleKR;
		data.rewardCoin = rewardCoin;
		data.rewardBuck = rewardBuck;
		data.rewardExp = rewardExp;
		data.targetCount = targetCount;
		data.targetWeight = targetWeight;
		data.targetMap = targetMap;
		data.infoText = infoText;
		data.bEnable = bEnable;
		data.bNewQuest = bNewQuest;
		data.bProgress = bProgress;
		data.curCount = curCount;
		
		DontDestroyOnLoad(obj);
		return obj;
	}
	public void NewCopyData(ref QuestData data)
	{
		// Writes into the given component in place. As above, the target's Completed value is left
		// as it was.
		data.id = id;
		data.title = title;
		data.titleKR = titleKR;
		data.rewardCoin = rewardCoin;
		data.rewardBuck = rewardBuck;
		data.rewardExp = rewardExp;
		data.targetCount = targetCount;
		data.targetWeight = targetWeight;
		data.targetMap = targetMap;
		data.infoText = infoText;
		data.bEnable = bEnable;
		data.bNewQuest = bNewQuest;
		data.bProgress = bProgress;
		data.curCount = curCount;
	}
}
