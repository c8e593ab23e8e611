using UnityEngine;

/// <summary>
/// The lure in the water, one model per lure id. It follows the game state: landed (state_Lure) it
/// starts the ripple, then sits further out the longer the line (GameData.Distance) and drifts
/// the way a running fish pulls it (GameData.FishDir 1 left, 2 right). Reeled in empty
/// (state_Vain) or with a fish on (state_Catch), it is lifted out of the water, then the game goes
/// back to idle or on to the result.
/// </summary>
public class lureControl : MonoBehaviour {

	public GameObject[] lures = new GameObject[0];
	public GameState gameState;

	// Feet of line to units of depth, the fish's sideways pull a frame and its reach, how high
	// and for how long the lure is lifted out.
	const float distanceScale = 0.02f;
	const float driftSpeed = 0.05f;
	const float driftMax = 3.0f;
	const float liftHeight = 3.0f;
	const float liftTime = 1.0f;

	GameState._State curState;
	Vector3 restPosition;
	float drift;
	float stateTime;

	void Start()
	{
		restPosition = transform.position;
		curState = gameState.gameState;
		ChangeLure(Player.Instance().GetSelectLureID());
	}

	void Update()
	{
		GameState._State state = gameState.gameState;
		if(state != curState)
		{
			ChangeState(state);
			curState = state;
		}

		if(curState == GameState._State.state_Lure || curState == GameState._State.state_Battle)
		{
			Follow();
		}
		else if(curState == GameState._State.state_Vain || curState == GameState._State.state_Catch)
		{
			Lift();
		}
	}

	void ChangeState(GameState._State state)
	{
		stateTime = Time.time;

		if(state == GameState._State.state_Lure)
		{
			ChangeLure(Player.Instance().GetSelectLureID());
			drift = 0;
			Follow();
			gameState.SetParticle();
		}
		else if(state == GameState._State.state_Vain)
		{
			// The lure is in: winding from here on is not part of the next cast.
			gameState.guiReel.enable = false;
		}
		else if(state == GameState._State.state_Idle)
		{
			transform.position = restPosition;
		}
	}

	void Follow()
	{
		GameData gameData = GameData.Instance();

		if(gameData.FishDir == 1)
			drift = Mathf.Max(drift - driftSpeed, -driftMax);
		else if(gameData.FishDir == 2)
			drift = Mathf.Min(drift + driftSpeed, driftMax);

		Vector3 pos = gameData.LurePos;
		pos.x += drift;
		pos.z += gameData.Distance * distanceScale;
		transform.position = pos;
	}

	void Lift()
	{
		Vector3 pos = transform.position;
		pos.y += liftHeight * Time.deltaTime / liftTime;
		transform.position = pos;

		if(Time.time - stateTime < liftTime)
			return;

		if(curState == GameState._State.state_Vain)
			gameState.ChangeState(GameState._State.state_Idle);
		else
			gameState.ChangeState(GameState._State.state_Result);
	}

	public void ChangeLure(int id)
	{
		for(int i = 0; i < lures.Length; i++)
		{
			lures[i].SetActiveRecursively(i == id);
		}
	}

	public void DisableLure()
	{
		for(int i = 0; i < lures.Length; i++)
		{
			lures[i].SetActiveRecursively(false);
		}
	}
}
