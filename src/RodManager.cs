/*
 * Keeps the active fishing rod model in step with the shared game state. Each frame Update
 * compares GameState.gameState with its cached copy and lets ChangeState swap the rod's animation
 * clips, and during battle it maps the rod angle to a short clip between frames. Awake must run
 * before Start and ChangeRod, since they rely on the player, the rod object setup and the saved
 * edge position. SetRodType spawns the chosen rod and reparents rodEdge onto its last bone, and
 * ChangeRod undoes that before spawning another.
 */
using UnityEngine;

public class RodManager : MonoBehaviour {

	/// <summary>
	/// Transform path from the rod root to its last bone; rodEdge is parented to the bone found
	/// here, so the edge follows the bending rod.
	/// </summary>
	const string lastBoneName = "Bone01/Bone02/Bone03/Bone04/Bone05/Bone06/Bone07/Bone08/Bone09/Bone10";
	const string rodObjectName = "Bone01";

	public GameState gameState;
	public GameObject fishLine;
	public Transform rodEdge;
	public Transform boatPos;
	
	Player player;
	ObjectSetup objectSetup;

	GameState._State curState;
	GameObject rodObject;

	int curAniFrame;
	
	Vector3 edgePosition;
	
	
	// Use this for initialization
	void Awake () {
		player = Player.Instance();
		if(player == null)
		{
			Debug.LogError("There is no Player Data!!");
		}
		
		// World position of the edge before any rod exists; ChangeRod puts the edge back here
		// after detaching it.
		edgePosition = rodEdge.transform.position;
		
		objectSetup = GlobalData.Instance().rodObject;
	}
	
	void Start()
	{
		SetRodType(player.GetSelectRodID());
		
		curState = GameState._State.state_Idle;
	
		Animation ani = rodObject.animation;
		
		if(ani == null)
		{
			Debug.LogError("There is no Animation");
		}
		
		ani.AddClip(ani.clip, "ani", 1, 7);
		if (!ani.Play ("ani"))
		{
			Debug.LogError ("Animation Play error");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(curState != gameState.gameState)
		{	
			ChangeState(gameState.gameState);
			curState = gameState.gameState;
		}
		
		if(curState == GameState._State.state_Battle)
		{
			// Half the rod angle, in steps of 4.5, picks the battle frame: an angle of 36 gives 18
			// and then frame 4.
			float rodAngle = RodControl.Instance().GetRodAngleX() / 2;
	
			int aniFrame = (int)((rodAngle) / 4.5f);
			
			if(curAniFrame == aniFrame)
			{
				return;
			}
			
			// While a clip plays, the frame is not stored, so the same change is tried again on a
			// later frame.
			if(rodObject.animation.isPlaying)
			{
			return;
			}
				
			if(curAniFrame < aniFrame)
			{
				// Bending further plays forward from frame curAniFrame+7 to aniFrame+7, slowed to
				// 0.3 speed.
				rodObject.animation.AddClip(rodObject.animation.clip, "ani3", curAniFrame + 7, aniFrame + 7);
				rodObject.animation["ani3"].speed = 0.3f;
				rodObject.animation.Play("ani3");
			}
			else
			{
				// Easing back plays a mirrored range at normal speed: going from frame 4 to frame
				// 2 plays frames 44 to 46.
				rodObject.animation.AddClip(rodObject.animation.clip, "ani3", 28 - curAniFrame + 20, 28 - aniFrame + 20);
				rodObject.animation.Play("ani3");
			}
			
			curAniFrame = aniFrame;
		}
	}
	
	void ChangeState(GameState._State state)
	{
		
		if(state == GameState._State.state_Lure)
		{
			rodObject.animation.RemoveClip("ani");
			// Lure frees the edge by clearing the spring joint's connected body.
			rodEdge.GetComponent<SpringJoint>().connectedBody = null;
		}
		else if(state == GameState._State.state_Battle)
		{
			rodObject.animation.AddClip(rodObject.animation.clip, "ani2", 7, 10);
			rodObject.animation.Play("ani2", PlayMode.StopAll);	
		}
		else if(state == GameState._State.state_Idle)
		{
			// Returning to idle with the idle clip still in place (no cast since) rebuilds nothing.
			if(rodObject.animation.GetClip("ani") != null)
			{
				return;
			}
			rodObject.animation.RemoveClip("ani2");
			rodObject.animation.AddClip(rodObject.animation.clip, "ani", 1, 7);
			rodObject.animation.Play("ani", PlayMode.StopAll);	
		}
		else if(state == GameState._State.state_Failed)
		{
			rodObject.animation.RemoveClip("ani2");
			rodObject.animation.AddClip(rodObject.animation.clip, "ani", 1, 7);
			rodObject.animation.Play("ani", PlayMode.StopAll);	
		}
	}

	public void SetRodType(int type)
	{
		objectSetup.SelectedIndex = type;
		
		GameObject rod = objectSetup.GetObject();
	
		rod.transform.position = transform.position;
		rod.transform.Rotate(Vector3.up, 270.0f);
	
		rod.SetActiveRecursively(true);
		
		rodEdge.parent = rod.transform.Find(lastBoneName).transform;
		
		rod.transform.parent = transform;
		
		GameData.Instance().SetRodData(player.GetSelectRodData());
	
		rodObject = rod;
	}
	
	public void ChangeRod(int type)
	{	

		rodEdge.transform.parent = null;
		
		rodEdge.transform.position = edgePosition;
		
		//delete current object
		objectSetup.DeleteObject();

		RodControl.Instance().Reset();

		SetRodType(type);

		Animation ani = rodObject.animation;
		
		if(ani == null)
		{
			Debug.LogError("There is no Animation");
		}
		
		ani.AddClip(ani.clip, "ani", 1, 7);
		if (!ani.Play ("ani"))
		{
			Debug.LogError ("Animation Play error");
		}
	}

	public GameObject GetSelectedRod()
	{
		return objectSetup.GetObject();
	}

	public int GetRodType()
	{
		return objectSetup.SelectedIndex;
	}

}
