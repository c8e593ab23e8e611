/*
 * Test readout for a fight. When the shared game state turns to battle, it shows the fish name and
 * grade and records the start time and the rod's CurDuration. Each frame after that it shows the
 * elapsed time and how far that duration has fallen, until a catch or a failure stops the clock.
 */
using UnityEngine;

public class TestInfo : MonoBehaviour {

	public GUIText testFishname;
	public GUIText testCatchtime;
	public GUIText testDuration;
	
	public GameState gameState;
	
	GameState._State curState;
	
	float catchStartTime;
	float catchCurrentTime;
	float startDuration;
	
	bool bBattleTime;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		GameState._State curGameState = gameState.gameState;
		
		if(curState != curGameState)
		{
			ChangeState(curGameState);
			
			curState = curGameState;
		}


		if(bBattleTime == true)
		{
			UpdateBattleTime();
		}
	}
	
	void ChangeState(GameState._State state)
	{
		if(state == GameState._State.state_Idle)
		{
			
		}
		else if(state == GameState._State.state_Battle)
		{
			StartBattleTest();
		}
		else if(state == GameState._State.state_Catch)
		{
			bBattleTime = false;
		}
		else if(state == GameState._State.state_Failed)
		{
			bBattleTime = false;
		}
	}

	void StartBattleTest()
	{
		FishData fishData = GameData.Instance().fishData;
		
		testFishname.text = fishData.fishname + " grade:" + fishData.level;
		
		catchStartTime = Time.timeSinceLevelLoad;
		catchCurrentTime = catchStartTime;
		
		startDuration = Player.Instance().GetSelectRodData().CurDuration;
		
		testCatchtime.text = "0";
		testDuration.text = "0";
		
		bBattleTime = true;
	}
	
	void UpdateBattleTime()
	{
		catchCurrentTime = Time.timeSinceLevelLoad;
		
		float totalTime = catchCurrentTime - catchStartTime;
		
		// Elapsed whole seconds are split into hours, minutes and seconds: 3725 s gives sec 5 and
		// min 62, then hour 1 and min 2, shown as 1:2:5 without zero padding.
		int sec = (int)(totalTime) % 60;
		int min = (int)(totalTime) / 60;
		
		int hour = min / 60;
		min = min % 60;
		
		testCatchtime.text = hour + ":" + min + ":" + sec;
		
		testDuration.text = "reduce duration " + (startDuration - Player.Instance().GetSelectRodData().CurDuration);
	}
	
}
