/*
 * Runs one fishing round as a per-frame state machine: Update dispatches on curState to a handler,
 * and ChangeState does each state's entry work (gauge, particles, sounds, tutorials, saves) before
 * it records the new state. After a cast, the Lure handler turns reel rotation into retrieved line
 * and can trigger a bite through FishSelect. Battle then runs BattleSystem every frame, moving the
 * distance, the tension and the two fish HP pools until the fish is caught or the round fails.
 * prevRollCnt is shared by the lure and battle handlers so that only new reel rotation counts.
 * OpenPopup and CheckTouch share bPopupMsg and popupMsg: one opens a message and the other closes
 * it when its button is touched. Nothing here requests Lure or Result, so those states are entered
 * only through the public ChangeState.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameState : MonoBehaviour {
	
	public ReelControl guiReel;
	public lureControl lureCon;
	public FishManager fishManager;
	public GameObject objectRoot;
	public GameObject cameraPivot;
	public GUIText stateText;
	public UIGauge gauge;
	
	public ParticleControl particleControl0;
	public ParticleControl particleControl1;
	public ParticleControl particleControl2;
	
	public GameObject popupPrefab;
	public WaterSpark waterSpark;
	public BiteMsg biteMsg;

	public GameObject pauseMsg;
	public GameObject backPlane;

	public AudioClip[] soundEffct;
	public InterfaceObject resultInterface;
	
	string[] stateName = new string[]{
		"Idle",
		"Cast",
		"Lure",
		"Vain",
		"Battle",
		"Catch",
		"Failed",
		"Result",
		"Menu",
		"???" };
	
	/// <summary>
	/// Update has per-frame work only for Cast, Lure, Vain, Battle, Failed, PopuMsg and Pause; the
	/// other states wait for an outside ChangeState call.
	/// </summary>
	public enum _State{
		state_Idle = 0,
		state_Cast,
		state_Lure,
		state_Vain,
		state_Battle,
		state_Catch,
		state_Failed,
		state_Result,
		state_SystemMenu,
		state_PopuMsg,
		state_Pause,
		state_Home
	}
	
	/// <summary>
	/// Starts as state_Idle, the enum's zero value.
	/// </summary>
	_State curState;
	GameData gameData;
	/// <summary>
	/// Last accepted reel reading, in turns (RotateAngle / 360), so each handler acts only on
	/// rotation made since that reading.
	/// </summary>
	float prevRollCnt = 0;
	/// <summary>
	/// Used as a timestamp in two ways: in Lure, a nonzero value set by SetParticle starts a 0.2 s
	/// delay before the lure particle shows; in Failed, it marks when the popup opened.
	/// </summary>
	float curTime = 0;
	/// <summary>
	/// ReelState seen on the previous battle update, compared so BattleSystem can detect the switch
	/// into reel state 0.
	/// </summary>
	int reelState;
	
	/// <summary>
	/// Power-up burst: the active flag, the updates left in the burst (24 at start), and a cooldown
	/// in updates before another burst can be rolled.
	/// </summary>
	bool fishPowerUp = false;
	int powerUpCnt = 0;
	int nextPowerUp = 0;
	
	/// <summary>
	/// True while a popup opened by OpenPopup or OpenPopupRankUp is waiting; CheckTouch clears it
	/// when the popup's button is touched.
	/// </summary>
	bool bPopupMsg = false;
	int fingerId;
	
	/// <summary>
	/// Stand phase: the active flag, the stands already used this round (reset only on entering
	/// Idle), and the updates counted since the last stand.
	/// </summary>
	bool fishStand = false;
	int StandCnt = 0;
	int standNext = 0;
	
	/// <summary>
	/// Time.time at the bite; for the first 0.7 s BattleSystem fixes the tension gain at 1 per
	/// update.
	/// </summary>
	float battleTime;
	/// <summary>
	/// Distance when the bite happened; BattleSystem strengthens the fish's pull once the line is
	/// within 30% of it.
	/// </summary>
	float firstDistance;
	/// <summary>
	/// Consecutive battle updates spent in reel state 0; above 80 the fish heals 10 HP per update.
	/// </summary>
	int reelOpenTime;
	/// <summary>
	/// Grace at full tension, measured in reel turns: set to 0.125 and consumed by further reeling,
	/// and the round fails when it reaches zero.
	/// </summary>
	float maxTensionCnt = 0;
	
	/// <summary>
	/// Values index soundEffct directly, so the clips in that array must follow this order.
	/// </summary>
	enum _EffectSound{
		snd_FishBite_normal= 0,
		snd_FishBite_Big,
		snd_FishBite_Large,
		snd_FishCatch,
		snd_FishFailed,
		snd_Rankup,
		snd_bite
	}
	
	UIPopupMessage popupMsg;
	bool loadEnd = false;
	
	float nowTime = 0;
	float deltaTime;

	/// <summary>
	/// While false, CheckTouch records the finger of the next began touch; while true, ended
	/// touches from fingerId are tested against the popup button.
	/// </summary>
	bool bTouched = true;
	
	public _State gameState{
		get{
			return curState;
		}
	}
	
	void Awake(){
		// Caches the GameData singleton and hides all three particle effects before the first
		// frame.
		gameData = GameData.Instance();
		particleControl0.Hide();
		particleControl1.Hide();
		particleControl2.Hide();
	}
	
	// Use this for initialization
	void Start () {
		this.audio.volume = GlobalData.Instance().option.soundVolume;
		waterSpark.HideWaterSpark();

		//Start Tutorial
		TutorialManager tutorial = GlobalData.Instance().tutorial;
		// The cast tutorial keeps showing until it is marked as ended.
		if(!tutorial.IsEnded(TutorialData.eTutorialID.TUTORIAL_ID_CAST)){
			tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_CAST);
		}
		pauseMsg.active = false;
		backPlane.active = false;
	}
	
	/// <summary>
	/// Prepares the cast view after the additive load: the lure, object root and camera pivot stay
	/// inactive until ChangeState(Lure) turns them back on, and the line readout is shown.
	/// </summary>
	void castScene(){
		lureCon.DisableLure();
		objectRoot.SetActiveRecursively(false);
		cameraPivot.SetActiveRecursively(false);
		gauge.ShowLineFeet();
		
		GlobalData.Instance().tutorial.HideTutorial();
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(gameState){
		case _State.state_Idle:
			break;
		case _State.state_Cast:
			UpdateStateCast();
			break;
		case _State.state_Lure:	
			UpdateStateLure();
			break;
		case _State.state_Vain:
			// Vain only keeps the line readout current; leaving it depends on an outside
			// ChangeState call.
			gauge.SetLineFeet((int)gameData.Distance);
			break;
		case _State.state_Battle:
			UpdateStateBattle();
			break;
		case _State.state_Catch:
			break;
		case _State.state_Failed:
			UpdateStateFailed();
			break;
		case _State.state_Result:
			break;
		case _State.state_SystemMenu:
			break;
		case _State.state_PopuMsg:
			UpdateStatePopupMsg();
			break;
			
		case _State.state_Pause:
			// During a pause, CheckTouch turns any ended touch back into Battle.
			CheckTouch();
			break;
		}
	}
	
	void UpdateStatePopupMsg(){
		// CheckTouch returns true only when the popup's button closes it, so the round returns to
		// Idle only then.
		if(CheckTouch()){
			ChangeState(_State.state_Idle);
		}
	}
	
	/// <summary>
	/// Waits for the water spark to finish. On the first pass it takes one of the selected lure and
	/// opens a popup; on later passes it accepts the closing touch only after one second.
	/// </summary>
	void UpdateStateFailed(){
		if(waterSpark.Show){
			return;
		}

		if(!bPopupMsg)
		{
			int lure = Player.Instance().RemoveLure( Player.Instance().SelectLure, 1 );
			curTime = Time.timeSinceLevelLoad;
			
			// When RemoveLure returns 1, a new lure is selected if one is usable and its model is
			// swapped in; otherwise message 20 is shown instead of 18.
			if( lure == 1 ){
				if(Player.Instance().GetLureCount() == 0){
					OpenPopup(20);
				}else{
					int select = Player.Instance().SelectEnableLure();
					if(select < 0){
						OpenPopup(20);
					}else{
						lureCon.ChangeLure( Player.Instance().GetSelectLureID() );
						OpenPopup(18);
					}
				}
			}else{
				OpenPopup(18);
			}
		}
		else
		{
			gauge.SetLineFeet((int)gameData.Distance);
			
			// The && short-circuits, so CheckTouch is not called at all during the first second
			// and touches made then are not processed.
			if(Time.timeSinceLevelLoad-curTime > 1.0f && CheckTouch()){
				// With no usable lure, the round ends by loading level 2 and saving; otherwise the
				// game goes back to Idle for another cast.
				if(Player.Instance().SelectLure< 0 || Player.Instance().GetLureCount() == 0){
					GlobalData.Instance().GameStatus = GameStatusDefine.eGameIdlle;
					Application.LoadLevel(2);
					GlobalData.Instance().fileIO.DataSave();
				}else{
					ChangeState(_State.state_Idle);
				}
			}
		}	
	}
	
	void UpdateStateBattle(){
		gauge.SetLineFeet((int)gameData.Distance);
		BattleSystem();
		// Called after BattleSystem so that a tap in the upper screen can pause the fight.
		CheckTouch();
	}
	
	void UpdateStateLure(){
		// SetParticle stamps curTime; 0.2 s later the lure particle is shown once and curTime is
		// cleared.
		if(curTime != 0 && Time.timeSinceLevelLoad-curTime > 0.2f){
			curTime = 0;
			particleControl0.Show();
		}
		
		gauge.SetLineFeet( (int)gameData.Distance );
		
		float GuiReelRot = guiReel.RotateAngle/360f;
		if(GuiReelRot != prevRollCnt ){
			float rotateCnt = GuiReelRot-prevRollCnt;
			// Backward rotation only moves the baseline, so unwinding never lets line out here.
			if(rotateCnt < 0)
			{
				prevRollCnt = GuiReelRot;
				return;
			}

			// Rotation below 1/8 turn returns without moving the baseline, so small moves add up.
			// Line retrieved = turns × 2 × GearRatio; for example, 0.25 turns → ×8 = 2 → /4 = 0.5,
			// and with GearRatio 3 the distance drops by 1.5.
			rotateCnt *= 8;
			
			if(rotateCnt< 1)
			{
				return;
			}

			rotateCnt /= 4;

			float distance = gameData.Distance;
			gameData.Distance = distance - 1.0f*rotateCnt*gameData.GearRatio;
			
			prevRollCnt = GuiReelRot;
			
			// Reaching zero ends the retrieve with no bite. Beyond 20, each accepted reel step has
			// an 8% chance of a bite, but only if FishSelect finds a fish.
			if(gameData.Distance <= 0){
				gameData.Distance = 0;
				ChangeState(_State.state_Vain);
			}else if(gameData.Distance> 20 && 
				ExtRandom<int>.Chance(8, 100) && 
				FishSelect() ){
				ChangeState(_State.state_Battle);
			}
		}else{
			// While the reel is still, each frame has a 0.2% chance of a bite. The clip set here
			// replaces the snd_bite clip that ChangeState has just started.
			if(gameData.Distance > 20 && 
				ExtRandom<int>.Chance(2, 1000) && 
				FishSelect() ){
				ChangeState(_State.state_Battle);
				this.audio.clip = soundEffct[(int)_EffectSound.snd_FishBite_normal];
				this.audio.volume = GlobalData.Instance().option.soundVolume;
				this.audio.Play();
			}
		}
	}
	
	void UpdateStateCast(){
		// loadEnd is set by ChangeState(Cast) after it requests the additive load, so the cast
		// setup runs once, on the next Update.
		if(loadEnd == true){
			castScene();
			RodControl.Instance().startSound();
			loadEnd = false;
		}
	}
	
	/// <summary>
	/// Coroutine: requests board 0, polls once per frame until resultScore is non-negative, adds
	/// FishSize × 100 to that total, and posts FishSize × 100 alone to board mapIndex+1 (a size of
	/// 35.2 gives 3520).
	/// </summary>
	IEnumerator SetHighScore() {
		
		double highScore = 0;
	
		GameCenter.instance.GetHighScore(0);
		while(GameCenter.instance.resultScore < 0) {
            yield return null;
		}
			
		highScore = GameCenter.instance.resultScore;
		highScore += gameData.FishSize * 100;
		GameCenter.instance.SetHighScore(0, highScore);
		GameCenter.instance.SetHighScore(gameData.mapIndex+1, gameData.FishSize * 100);
	}
	
	/// <summary>
	/// Runs the entry work for the target state, which can depend on the current state, and assigns
	/// curState at the end; some branches return early with PopuMsg instead, or skip the entry
	/// work.
	/// </summary>
	public void ChangeState(_State state){
		if(state == _State.state_Idle ){
			loadEnd = false;
			// On leaving Result, experience is added only below level 9, and a level-up opens the
			// rank-up popup.
			if(curState == _State.state_Result){
				backPlane.active = false;
				if(Player.Instance().Level < 9)
				{
					Player.Instance().ExpPoint += GameData.Instance().ExpPoint;
					if(Player.Instance().CheckPlayerLevel() == true)
						OpenPopupRankUp( Player.Instance().Level );
				}
				
				// With a popup open, or with the rod's CurDuration below 1, the Idle reset is
				// deferred by entering PopuMsg; closing the popup calls ChangeState(Idle) again
				// from PopuMsg, which re-enables the rod.
				if(!bPopupMsg){
					if( Player.Instance().GetSelectRodData().CurDuration < 1.0f ){
						OpenPopup(21);
						curState = _State.state_PopuMsg;
						return;
					}
					RodControl.Instance().Enable();
				}else{
					curState = _State.state_PopuMsg;
					return ;
				} 
			}else if(curState == _State.state_PopuMsg){
				RodControl.Instance().Enable();
			}
			else if(curState == _State.state_SystemMenu){
				guiReel.SetReelPos();
			}
			
			// Common Idle reset: clears the round data, disables the reel, hides the readout and
			// particles, resets the stand count and saves.
			gameData.Reset();
			guiReel.ReelEnable(false);
			gauge.HideLineFeet();
			particleControl0.Hide();
			particleControl1.Hide();
			particleControl2.Hide();
			StandCnt = 0;

			GlobalData.Instance().fileIO.DataSave();


			//Show Tutorial Lakewater
			if(GlobalData.Instance().tutorial.IsEnded(TutorialData.eTutorialID.TUTORIAL_ID_CAST)){
				GlobalData.Instance().tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_LAKEWATER);
			}
						
			
		}else if( state == _State.state_Lure){
			// Turns back on the hierarchies that castScene hid, and records the starting line
			// distance.
			guiReel.ReelEnable(true);
			objectRoot.SetActiveRecursively(true);
			
			cameraPivot.SetActiveRecursively(true);
			firstDistance = gameData.Distance;

			//Show Tutorial Pull Lure
			GlobalData.Instance().tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_PULLLURE);

			AddMobManager.instance.HideAd();

		}else if( state == _State.state_Battle){
			
			// Resuming from a pause only restores the state, so the bite effects don't replay and
			// battleTime and firstDistance keep their values.
			if(curState == _State.state_Pause){
				curState = state;
				return;
			}
			// Snapshot of the reel state, so BattleSystem reacts only to a later switch into state
			// 0.
			reelState = guiReel.ReelState;
			
			gauge.ShowGauge();
			gauge.LineFeetPos(1);
			
			particleControl0.Hide();
			particleControl1.Show();
			battleTime = Time.time;
			
			biteMsg.ShowMsg();
			
			this.audio.clip = soundEffct[(int)_EffectSound.snd_bite];
			this.audio.volume = GlobalData.Instance().option.soundVolume;
			this.audio.Play();
			
			// Vibration happens only on the listed device models, and only when the option is on.
			if(GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPHONE4 || 
				GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPAD ){
				if(GlobalData.Instance().option.vibration){
					iPhoneUtils.Vibrate();
				}
			}
			gauge.GaugeShake(true);
			// Replaces the distance recorded when Lure was entered with the distance at the bite,
			// for the 30% check in BattleSystem.
			firstDistance = gameData.Distance;

			//Hide Lakewater
			GlobalData.Instance().tutorial.HideTutorial();

			//Show Tutorial Battle
			GlobalData.Instance().tutorial.ViewTutorial(TutorialData.eTutorialID.TUTORIAL_ID_BATTLE);

		}else if( state == _State.state_Cast){

			// A rod whose CurDuration is below 1 blocks the cast and shows message 21 instead.
			if(Player.Instance().GetSelectRodData().CurDuration < 1.0f ){
				OpenPopup(21);
				curState = _State.state_PopuMsg;
				return;
			}
			Application.LoadLevelAdditive(9);
			loadEnd = true;
			
		}else if( state == _State.state_Failed){
			
			guiReel.ReelEnable(false);
			
			gameData.Reset();
			gauge.HideGauge();
			gauge.LineFeetPos(0);
			gauge.HideLineFeet();
			particleControl1.Hide();
			
			waterSpark.ShowWaterSpark();
			
			this.audio.clip = soundEffct[(int)_EffectSound.snd_FishFailed];
			this.audio.volume = GlobalData.Instance().option.soundVolume;
			this.audio.Play();

			// 낚시 줄의 품질 저하
			LineData lineData = Player.Instance().GetSelectLineData();
			// Runs after gameData.Reset so the new MaxDistance survives. Each failure removes 5%
			// of CurMaxLength: with a maximum of 200 and a current length of 150, the new length
			// is 140, floored at 0.
			lineData.CurLength -= lineData.CurMaxLength * 0.05f;
			if(lineData.CurLength < 0) lineData.CurLength = 0;
			gameData.MaxDistance = lineData.CurLength;

			GlobalData.Instance().tutorial.HideTutorial();

		}else if( state == _State.state_Catch){
			
			gameData.Reset();
			particleControl1.Hide();
			
			this.audio.clip = soundEffct[(int)_EffectSound.snd_FishCatch];
			this.audio.volume = GlobalData.Instance().option.soundVolume;
			this.audio.Play();

			GlobalData.Instance().tutorial.HideTutorial();
			
		}else if( state == _State.state_Result){
			// Shows the fish data from gameData on the result screen, marks that fish's quest
			// enabled, and disables the rod until Idle re-enables it.
			resultInterface.ShowResultScreen( gameData.FishID, gameData.FishName, gameData.FishSize );

			backPlane.active = true;
			GlobalData.Instance().SetQuestEnable(gameData.FishID, true);
			
			RodControl.Instance().Disable();
			
			gauge.HideGauge();
			gauge.LineFeetPos(0);
			gauge.HideLineFeet();
			particleControl1.Hide();
			
		}else if( state == _State.state_Pause){

		}
		curState = state;
	}
	
	/// <summary>
	/// Returns false when no fish fits, and then no bite happens. The first three attempts always
	/// pick fish 0.
	/// </summary>
	bool FishSelect()
	{
		if(Player.Instance().FishingCount < 3)
		{
			fishManager.SetFishSelect(0);
			Player.Instance().FishingCount++;
			return true;
		}
		
		// Looked up by type on every call.
		MapFishData fishData = FindObjectOfType(typeof(MapFishData)) as MapFishData;

		int select = 0;
		bool bFind = false;
		
		System.Collections.Generic.List<int> catchFish = new System.Collections.Generic.List<int>(0);
		
		LureData lureData = Player.Instance().GetSelectLureData();
		
		// Builds a weighted level list in which each level index is repeated fishLevelPercent
		// times; with {70,25,5}, Choice gives level 0 with a 70% chance.
		for(int index=0; index<lureData.fishLevelPercent.Length; index++)
		{
			for(int i=0; i<lureData.fishLevelPercent[index]; i++){
				catchFish.Add(index);	
			}
		}

		
		// With a 10% chance, first tries the lure's preferred fish at a random level; a fish
		// listed twice in preferFish is added twice, which doubles its weight.
		if(ExtRandom<int>.Chance(10, 100)){
			int selectFishLevel = ExtRandom<int>.Choice(catchFish);
			
			System.Collections.ArrayList FishesArray = fishData.GetAllFishes(selectFishLevel);
				
			if(FishesArray.Count != 0)
			{
				int[] preferArr = lureData.preferFish;
				System.Collections.ArrayList preferFishArr = new System.Collections.ArrayList();
				
				for(int index=0; index<FishesArray.Count; index++)
				{
					for(int k=0; k<preferArr.Length; k++)
					{
						if( (int)FishesArray[index] == preferArr[k])
							preferFishArr.Add( FishesArray[index] );
					}
				}

				if(preferFishArr.Count != 0)
				{
					select = (int)preferFishArr[UnityEngine.Random.Range(0, preferFishArr.Count)];
					bFind = true;
				}
			}
		}
		
		// Fallback that draws a level again and picks a distance band from per-map thresholds,
		// with map 3 and above sharing the last table; for example, map 1 at a distance of 120
		// uses band 3.
		if(!bFind)
		{
			float dis = GameData.Instance().Distance;
			int map = GameData.Instance().mapIndex;
			
			int selectFishLevel = ExtRandom<int>.Choice(catchFish);
			
			System.Collections.ArrayList FishesArray;

			if(map == 0){
				if(dis < 50)
					FishesArray = fishData.GetFishes(selectFishLevel, 0);
				else if(dis < 80)
					FishesArray = fishData.GetFishes(selectFishLevel, 1);
				else if(dis < 110)
					FishesArray = fishData.GetFishes(selectFishLevel, 2);
				else
					FishesArray = fishData.GetFishes(selectFishLevel, 3);
			}else if(map == 1){
				if(dis < 50)
					FishesArray = fishData.GetFishes(selectFishLevel, 0);
				else if(dis < 80)
					FishesArray = fishData.GetFishes(selectFishLevel, 1);
				else if(dis < 110)
					FishesArray = fishData.GetFishes(selectFishLevel, 2);
				else if(dis < 150)
					FishesArray = fishData.GetFishes(selectFishLevel, 3);
				else
					FishesArray = fishData.GetFishes(selectFishLevel, 4);
			}else if(map == 2){
				if(dis < 80)
					FishesArray = fishData.GetFishes(selectFishLevel, 0);
				else if(dis < 110)
					FishesArray = fishData.GetFishes(selectFishLevel, 1);
				else if(dis < 150)
					FishesArray = fishData.GetFishes(selectFishLevel, 2);
				else if(dis < 190)
					FishesArray = fishData.GetFishes(selectFishLevel, 3);
				else
					FishesArray = fishData.GetFishes(selectFishLevel, 4);
			}else{
				if(dis < 110)
					FishesArray = fishData.GetFishes(selectFishLevel, 0);
				else if(dis < 150)
					FishesArray = fishData.GetFishes(selectFishLevel, 1);
				else if(dis < 190)
					FishesArray = fishData.GetFishes(selectFishLevel, 2);
				else if(dis < 240)
					FishesArray = fishData.GetFishes(selectFishLevel, 3);
				else
					FishesArray = fishData.GetFishes(selectFishLevel, 4);
			}
			
			if( FishesArray.Count == 0)
			{
				return false;
			}
			
			select = (int)FishesArray[ UnityEngine.Random.Range( 0, FishesArray.Count ) ];
		}
		
		fishManager.SetFishSelect(select);
		
		return true;
	}
	
	/// <summary>
	/// Everything runs only on updates where the reel angle has changed; rotateCnt is that change
	/// in turns and is negative when the reel is unwound.
	/// </summary>
	void BattleSystem(){
		float GuiReelRot = guiReel.RotateAngle/360f;
		if(GuiReelRot != prevRollCnt ){
			
			float rotateCnt = GuiReelRot-prevRollCnt;
			prevRollCnt = GuiReelRot;
			
			// Reel state 0 lets the fish pull line out. On the switch into this state, beyond 5
			// feet, the fish takes a random direction of 1 or 2.
			if(guiReel.ReelState == 0){
				if(reelState != guiReel.ReelState && gameData.Distance > 5.0f ){
					gameData.FishDir = 1 + (int)(UnityEngine.Random.value*100)%2;
					particleControl2.Show();
				}else{
					gameData.FishDir = 0;
				}
				
				// Indexed by FishLevel, so levels run 0–6. Pull per update = 0.45 × powerArr ×
				// compensation; level 2 gives 0.504. Within 30% of the bite distance with HP above
				// 30%, the compensation is 2–20.
				float[] powerArr = {0.9f, 1.0f, 1.12f, 1.25f, 1.4f, 1.9f, 2.4f};
				float compensation = 1;
				if(gameData.Distance < firstDistance*0.3f){
					if(gameData.FishHp1 > gameData.MaxFishHp*0.3f){
						compensation = 2+ UnityEngine.Random.value * 18;
					}
				}
				
				gameData.Distance += 0.45f*(powerArr[gameData.FishLevel])*compensation;
				reelOpenTime++;
			}else{
			
				if(!fishPowerUp)
				{
					// Reeling normally retrieves 2 × turns × GearRatio, and half that during a
					// power-up.
					gameData.Distance -= rotateCnt*2*gameData.GearRatio;
					gameData.FishDir = 0;
					particleControl2.Hide();
				}else{
					gameData.Distance -= rotateCnt*gameData.GearRatio;
				}

				reelOpenTime = 0;
			}
	
			// The line breaks at a random threshold between 600 and 800, drawn again on each
			// update.
			if(gameData.Distance > 600+ UnityEngine.Random.value*200){
				ChangeState(_State.state_Failed);
				return ;
			}
			
			// Particle scale is 60 / distance clamped to 0.1–1: a distance of 120 gives 0.5, and a
			// distance of 0 keeps 1.
			float scale = 1;
			if(gameData.Distance > 0){
				scale = 60/gameData.Distance;
			}
			
			if(scale < 0.1f) scale = 0.1f;
			if(scale > 1.0f) scale = 1.0f;
			particleControl1.particleScale(scale);
			
			reelState = guiReel.ReelState;
			
			float railAng = RodControl.Instance().GetRodAngleX();
			
			float tencompen = 1;
			float powercompen = 1;
			
			// Rod angle raises both factors; reeling at an angle of 45 gives powercompen 1.5 and
			// tencompen 2.25.
			if(rotateCnt > 0){
				powercompen = 1+ railAng*0.0111111f;
				tencompen = 1.5f+ railAng*0.0166667f;
			}else if(rotateCnt == 0){
				powercompen = 0.1f +railAng*0.0044444f;
				tencompen = 0.8f + railAng*0.0166667f;
			}else{
				if(reelState == 0){
					powercompen = 0;
					tencompen = 2000;
				}
			}
			
			float smooth = 0;
			// Tension changes only while the fish has more than 5% HP. Reel state 0 releases 5% of
			// the maximum tension per update.
			if(gameData.FishHp1 > gameData.MaxFishHp*0.05f){
				
				if(guiReel.ReelState == 0){
					smooth = -(gameData.MaxTension*0.05f);
				}else if( rotateCnt >= 0 && rotateCnt < 0.002f ){
					smooth = tencompen;
					gauge.GaugeShake(true);
				}else{
					smooth =gameData.FishPower*rotateCnt*tencompen;
				}
			}
			
			// After the cooldown, while reeling beyond 10 feet and not standing, a power-up starts
			// with a chance of powerupProb[level] in 10000 (1% at level 0).
			if(!fishPowerUp && gameData.FishHp2 == 0 ){
				if(nextPowerUp > 0) nextPowerUp--;
				else{
					int[] powerupProb = {100, 95, 90, 80, 70, 60, 50};
					if(rotateCnt > 0 && 
						gameData.Distance > 10 &&
						ExtRandom<int>.Chance( powerupProb[gameData.FishLevel], 10000) &&
						!fishStand
						){
						fishPowerUp = true;
						powerUpCnt = 24;
						gameData.FishDir = 1 + (int)(UnityEngine.Random.value*100)%2;
						gameData.PowerFishMode = true;
						particleControl2.Show();

						if(GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPHONE4 || 
							GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPAD ){
							if(GlobalData.Instance().option.vibration){
								iPhoneUtils.Vibrate();
							}
						}
						gauge.GaugeShake(true);
					}
				}
			}else if(fishPowerUp && gameData.FishHp2 == 0){
				if(gameData.FishHp1 <= gameData.MaxFishHp*0.05f){
					powerUpCnt = 0;
					fishPowerUp = false;
				}else{
					// Counts down from 23: while reeling, tension gain is ×5 for counts 19 to 7
					// and ×3 otherwise; the burst ends at 0 with a new cooldown of 0–99 updates.
					powerUpCnt--;
					if(guiReel.ReelState != 0 && rotateCnt > 0)
					{
						if(powerUpCnt > 6 && powerUpCnt < 20)
							smooth *= 5;
						else
							smooth *= 3;
					}
					if(powerUpCnt <= 0){
						fishPowerUp = false;
						gameData.PowerFishMode = false;
						particleControl2.Hide();
						nextPowerUp = (int)(UnityEngine.Random.value*100);
					}
				}
			}
			
			if(Time.time-battleTime < 0.7f){
				smooth = 1;
			}
			if(gameData.FishHp1 <= 1){
				smooth = 0;
			}
			
			gameData.Tension += smooth;
			
			RodData rodData = Player.Instance().GetSelectRodData();
			// Rod wear depends on the tension ratio; a ratio of 0.6 costs 0.003 per update,
			// floored at 0.
			float rodState = (gameData.Tension/gameData.MaxTension);
			
			if(rodState > 0.8f){
				rodData.CurDuration -= 0.005f;
			}else if(rodState > 0.5f){
				rodData.CurDuration -= 0.003f;
			}else if(rodState > 0.3f){
				rodData.CurDuration -= 0.002f;
			}else {
				rodData.CurDuration -= 0.001f;
			}
			
			if(rodData.CurDuration < 0){
				rodData.CurDuration = 0;
			}
			
			// The first overflow starts a grace of 0.125 turns and vibrates. Further reeling uses
			// up the grace, unwinding adds to it, and dropping below the maximum clears it.
			if(gameData.Tension > gameData.MaxTension){
				if(maxTensionCnt > 0){
					maxTensionCnt -= rotateCnt;
					if(maxTensionCnt <= 0){
						ChangeState(_State.state_Failed);
						return; 
					}
				}else{
					maxTensionCnt = 0.125f;
					
					if(GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPHONE4 || 
						GlobalData.Instance().DeviceModel==(int)GlobalData.DeviceModelEnum.iPAD ){
						if(GlobalData.Instance().option.vibration){
							iPhoneUtils.Vibrate();
						}
					}
					gauge.GaugeShake(true);
				}
				
				gameData.Tension = gameData.MaxTension;
			}else if( gameData.Tension < 0){
				gameData.Tension = 0;
			}else if(maxTensionCnt > 0){
				maxTensionCnt= 0;
			}
			
			float recover = 0;
			// Random.value × 10 % 2 lies in [0, 2), so the damage factor ranges from 0.9 to 1.1.
			float cutecomp = 9+ UnityEngine.Random.value*10%2;
			
			cutecomp *= 0.1f;
			
			float damage = gameData.PlayerPower*rotateCnt*powercompen*cutecomp;

			// FishHp2 absorbs damage first, and any overflow carries into FishHp1. While standing,
			// damage is random (about −2 to 18) and FishHp1 regains that damage minus 3.
			if(gameData.FishHp2 > 0){
				if(fishStand){
					damage = 8 + 10*UnityEngine.Random.value * (UnityEngine.Random.value*2-1);
					gameData.FishHp1 += damage-3;
				}
				gameData.FishHp2 -= damage;
				if(gameData.FishHp2 < 0){
					gameData.FishHp1 += gameData.FishHp2;
					gameData.FishHp2 = 0;
					if(fishStand){
						fishStand = false;
					}
				}
			}else{
				// Beyond 10 feet, each update has a 3% chance of regenerating FishHp1 ×
				// FishRecover.
				if(gameData.Distance > 10 && UnityEngine.Random.value*100 < 3){
					recover = (gameData.FishHp1)*gameData.FishRecover;
				}
				
				if( rotateCnt >= 0 && rotateCnt < 0.001f ){
					damage = powercompen - recover;
				}else{
					damage = gameData.PlayerPower*rotateCnt*powercompen -recover;
				}
				
				// While standing, damage is random between −10 and 10, so the fish can heal.
				if(fishStand)
				{
					damage = 10*UnityEngine.Random.value * (UnityEngine.Random.value*2-1);
				}else{
					// A stand needs 100 updates since the last one, a chance of standProb[0] in
					// 1000, and fewer than standProb[1] stands this round; for Gold that is 0.4%
					// and at most 4 stands. Levels not listed keep {0,0} and never stand.
					standNext++;
					int[] standProb = new int[2];
					
					if(gameData.FishLevel == (int)GameData._FishLevel.Blue ){
						standProb[0]=1; standProb[1]=2;
					}
					else if(gameData.FishLevel == (int)GameData._FishLevel.Bronze ){
						standProb[0]=2; standProb[1]=3;
					}
					else if(gameData.FishLevel == (int)GameData._FishLevel.Silver ){
						standProb[0]=3; standProb[1]=3;
					}
					else if(gameData.FishLevel == (int)GameData._FishLevel.Gold ){
						standProb[0]=4; standProb[1]=4;
					}
					else if(gameData.FishLevel == (int)GameData._FishLevel.Purple ){
						standProb[0]=5; standProb[1]=4;
					}
					else if(gameData.FishLevel == (int)GameData._FishLevel.Red ){
						standProb[0]=6; standProb[1]=5;
					}
					
					else if(gameData.FishLevel == (int)GameData._FishLevel.Rainbow ){
						standProb[0]=2; standProb[1]=5;
					}
					
					// A stand adds 2% of the maximum HP to the FishHp2 shield.
					if( gameData.Distance > 10
						&& standNext >= 100
						&& ExtRandom<int>.Chance(standProb[0], 1000)
						&& StandCnt < standProb[1]){
						
						fishStand = true;
						standNext = 0;
						gameData.FishHp2 += gameData.MaxFishHp*0.02f;
						StandCnt++;
						
						if(rotateCnt >= 0){
							gauge.GaugeShake(true);
						}
					}
				}
				
				// Below 22% HP and beyond 20 feet, damage is replaced by a small random value
				// around 3.
				if(rotateCnt > 0 && 
					gameData.FishHp1 < gameData.MaxFishHp*0.22f &&
					gameData.Distance > 20){
					damage = 3 +10*UnityEngine.Random.value * (UnityEngine.Random.value*2-1);
				}
				
				if(reelOpenTime > 80){
					damage = -10;
				}
				
				gameData.FishHp1 -= damage;
			
				if(gameData.FishHp1 > gameData.MaxFishHp){
					gameData.FishHp1 = gameData.MaxFishHp;
				}
			}
			
			// With the fish at zero HP, reeling also pulls in 7 × turns of extra line.
			if(gameData.FishHp1 <= 0){
				gameData.FishHp1 = 0;
				if(rotateCnt > 0){ gameData.Distance -= rotateCnt*7;}
			}
			
			// Close in (under 15) with HP above 30%, the same damage is applied a second time.
			if(gameData.Distance < 15 && gameData.FishHp1 > gameData.MaxFishHp*0.3f){
				gameData.FishHp1 -= damage;
			}
			
			if( gameData.Distance <= 5 && 
				gameData.FishHp1 > 0){
				gameData.FishHp1 -= 10;
			}//Fish Success to Catch
			
			// A catch needs both zero distance and zero HP; otherwise the distance stays at 0 and
			// the fight goes on.
			if( gameData.Distance <= 0 ){
				gameData.Distance = 0;
				
				if(gameData.FishHp1 <= 0){
					gameData.FishHp1 = 0;
					guiReel.enable = false;
					guiReel.ReelEnable(false);
					ChangeState(_State.state_Catch);
				}
			}
			
			gauge.SetStrGauge(gameData.FishHp1/gameData.MaxFishHp);
			gauge.SetTensionGauge(gameData.Tension/gameData.MaxTension);
		}
	}
	
	/// <summary>
	/// Keeps only one popupMsg reference, so opening a second popup replaces it. The component is
	/// taken from the prefab's first child.
	/// </summary>
	void OpenPopup(int type)
	{
		GameObject PopupMsgObject = Instantiate(popupPrefab) as GameObject;
		popupMsg = PopupMsgObject.transform.GetChild(0).GetComponent(typeof(UIPopupMessage)) as UIPopupMessage;
		popupMsg.CreatePopup(UIPopupMessage.eType.eTP_OKPopup);
		popupMsg.PopupMessage(type, new Vector3(0, -33.5f, -20));
		popupMsg.PopupButton(UIPopupMessage.eBTType.eBT_OK);
		bPopupMsg = true;
	}
	
	/// <summary>
	/// Same as OpenPopup, but shows message 22 with the level mark and plays the rank-up sound.
	/// </summary>
	void OpenPopupRankUp(int rank)
	{
		GameObject PopupMsgObject = Instantiate(popupPrefab) as GameObject;
		popupMsg = PopupMsgObject.transform.GetChild(0).GetComponent(typeof(UIPopupMessage)) as UIPopupMessage;
		popupMsg.CreatePopup(UIPopupMessage.eType.eTP_OKPopup);
		popupMsg.PopupMessage(22, new Vector3(0, -132.0f, -20));
		popupMsg.ShowLevelMark(rank);
		popupMsg.PopupButton(UIPopupMessage.eBTType.eBT_OK);
		bPopupMsg = true;
		
		this.audio.clip = soundEffct[(int)_EffectSound.snd_Rankup];
		this.audio.volume = GlobalData.Instance().option.soundVolume;
		this.audio.Play();
	}

	/// <summary>
	/// Returns true only when the popup's button closes it. It also handles pausing: in Pause any
	/// ended touch resumes, and in Battle an ended touch whose converted y is above 300 pauses.
	/// </summary>
	bool CheckTouch(){
		
		int fingerCount = Input.touchCount;
		for(int index=0; index<fingerCount; index++){
			Touch touchEvent = Input.touches[index];
			if(touchEvent.phase == TouchPhase.Ended){
				Vector2 ptPosition = touchEvent.position;
				TouchManager.TouchPoint(ref ptPosition.x, ref ptPosition.y, true);
				if(gameState == _State.state_Pause){
					ChangeState(_State.state_Battle);
					pauseMsg.active = false;
					backPlane.active = false;
				}else if(ptPosition.y > 300 && gameState == _State.state_Battle){
					ChangeState(_State.state_Pause);
					pauseMsg.active = true;
					backPlane.active = true;
				}
			}
			if(!bTouched){
				if(touchEvent.phase == TouchPhase.Began){
					fingerId = touchEvent.fingerId;
					bTouched = true;
				}
				
			}else if(fingerId == touchEvent.fingerId &&
				touchEvent.phase == TouchPhase.Ended){
				
				Vector2 ptPosition = touchEvent.position;
				
				// Button hit-testing uses the raw touch position, not the coordinates converted by
				// TouchManager above; closing destroys the popup's parent object.
				if(bPopupMsg){
					if(popupMsg.CheckButtonTouch(ptPosition)>0){
						bPopupMsg = false;
						popupMsg.DestroyPopup();
						Destroy(popupMsg.gameObject.transform.parent.gameObject);
						popupMsg = null;
						bTouched = true;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Starts the 0.2 s delay after which UpdateStateLure shows the lure particle.
	/// </summary>
	public void SetParticle()
	{
		curTime = Time.timeSinceLevelLoad;
	}
}
