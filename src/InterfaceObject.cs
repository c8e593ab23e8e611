/*
 * Runs the catch-result screen. ShowResultScreen checks the catch against the player's best size
 * and quests, fills the texts, shows the two buttons and sets up a weight counter. Update counts
 * the shown weight up and, once resultFish sets bResultEnd and the count is done, plays a
 * first-catch or new-record mark animation. TouchBegin highlights the button under a finger and
 * TouchEnded acts on release, either adding the fish or opening a modal popup. Leaving the screen
 * runs HideResultScreen and returns the game to the idle state.
 */
using UnityEngine;
using System;

public class InterfaceObject : MonoBehaviour {
	public RF_SpriteManager spMan;
	public PopupDisplay popup;
	public ResultFish resultFish;
	 public GameState gameState;
	
	public SpriteText spfishName;
	public SpriteText spFishInfo;
	public SpriteText spInfoText;
	public SpriteText spFishCount;
	public UIDigitObject digitObject;
	public Transform newFishMark;
	public GameObject popupPrefab;
	
	public AudioClip[] soundEffect;
	private UIPopupMessage popupMsg;
	
	/// <summary>
	/// Best size before this catch, read before the new weight is saved; zero marks a first catch
	/// and picks mark child 0 and the non-turning end phase.
	/// </summary>
	private float maxWeight = 0.0f;
	
	private float targetWeight = 0.0f;
	private float curWeight = 0.0f;
	private float deltaWeight = 0.0f;
	
	/// <summary>
	/// Mark animation phase: 0 idle, 1 growing, 2 settling, 3 and 4 alternating turns, 5 stopped;
	/// Update does nothing in 0 or 5.
	/// </summary>
	private int	bNewMark = 0;
	private bool bNewRecord = false;
	private float vel = 0;
	private float newMarkRotTime;
	
	private bool bPopup = false;
	private byte popupType = 0;
	
	/// <summary>
	/// Finger that began the tracked touch; TouchEnded ignores any other finger.
	/// </summary>
	private int fingerId;
	private bool bTouched = false;
	/// <summary>
	/// Button pressed at touch begin, 1 or 2, or 0 for none; adding the fish needs both the press
	/// and the release on button 1.
	/// </summary>
	private int selectResult = 0;
	
	/// <summary>
	/// isFirstComplete limits the review prompt to once per object lifetime; isFirstCompletePopup
	/// makes button 1 on the next closed popup open the review page.
	/// </summary>
	bool isFirstComplete = false;
	bool isFirstCompletePopup = false;
	
	// Use this for initialization
	void Awake () {

	}
	
	void Start () {		
		newFishMark.gameObject.SetActiveRecursively(false);	
		gameObject.SetActiveRecursively(false);
		
		audio.volume = GlobalData.Instance().option.soundVolume;
	}
	
	// Update is called once per frame
	void Update () {	

		if(bNewMark == 1)
		{
			// Grows toward 1500 but switches at 1490, since SmoothDamp only approaches its target
			// and this phase would otherwise never end.
			float size=newFishMark.localScale.y;			
			size = Mathf.SmoothDamp(size, 1500f, ref vel, 0.1f);			
			newFishMark.localScale= Vector3.one * size;	
	
			if(newFishMark.localScale.y > 1490.0f)
			{
				bNewMark = 2;
				vel=0.0f;
			}
		}
		else if( bNewMark == 2 )
		{		
			float size = newFishMark.localScale.y;			
			size = Mathf.SmoothDamp(size, 1100f, ref vel, 0.05f);			
			newFishMark.localScale=Vector3.one * size;
		
			if(newFishMark.localScale.y < 1210.0f)
			{
				// A first catch stops here without turning; a new record enters the turning loop,
				// timed from now.
				if(maxWeight == 0.0f)
					bNewMark = 5;
				else
					bNewMark = 3;
				
				newMarkRotTime = Time.time;
				vel=0.0f;
			}
		}		
		else if( bNewMark == 3 )
		{						
			// Holds 1.5 s, then eases toward 90 degrees for 0.5 s and hands over to phase 4, which
			// does the same toward 270 and hands back, so the mark flips until it is hidden.
			if(Time.time - newMarkRotTime > 1.5f)
			{
				float rot = newFishMark.eulerAngles.y;
				rot = Mathf.SmoothDampAngle(rot, 90, ref vel, 0.2f);
				newFishMark.eulerAngles = new Vector3(0, rot, 0);
				
				if(Time.time - newMarkRotTime > 2.0f)
				{
					bNewMark = 4;
					newMarkRotTime = Time.time;
					vel=0.0f;
				}
			}
				
		}
		else if( bNewMark == 4 )
		{
			
			if(Time.time - newMarkRotTime > 1.5f)
			{
				float rot = newFishMark.eulerAngles.y;				
				rot = Mathf.SmoothDampAngle(rot, 270, ref vel, 0.2f);
				newFishMark.eulerAngles = new Vector3(0, rot, 0);
				
				if(Time.time - newMarkRotTime > 2.0f)
				{
					bNewMark = 3;
					newMarkRotTime = Time.time;
					vel=0.0f;
				}
			}
		}		
	
	
		if(resultFish.bResultEnd)
		{
			// E.g. weight 12.345 gives a step of 0.61725 and a target of 12.35; twenty steps reach
			// 12.345, the twenty-first overshoots and is clamped, so the exact comparison then
			// holds.
			if(curWeight != targetWeight)
			{
				curWeight+= deltaWeight; 
				if( curWeight > targetWeight)
					curWeight = targetWeight;
				
				digitObject.SetDigitNumber(curWeight);			
			}
			else{
				// Reached only after the count ends; shows child 0 for a first catch or child 1
				// for a record, resets scale and angle, and starts phase 1. Clearing bResultEnd
				// afterwards stops this from running again every frame.
				if(maxWeight == 0.0f)
				{					
					newFishMark.GetChild(0).gameObject.active = true;
					newFishMark.localScale = Vector3.one;
					newFishMark.eulerAngles = new Vector3(0, 270, 0);
					
					bNewMark = 1;

					audio.clip = soundEffect[(int)_EffectSound.snd_NewRecode];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				else if(bNewRecord)
				{
					newFishMark.GetChild(1).gameObject.active = true;
					newFishMark.localScale = Vector3.one;
					newFishMark.eulerAngles = new Vector3(0, 270, 0);
					
					bNewMark = 1;
					bNewRecord = false;
					
					
					audio.clip = soundEffect[(int)_EffectSound.snd_NewRecode];
					audio.volume = GlobalData.Instance().option.soundVolume;
					audio.Play();
				}
				
				resultFish.bResultEnd = false;
			}
		}		
	}
	
		
	void TouchBegin(Touch touch)
	{
		if( bTouched )
			return;
		
		bTouched  = true;
		
		fingerId = touch.fingerId;
		
		Vector3 v;
		v = touch.position;

		TouchManager.TouchPoint(ref v.x, ref v.y, false);


		// While a popup is open nothing is highlighted.
		if( bPopup  == false )
		{
			int index = CheckTouch(v);
		
			if( index == 0 || index > 2)
				return;

			selectResult = index;
			popup.SetButtonState(index, true);
		}
		
	}
	void TouchMoved(Touch touch)
	{
	}
	void TouchEnded(Touch touch)
	{
		{
			print ("InterfaceObject = touchEnd");
			if( bTouched == false || fingerId != touch.fingerId )
				return;
			
			bTouched = false;
			
			Vector3 v;
			v = touch.position;
			
			// A release off every popup button (index 0) keeps the popup open; any button destroys
			// the whole prefab instance and then falls through to hide the result screen.
			if(bPopup)
			{
				int index = popupMsg.CheckButtonTouch(v);
				
				print("popup true checkButton = " + index);
				
				if(index == 0)
					return;
				
				popupMsg.DestroyPopup();				
				Destroy(popupMsg.gameObject.transform.parent.gameObject);
				
				popupMsg = null;
				
				bPopup = false;
				
				if(isFirstCompletePopup == true)
				{
					if(index == 1)
					{
						Support.ShowRewviewPage();
					}
					
					isFirstCompletePopup = false;
				}
				
			}
			
			
			else
			{
				print("popup false");
				popup.SetButtonState(selectResult, false);
			
                // A release off both buttons keeps the screen up; button 2, or a release on button
                // 1 after a press elsewhere, hides it without adding the fish.
                int index = CheckTouch(touch.position);
								
				if ( index == 0 ){
					print("check touch = none");
                    return;
                }

				if(selectResult == index && index == 1)
				{
					GameData modelData = GameData.Instance();
					// Result 1 or 2 each opens its own popup and keeps this screen; after a
					// success, a net that now holds exactly MaxFishNet also opens a popup.
					int result = Player.Instance().AddFish(modelData.FishID, modelData.FishSize, modelData.FishLevel);
						
					Debug.Log("errorNo = " + result);
						
					if(result == 1)
					{
						popup.HideAll();
						
						ShowPopup(29);
						
						return;
					}
					
					if(result == 2)
					{
						popup.HideAll();
						
						ShowPopup(41);
						
						return;
					}
					else if(Player.Instance().GetTotalFishCount() == Player.Instance().MaxFishNet)
					{
						popup.HideAll();
						ShowPopup(40);
						
						return;
					}
				}
            }

			HideResultScreen();	
			gameState.ChangeState(GameState._State.state_Idle);
		}
	}
	
	public void ShowResultScreen(int id, string name, float weight)	{


        FishData data = GameData.Instance().fishData;

		// A negative questID is handled as no quest: popup style 0 and grade text; otherwise quest
		// progress is shown.
		int questID = Player.Instance().CheckQuest(id, weight);
		
		gameObject.SetActiveRecursively(true);	

		resultFish.Show(data.id);

		if(questID < 0)
		{
			popup.ShowResult(0);
		}
		else
		{
			popup.ShowResult(1);
		}

		digitObject.ShowDigitNum();
		
		// Each extra digit in the integer part shifts the number and its LBS label by 19 px; e.g.
		// 123.4 has 3 digits, which puts the digits at x -22 and LBS at x 153.
		int temp = (int)weight;					
		temp = temp.ToString().Length;
		
		digitObject.SetDigitPos(new Vector3(-60 + 19*(temp -1), -55, 0));
		digitObject.ShowLBS(new Vector3(115 + 19*(temp-1), -55, 0));
		
		int gold = 0;
		float maxSize = Player.Instance().GetMaxSize(id);

		maxWeight = maxSize;
				
		// First catch: marks the album entry and saves it, shows this weight as the best, and
		// gives no buck.
		if(maxSize == 0)
		{
			maxSize = weight;
			GlobalData.Instance().fishAlbum[id] = true;
			GlobalData.Instance().fileIO.AlbumSave();
		}
		else if(maxSize+0.01f <= weight)
		{
			gold = 1;
			bNewRecord = true;
		}
		

		Player.Instance().Bucks = Player.Instance().Bucks + gold;
		Player.Instance().SetMaxFishSize(id, weight);
		string[] fishLevelStr = new string[]{"E", "D", "C", "B", "A", "S", "SS"};
		
		string newName = (string)name.Clone();
		
		// Long names break at the first space; the newline goes before the space, so "Yellowfin
		// Tuna Giant" becomes "Yellowfin" over " Tuna Giant".
		if(newName.Length > 14)
		{
			int pos = newName.IndexOf(' ');
			if(pos >= 0)
				newName = newName.Insert(pos, "\n");
		}
			
		spfishName.Text = newName;
		spInfoText.Text = string.Empty;
		
		
		if(questID < 0 )
		{
			spFishInfo.Text = "Grade : " + fishLevelStr[data.level] ;
			spFishInfo.Text += "\nBest : " + String.Format("{0:F2}", maxSize) + " LBS";
		}
		else
		{
			QuestData questData = Player.Instance().GetQuestData( questID );
				
			print("questID = " + questData.id);
				
			// 65 and up names the map from mapIndex (0 to 4), 50 to 64 shows a weight target, and
			// lower ids show the fish name.
			if(questData.id >= 65) // marlin
			{
				string[] questDesStr = { "Sunny Beach", "Sea around the lighthouse",
					"Twin rocky island", "Marian Trench", "Drift ice sea" };
					
				spFishInfo.Text = 	questDesStr[GameData.Instance().mapIndex] + " " +
									questData.CurCount + "/" + questData.targetCount;
			}
			else if(questData.id >= 50)
			{
				if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
				{
					spFishInfo.Text = "Over " + questData.targetWeight + "lbs (" + 
										questData.CurCount + "/" + questData.targetCount + ")";
				}
				else
				{
					spFishInfo.Text = questData.targetWeight + "lbs 이상(" + 
										questData.CurCount + "/" + questData.targetCount + ")";
				}
			}
			
			else
			{
				spFishInfo.Text = name + " (" + questData.CurCount + "/" + questData.targetCount + ")";
			}
			
			if( questData.CurCount >= questData.targetCount )
			{
				if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH )
				{
					 spInfoText.Text += "Quest Completed.\n";
				}
				else
				{
					spInfoText.Text += "퀘스트를 완료했습니다.\n";
				}
				
				print("퀘스트 완료.............." +
				      "  review = " + GlobalData.Instance().option.writeReview +
						" questData.id = " + questData.id +
						" isFirstComplete = " + isFirstComplete);
				// The prompt is armed only when quest id 0 completes and no review is recorded;
				// writeReview is set here at once.
				if(GlobalData.Instance().option.writeReview == false &&
				   questData.id == 0 && isFirstComplete == false)
				{
					GlobalData.Instance().option.writeReview = true;
					isFirstComplete = true;
					isFirstCompletePopup = true;
				}
			}
				

			spFishInfo.Text += "\nBest : " + String.Format("{0:F2}", maxSize) + " LBS";
		}
		
		if(gold > 0)
		{
			if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
			{
				spInfoText.Text += "You've got 1 Bucks.";
			}
			else
			{
				spInfoText.Text += "1 Bucks를 얻었습니다.";
			}
		}
		
		
		spFishCount.Text = Player.Instance().GetTotalFishCount() + "/" + Player.Instance().MaxFishNet;
		if(GlobalData.Instance().Language == (int)GlobalData.LANGUAGE.ENGLISH)
		{
			spFishCount.Text += "(Restriction Grade ";
		}
		else
		{
			spFishCount.Text += "(제한 등급 ";
		}
		string[] tankSizeStr = {"D", "B", "A", "S", "SS"};
		spFishCount.Text += tankSizeStr[Player.Instance().fishTankLevel] + ")";
		
		// Rounds the target to two decimals by formatting it and parsing it back, so the counter
		// stops on a two-decimal value.
		targetWeight = System.Convert.ToSingle(String.Format("{0:F2}", weight));
		curWeight = 0.0f;
		
		deltaWeight = weight * 0.05f;
		
		//new mark
		newFishMark.GetChild(0).gameObject.active = false;
		newFishMark.GetChild(1).gameObject.active = false;
		
		
		
		// sound
		audio.clip = soundEffect[(int)_EffectSound.snd_Result_Show];
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
	}
	
	//====================================================================
	public void HideResultScreen() 
	{	
		newFishMark.gameObject.SetActiveRecursively(false);
		
		digitObject.HideDigitNum();
		
		digitObject.HideLBS();
		
		gameObject.SetActiveRecursively(false);	
		resultFish.Release();
		popup.HideAll();
		
		selectResult = 0;
	}
	
	/// <summary>
	/// Converts the point with TouchPoint and tests a 240 by 120 box centred on each button, button
	/// 1 first; points on an edge miss.
	/// </summary>
	int CheckTouch (Vector3 pos){
		
		TouchManager.TouchPoint(ref pos.x, ref pos.y, true);
		
		Vector3 posButton = popup.getButton1Pos();
		if(posButton.x -120 < pos.x &&  
			posButton.x +120 > pos.x && 
			posButton.y -60 < pos.y && 
			posButton.y +60 > pos.y 
			) 
		{
			return 1;
		}

		posButton = popup.getButton2Pos();
		if(posButton.x -120 < pos.x &&  
			posButton.x +120 > pos.x && 
			posButton.y -60 < pos.y && 
			posButton.y +60 > pos.y 
			) 
		{
			return 2;
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Wires the UIPopupMessage on the prefab's first child; bPopup then sends the next release to
	/// it.
	/// </summary>
	void ShowPopup(int msg)
	{
		GameObject go = Instantiate( popupPrefab ) as GameObject;	
		
		popupMsg = go.transform.GetChild(0).GetComponent<UIPopupMessage>();
		
		popupMsg.CreatePopup((int)UIPopupMessage._PopupButtonState.BS_YES_NO);
		popupMsg.PopupMessage(msg, new Vector3(0, -33.5f, -10));
		popupMsg.PopupButton((int)UIPopupMessage._ButtonState.BTN_YES_NO);
		
		bPopup = true;
		popupType = 1;		
	}
	void ShowPopup2(int msg)
	{
		GameObject go = Instantiate( popupPrefab ) as GameObject;	
		
		popupMsg = go.transform.GetChild(0).GetComponent<UIPopupMessage>();

		popupMsg.CreatePopup((int)UIPopupMessage._PopupButtonState.BS_YES_NO);
		popupMsg.PopupMessage(msg, new Vector3(0, -33.5f, -10));
		popupMsg.PopupButton((int)UIPopupMessage._ButtonState.BTN_OK);
		
		bPopup = true;
		popupType = 2;		
	}
	
	enum _EffectSound { snd_Result_Show, snd_NewRecode, snd_Fish };
}
