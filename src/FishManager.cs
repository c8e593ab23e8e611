/*
 * Watches the shared GameState every frame and calls ChangeState only when its value differs from
 * the last one seen. Each state is therefore handled once per entry. Entering battle fetches a
 * fish object from the global setup, then hides and scales it and hands its FishData to GameData.
 * Entering catch shows that fish, parents this object to the lure node and joins the fish to it
 * with the FixedJoint. Entering home deletes the object through the setup.
 */
using UnityEngine;

public class FishManager : MonoBehaviour {
	
	public Transform lureNode;
	
	public GameState gameState;
	private ObjectSetup fishSetup;
	
	/// <summary>
	/// Starts at the enum's default member, so the first Update calls ChangeState whenever the game
	/// state differs from that default.
	/// </summary>
	private GameState._State curState;
	private GameObject fishObject;
	public int fishDir = 0;
	
	void Awake () {
		fishSetup = GlobalData.Instance().fishObject;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		GameState._State newState = gameState.gameState;
		if(curState != newState)
		{
			ChangeState(newState);
			curState = newState;
		}
	}
	
	void ChangeState(GameState._State state)
	{
		if(state == GameState._State.state_Lure)
		{
		}
		else if(state == GameState._State.state_Battle)
		{
			// Coming back to battle from pause keeps the fish already set up instead of fetching
			// and rolling a new one.
			if(curState != GameState._State.state_Pause)
			{
				FishSetting();
			}
		}
		else if(state == GameState._State.state_Catch)
		{
			// Needs fishObject from FishSetting on an earlier battle entry; catch does not fetch a
			// fish itself.
			fishObject.SetActiveRecursively(true);
			transform.position = lureNode.position;
			transform.parent = lureNode;

			FixedJoint fixedJoint = GetComponent<FixedJoint>();
			fishObject.transform.position = lureNode.position;
			fishObject.transform.Rotate(0, 0, 90);
			
			// The velocity is zeroed before the joint connects, so the fish does not bring earlier
			// motion into the joint.
			fishObject.rigidbody.velocity = Vector3.zero;
			fixedJoint.connectedBody = fishObject.rigidbody;
			
			
		}else if(state == GameState._State.state_Home)
		{
			fishSetup.DeleteObject();
		}
	}
	
	void FishSetting()
	{
		fishObject = fishSetup.GetObject();
		fishObject.SetActiveRecursively(false);
		FishData fishData = fishObject.GetComponent<FishData>();
		fishObject.transform.localScale = Vector3.one * fishData.scale;
		// Destroy removes the Animation component at the end of the frame.
		Destroy(fishObject.GetComponent<Animation>());
		
		GameData.Instance().SetFishData(fishData);
	}
	
	public void SetFishSelect(int type)
	{
		fishSetup.SelectedIndex = type;
	}
}
