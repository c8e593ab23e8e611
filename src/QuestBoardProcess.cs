/*
 * Animates, restyles and hit-tests three quest boards, and scrolls their shared parent up and
 * down. Awake records each board's placed position and rotation, then parks all three at x = -586
 * tilted to 30 degrees. Setting MoveIn or MoveOut lets Update ease the boards back to the recorded
 * pose or out to the parked pose. Scrolling takes priority over both in Update, and all three
 * animations share the vel array.
 */
using UnityEngine;

public class QuestBoardProcess : MonoBehaviour {

	public Transform[] board;
	public GameObject[] questFish;
	public GameObject[] questMark;
	public Material[] fishTextures;
	private Vector3[] boardPosition;
	private Vector3[] boardRotation;
	private Vector3 boardScale;

	public bool MoveIn
	{
		get{	return moveIn;	}
		set
		{
			moveIn = value;
			// Zeroing every velocity on assignment keeps the speed of an earlier animation from
			// carrying into the next SmoothDamp run.
			vel[0] = vel[1] = vel[2] = vel[3] = vel[4] = vel[5] = 0;
		}
	}
	public bool MoveOut
	{
		get{	return moveOut;	}
		set
		{
			moveOut = value;
			vel[0] = vel[1] = vel[2] = vel[3] = vel[4] = vel[5] = 0; 
		}
	}
	private bool moveIn = false;
	private bool moveOut = false;

	private bool scrolling = false;
	private float scrollTarget = 0;
	/// <summary>
	/// Even entries hold x-position velocities and odd entries hold x-rotation velocities for
	/// boards 0, 1 and 2; entry 0 is also reused by scrolling.
	/// </summary>
	private float[] vel;

	void Awake()
	{
		vel = new float[6];
		boardPosition = new Vector3[3];
		boardPosition[0] = board[0].position;
		boardPosition[1] = board[1].position;
		boardPosition[2] = board[2].position;
		boardRotation = new Vector3[3];
		boardRotation[0] = board[0].eulerAngles;
		boardRotation[1] = board[1].eulerAngles;
		boardRotation[2] = board[2].eulerAngles;
		// Only board 1's scale is stored, and SelectBoard applies it to every board.
		boardScale = board[1].localScale;

		Vector3 pos = board[0].position;
		pos.x = -586;
		board[0].position = pos;
		Vector3 rot = board[0].eulerAngles;
		rot.x = 30;
		board[0].eulerAngles = rot;
		pos = board[1].position;
		pos.x = -586;
		board[1].position = pos;
		rot = board[1].eulerAngles;
		rot.x = 30;
		board[1].eulerAngles = rot;
		pos = board[2].position;
		pos.x = -586;
		board[2].position = pos;
		rot = board[2].eulerAngles;
		rot.x = 30;
		board[2].eulerAngles = rot;
	}	

	// Use this for initialization
	void Start () {
		
		//광고
		if(GlobalData.freeVersion)
		{
			// Ads are hidden on this screen only when GlobalData.freeVersion is set.
			AddMobManager.instance.HideAd();
		}
				
	}
	
	// Update is called once per frame
	void Update () {
		if(scrolling)
		{
			Vector3 pos = transform.position;
			pos.y = Mathf.SmoothDamp(pos.y, scrollTarget, ref vel[0], 0.1f);
			transform.position = pos;
			if(pos.y < scrollTarget + 1 && pos.y > scrollTarget - 1)
			{
				scrolling = false;
				vel[0] = 0;
			}
		}
		else if(moveIn)
		{
			Vector3 pos = board[0].position;
			// SmoothDamp only approaches its target, so aiming 2 units past the stored x lets
			// pos.x actually reach it. Board 0 alone decides when moveIn ends.
			pos.x = Mathf.SmoothDamp(pos.x, boardPosition[0].x + 2, ref vel[0], 0.25f);
			board[0].position = pos;
			if(pos.x >= boardPosition[0].x)
				moveIn = false;
			Vector3 rot = board[0].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, boardRotation[0].x, ref vel[1], 0.25f);
			board[0].eulerAngles = rot;
			pos = board[1].position;
			pos.x = Mathf.SmoothDamp(pos.x, boardPosition[1].x + 2, ref vel[2], 0.2f);
			board[1].position = pos;
			rot = board[1].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, boardRotation[1].x, ref vel[3], 0.2f);
			board[1].eulerAngles = rot;
			pos = board[2].position;
			pos.x = Mathf.SmoothDamp(pos.x, boardPosition[2].x + 2, ref vel[4], 0.3f);
			board[2].position = pos;
			rot = board[2].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, boardRotation[2].x, ref vel[5], 0.3f);
			board[2].eulerAngles = rot;
		}
		else if(moveOut)
		{
			Vector3 pos = board[0].position;
			// -588 lies 2 past the -586 stop test for the same reason, and again only board 0 ends
			// the move.
			pos.x = Mathf.SmoothDamp(pos.x, -588, ref vel[0], 0.2f);
			board[0].position = pos;
			if(pos.x < -586)
				moveOut = false;
			Vector3 rot = board[0].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, 30, ref vel[1], 0.2f);
			board[0].eulerAngles = rot;
			pos = board[1].position;
			pos.x = Mathf.SmoothDamp(pos.x, -588, ref vel[2], 0.2f);
			board[1].position = pos;
			rot = board[1].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, 30, ref vel[3], 0.2f);
			board[1].eulerAngles = rot;
			pos = board[2].position;
			pos.x = Mathf.SmoothDamp(pos.x, -588, ref vel[4], 0.3f);
			board[2].position = pos;
			rot = board[2].eulerAngles;
			rot.x = Mathf.SmoothDampAngle(rot.x, 30, ref vel[5], 0.2f);
			board[2].eulerAngles = rot;
		}
	}

	public void SetBoardType(int index, int type)
	{
		Vector2 uv = board[index].renderer.material.mainTextureOffset;
		// Each type selects a third of the texture horizontally, e.g. type 2 gives offset 0.66.
		// The colour is then reset to white, which clears any earlier yellow tint.
		uv.x = (type * 0.33f);
		board[index].renderer.material.mainTextureOffset = uv;
		Color color = board[index].renderer.material.color;
		color = Color.white;
		board[index].renderer.material.color = color;
	}

	public void SetBoardType(int index, int type, bool setComplete)
	{
		SetBoardType(index, type);
		if(setComplete)
		{
			Color color = board[index].renderer.material.color;
			color = Color.yellow;
			board[index].renderer.material.color = color;
		}
	}

	public void SetBoardMarkType(int index, int type)
	{
		// Type 2 hides the mark. Types 0 and 1 pick offset 0 or 0.5, the left or right half of the
		// texture.
		if(type == 2)
		{
			questMark[index].active = false;
			return;
		}
		questMark[index].active = true;
		Vector2 uv = questMark[index].renderer.material.mainTextureOffset;
		uv.x = (type * 0.5f);
		questMark[index].renderer.material.mainTextureOffset = uv;
	}

	public void SetBoardFishType(int index, int fish, int type)
	{
		// A negative fish hides the fish object; otherwise fish indexes fishTextures directly.
		if(fish < 0)
		{
			questFish[index].active = false;
			return;
		}
		questFish[index].active = true;
		questFish[index].renderer.material = fishTextures[fish];
	}

	public void MoveBoard(float move)
	{
		Vector3 pos = transform.position;
		// Drag is scaled by 1.2 and clamped to [-2, 160], e.g. y 150 with move 10 gives 162, which
		// is clamped to 160.
		pos.y += move * 1.2f;
		if(pos.y > 160)
			pos.y = 160;
		if(pos.y < -2)
			pos.y = -2;
		transform.position = pos;
		return;
	}

	public void Scrolling(float move)
	{
		scrolling = true;
		// Only the sign matters: a positive move targets 160, and zero or negative targets -2.
		// These are the same limits MoveBoard uses.
		if(move > 0)
			scrollTarget = 160;
		else
			scrollTarget = -2;
		vel[0] = 0;
	}

	public void Reset()
	{
		scrolling = false;
		vel[0] = 0;
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;
	}

	public void SelectBoard(int index, bool bSelect)
	{
		if(bSelect)
			board[index].localScale = boardScale * 1.2f;
		else
			board[index].localScale = boardScale;
	}

	public int CheckBoardTouch(Vector2 pos)
	{
		// The touch is shifted by 320 and by half the camera height before being compared with
		// board world positions. The box reaches 100 to either side and from 100 below to 130
		// above. Boards are tested in order 0 to 2, and -1 means no hit.
		pos.x -= 320;
		pos.y -= GlobalData.Instance().HalfCamerHeight;
		
		for(int i=0;i<3;++i)
		{
			Vector3 bpos = board[i].transform.position;
			if(pos.x < bpos.x + 100 && pos.x > bpos.x - 100 && pos.y < bpos.y + 130 && pos.y > bpos.y - 100)
			{
				return i;
			}
		}
		return -1;
	}
}
