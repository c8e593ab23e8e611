/*
 * Shows a swipeable gallery of fish models, keeping three live objects in fishObject: slot 0 in
 * the centre, slot 1 the next entry and slot 2 the previous one, all wrapping around the list.
 * Start fills the slots and the info panel, and taps routed through TouchEnded to MouseButtonUp
 * call MoveNext, MovePrev or SelectFish. A move first updates fishIndex, the counter and the info,
 * and destroys the slot being dropped. It then sets a flag that Update uses to slide the models
 * each frame until a rotate step loads a fresh neighbour. When GuiStatus is 10 the list comes from
 * GlobalData with a fixed count of 56, otherwise from Player.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishNetManager : MonoBehaviour
{
	public Transform[] fishPos;
	public GUITexture fishLock;
	public GameObject maincamera;
	public UI_FishNetFrame fishNetFrame;
	public UIDigitObject digitNum;
	public UI_FishPopupFrame popupFrame;
	public FishNetPosition fishTransform;
	
	public SpriteText fishNames;
	public SpriteText spFishInfo;
	public SpriteText spFishCount;
	
	List<FishData> fishList;
	
	/// <summary>
	/// Three display slots: index 0 is the centred fish, 1 the next and 2 the previous; a null slot
	/// blocks movement in that direction.
	/// </summary>
	GameObject[] fishObject;
	
	int fingerId;
	int curFishId, curFishIdIndex;
	bool  bTouched;
	
	/// <summary>
	/// Only one of these is true at a time, because MoveNext and MovePrev refuse to start while
	/// either is set, so slides never overlap.
	/// </summary>
	bool moveNext = false, movePrev = false;
	int fishIndex;
	float vel1, vel2;
	/// <summary>
	/// Set by SelectFish when a fish is locked; Update fades the lock icon while it holds.
	/// </summary>
	bool bLocked = false;
	void Awake ()
	{
		Destroy(maincamera);
		fishObject = new GameObject[3];
		fishLock.gameObject.active = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		// With GuiStatus 10 the slots are filled from entries 0, 1 and 55 of a list treated as
		// holding 56 fish.
		if(GlobalData.Instance().GuiStatus == 10)
		{
			fishList = GlobalData.Instance().GetAllFishData();
			
			for(int i=0; i<2; i++)
			{
				SetFishObject(i, i);
			}
			SetFishObject(55, 2);
			
			spFishCount.Text = "1/56";
		}
		else
		{
			fishList = Player.Instance().GetAllFishData();
			int totalCount = Player.Instance().GetTotalFishCount();
			if(totalCount == 0)
			{
				spFishCount.Text = "0/"+totalCount;
				return;
			}
			spFishCount.Text = "1/"+totalCount;
			// Loads at most entries 0 and 1, then the last entry into slot 2. With one fish, entry
			// 0 goes into slots 0 and 2 and slot 1 stays null, so MoveNext does nothing.
			int loopCount = totalCount;
			if(totalCount > 2) loopCount = 2;
			
			for(int i=0; i<loopCount; i++)
			{
				SetFishObject(i, i);
			}
			SetFishObject(totalCount-1, 2);
		}
		
		SetFishInfo(0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(moveNext)
			MoveNextUpdate();
		else if(movePrev)
			MovePrevUpdate();
		
		// The alpha drops by 0.01 each frame; at 0 it is reset to 0.5 before hiding, so the next
		// lock starts from 0.5 and fades out in about 50 frames.
		if(bLocked)
		{
			Color col = fishLock.guiTexture.color;
			col.a -= 0.01f;
			if(col.a <= 0.0f)
			{
				col.a = 0.5f;
				fishLock.guiTexture.color = col;
				fishLock.gameObject.active = false;
				bLocked = false;
			}
			else
				fishLock.guiTexture.color = col;
		}
	}
	
	/// <summary>
	/// Fetches the model for list entry index by its id, removes its rigidbody and moves it, its
	/// children and grandchildren to the UI layer. With GuiStatus 10, an entry whose fishAlbum flag
	/// is false is painted solid black. It then copies the pose of fishPos[posIndex], takes that
	/// anchor's parent, and applies the per-id offset and the x component of the per-id scale.
	/// </summary>
	void SetFishObject(int index, int posIndex)
	{
		FishData data = fishList[index];

		fishObject[posIndex] = GlobalData.Instance().fishObject.GetObject(data.id);
		Destroy(fishObject[posIndex].rigidbody);
		GameObject tempObject = fishObject[posIndex];
		int childCount = tempObject.transform.GetChildCount();
		for(int i=0; i < childCount; i++)
		{
			tempObject.transform.GetChild(i).gameObject.layer = GlobalData.Layer.UI;
			if(GlobalData.Instance().GuiStatus == 10 &&
				!GlobalData.Instance().fishAlbum[index] &&
				tempObject.transform.GetChild(i).gameObject.renderer != null)
				tempObject.transform.GetChild(i).gameObject.renderer.material.color = new Color(0, 0, 0, 1);
			
			Transform trans = tempObject.transform.GetChild(i);
			int subCount = trans.GetChildCount();
			for(int j=0; j<subCount; j++)
			{
				trans.GetChild(j).gameObject.layer = GlobalData.Layer.UI;
				if(GlobalData.Instance().GuiStatus == 10 &&
					!GlobalData.Instance().fishAlbum[index] &&
					trans.GetChild(j).gameObject.renderer != null)
					trans.GetChild(j).gameObject.renderer.material.color = new Color(0, 0, 0, 1);
			}
			trans.gameObject.layer = GlobalData.Layer.UI;
		}
		
		tempObject.layer = GlobalData.Layer.UI;
		tempObject.transform.position = fishPos[posIndex].position;
		tempObject.transform.rotation = fishPos[posIndex].rotation;
		tempObject.transform.localScale = fishPos[posIndex].localScale;
		tempObject.transform.parent = fishPos[posIndex].parent;
		tempObject.transform.position += fishTransform.fishTrasform[data.id].position;
		tempObject.transform.localScale *= fishTransform.fishTrasform[data.id].localScale.x;
	}
	
	/// <summary>
	/// The grade table has seven entries, so fd.level must lie in 0..6.
	/// </summary>
	void SetFishInfo(int index)
	{
		FishData fd = fishList[index];
		
		string[] grade = {"E",
			"D", "C", "B", "A", "S", "SS"};
		
		string name = fd.Fishname;
		
		if(GlobalData.Instance().GuiStatus == 10 && !GlobalData.Instance().fishAlbum[index])
			name = "UNKNOWN";
		// Long names break at the first space, e.g. a 15-character name with a space at index 6
		// becomes two lines there; with no space the name stays on one line.
		if(name.Length > 12)
		{
			int i = name.IndexOf(' ');
			if(i >= 0)
				name = name.Insert(i, "\n");
		}
		
		spFishInfo.Text = string.Empty;
		fishNames.Text = name;
		
		// The best size is cut to two decimals, not rounded: 3.456 becomes 345.6, then 345, then
		// 3.45, shown as "3.45 LBS".
		float size = Player.Instance().GetMaxSize(fd.id) * 100.0f;
		size = (int)size;
		float cutSize = 0.01f*size;
		string info = "Grade : "+grade[fd.level] + "\n\nBest : " + string.Format("{0:F2}", cutSize) + " LBS";
		spFishInfo.Text = info;
		
		if(GlobalData.Instance().GuiStatus != 10)
		{
			digitNum.ShowDigitNum();
			
			float s = fd.Size;
			int len = (int)s;
			
			len = len.ToString().Length;
			digitNum.SetDigitNumber(s);
			digitNum.SetDigitPos(new Vector3(38.0f, 160.0f, 0.0f));
			digitNum.ShowLBS(new Vector3(230.0f, 160.0f, 0.0f));
			
			fishNetFrame.FishLock(fd.Lock);
		}
		else if(!GlobalData.Instance().fishAlbum[index])
			spFishInfo.Text = "Unknown fish";
	}
	
	/// <summary>
	/// Only the first finger down is tracked; later fingers are ignored until that one lifts in
	/// TouchEnded.
	/// </summary>
	void TouchBegin(Touch touch)
	{
		if(bTouched) return;
		
		fingerId = touch.fingerId;
		
		bTouched = true;
	}
	
	
	void TouchMoved(Touch touch)
	{
	}
	
	void TouchEnded(Touch touch)
	{
		if(fingerId != touch.fingerId) return;
		
		bTouched = false;
		Vector2 touchPos = touch.position;
		MouseButtonUp(touchPos);
	}
	
	
	/// <summary>
	/// Steps fishIndex forward, wrapping to 0, shows the new entry's info at once, and pins the
	/// centre fish to fishPos[0] before the slide begins.
	/// </summary>
	void MoveNext()
	{
		if(fishObject[1] == null)
			return;
		
		if(moveNext || movePrev) return;
		
		fishIndex++;
		if(GlobalData.Instance().GuiStatus == 10)
		{
			if(fishIndex >= 56) fishIndex = 0;
			spFishCount.Text = (fishIndex+1) + "/56";
		}
		else
		{
			if(fishIndex >= Player.Instance().GetTotalFishCount())
				fishIndex = 0;
			spFishCount.Text = (fishIndex+1) + "/" + Player.Instance().GetTotalFishCount();
		}
		
		GameObject temp;
		temp = fishObject[0];
		temp.transform.parent = fishPos[0];
		temp.transform.position = fishPos[0].position;
		temp.transform.rotation = fishPos[0].rotation;
		SetFishInfo(fishIndex);
		
		if(fishObject[2] != null)
			Destroy(fishObject[2]);
		
		moveNext = true;
	}
	
	void MoveNextUpdate()
	{
		float pos = 0.0f;
		
		pos = fishPos[2].position.x;
		Vector3 nowPos = fishObject[0].transform.position;
		// Targets sit 0.2 past the real stop so SmoothDamp crosses it in finite time; the check
		// below ends the slide once the incoming fish passes the real target.
		nowPos.x = Mathf.SmoothDamp(nowPos.x, pos-0.2f, ref vel1, 0.2f);
		fishObject[0].transform.position = nowPos;
		
		nowPos = fishObject[1].transform.position;
		pos = fishPos[0].position.x + fishTransform.fishTrasform[fishList[fishIndex].id].position.x;
		nowPos.x = Mathf.SmoothDamp(nowPos.x, pos-0.2f, ref vel2, 0.2f);
		fishObject[1].transform.position = nowPos;
		
		// End of moving
		if(nowPos.x < pos)
		{
			// Rotates the slots: the outgoing centre becomes previous, the incoming next becomes
			// centre, and a new next is loaded for fishIndex+1, wrapping to entry 0 after the
			// last.
			fishObject[2] = fishObject[0];
			fishObject[0] = fishObject[1];
			
			int totalFish = 0;
			if(GlobalData.Instance().GuiStatus == 10)
				totalFish = 56;
			else
				totalFish = Player.Instance().GetTotalFishCount();
			
			if(fishIndex+1 < totalFish)
				SetFishObject(fishIndex + 1, 1);
			else
				SetFishObject(0, 1);
			
			// Velocities are cleared so the next slide starts from rest.
			vel1 = 0;
			vel2 = 0;
			moveNext = false;
		}
	}
	
	/// <summary>
	/// Mirror of MoveNext: steps back, wrapping to the last entry, and destroys the next slot
	/// instead.
	/// </summary>
	void MovePrev()
	{
		if(fishObject[2] == null)
			return;
		
		if(moveNext || movePrev) return;
		
		fishIndex--;
		if(GlobalData.Instance().GuiStatus == 10)
		{
			if(fishIndex < 0) fishIndex = 55;
			spFishCount.Text = (fishIndex+1) + "/56";
		}
		else
		{
			if(fishIndex < 0)
				fishIndex = Player.Instance().GetTotalFishCount()-1;
			spFishCount.Text = (fishIndex+1) + "/" + Player.Instance().GetTotalFishCount();
		}
		
		GameObject temp;
		temp = fishObject[0];
		temp.transform.parent = fishPos[0];
		temp.transform.position = fishPos[0].position;
		temp.transform.rotation = fishPos[0].rotation;
		SetFishInfo(fishIndex);
		
		if(fishObject[1] != null)
			Destroy(fishObject[1]);
		
		movePrev = true;
	}
	
	void MovePrevUpdate()
	{
		float pos = 0.0f;
		
		pos = fishPos[1].position.x;
		Vector3 nowPos = fishObject[0].transform.position;
		nowPos.x = Mathf.SmoothDamp(nowPos.x, pos+0.2f, ref vel1, 0.2f);
		fishObject[0].transform.position = nowPos;
		
		nowPos = fishObject[2].transform.position;
		pos = fishPos[0].position.x + fishTransform.fishTrasform[fishList[fishIndex].id].position.x;
		nowPos.x = Mathf.SmoothDamp(nowPos.x, pos+0.2f, ref vel2, 0.2f);
		fishObject[2].transform.position = nowPos;
		
		// End of moving
		if(nowPos.x > pos)
		{
			fishObject[1] = fishObject[0];
			fishObject[0] = fishObject[2];
			
			// Loads the new previous neighbour, fishIndex-1, or the last entry when fishIndex is
			// 0.
			if(fishIndex-1 >= 0)
				SetFishObject(fishIndex-1, 2);
			else
			{
				int totalFish = 0;
				if(GlobalData.Instance().GuiStatus == 10)
					totalFish = 56;
				else
					totalFish = Player.Instance().GetTotalFishCount();
				SetFishObject(totalFish - 1, 2);
			}
			
			vel1 = 0;
			vel2 = 0;
			movePrev = false;	
		}
	}
	
	/// <summary>
	/// Toggles the lock on the centred fish through Player and mirrors the flipped value on the
	/// local FishData so the refreshed info matches. The lock icon appears only on an
	/// unlocked-to-locked change. Does nothing with GuiStatus 10 or an empty list.
	/// </summary>
	void SelectFish()
	{
		if(GlobalData.Instance().GuiStatus == 10) return;
		
		if(fishList.Count == 0) return;
		FishData fishData = fishList[fishIndex];
		bool wasLocked = fishData.Lock;
		Player.Instance().SetLockFish(fishIndex);
		
		fishData.Lock = !wasLocked;
		SetFishInfo(fishIndex);
		if(!wasLocked)
		{
			fishLock.gameObject.active = true;
			bLocked = true;
		}
	}
	
	
	void MouseButtonDown(Vector3 pos)
	{
	}
	void MouseMoved(Vector3 pos)
	{
	}
	
	void MouseButtonUp(Vector3 touchPos)
	{
		// Tap zones in screen pixels, all within 200 of the vertical centre: the rightmost 200
		// pixels go forward, the leftmost 200 go back, and a 400-wide box around the horizontal
		// centre selects. Where zones overlap on narrow screens, the earlier test wins.
		if(touchPos.x > Screen.width - 200 && touchPos.y > Screen.height*0.5f-200 && touchPos.y < Screen.height*0.5f + 200)
		{
			MoveNext();
		}
		else if(touchPos.x < 200 && touchPos.y > Screen.height*0.5f-200 && touchPos.y < Screen.height*0.5f + 200)
		{
			MovePrev();
		}
		else if(touchPos.x < Screen.width*0.5f+200 && touchPos.x > Screen.width*0.5f-200 &&
			touchPos.y > Screen.height*0.5f-200 && touchPos.y < Screen.height*0.5f + 200)
		{
			SelectFish();
		}
	}
}
