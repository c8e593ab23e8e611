/*
 * Session-wide store of fishing values, reached through the lazily created Instance singleton.
 * SetFishData copies a fish's stats with a random size and power multiplier. SetRodData and
 * SetLineData copy rod and line limits. The properties let other scripts read and write running
 * values such as tension, distance and lure position. Reset clears the per-fight values but keeps
 * fish identity, size, level, rod, line, map and mode settings.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	static private GameData s_Instance = null;
	
	static public GameData Instance()
	{
		// The first call looks for an existing GameData in the scene and creates a new "GameData"
		// object only if none is found. Later calls return the cached one. A destroyed cached
		// object compares equal to null in Unity, so the search runs again.
		if(s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(GameData)) as GameData;
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("GameData");
				s_Instance = obj.AddComponent(typeof(GameData)) as GameData;
			}
		}
		
		return s_Instance;
	}
	
	private float tension = 0.0f; // 줄장력
	private FishData fishdata;
	private string fishName;
	private int fishID;
	private float fishSize;
	private float fishHP1;
	private float fishHP2;
	private float distance; // 포인트 거리
	private float fishPower;
	private float fishRecover;
	private int fishLevel;
	public int mapIndex = 0;
	public enum _FishLevel { Blue = 0, Bronze, Silver, Gold, Purple, Red, Rainbow }
	private int exp;
	
	private float playerPower;
	
	private float maxDistance;
	private float maxTension;
	
	private float maxFishHP;
	
	private float gearRatio;
	
	private Vector3 lurePosition = Vector3.zero;
	
	private float castPower = 0.0f;

	private int fishDir = 0;
	
	private bool powerFishMode;
	
	private bool usePeromon;
	
	public float Distance{
		get{
			return distance;
		}
		set{
			distance = value;
		}
	}
	
	public float Tension{
		get{
			return tension;
		}set{
			tension = value;
		}
	}
	
	public FishData fishData{
		get{return fishdata;}
	}
	
	public int FishID{
		get{return fishID;}
		set{fishID = value;}
	}
	
	public string FishName{
		get{return fishName;}
		set{fishName = value;}
	}
	
	public float FishSize{
		get{return fishSize;}
		set{fishSize = value;}
	}
	
	public float FishHp1{
		get{return fishHP1;}
		set{fishHP1 = value;}
	}
	
	public float FishHp2{
		get{return fishHP2;}
		set{fishHP2 = value;}
	}
	
	public Vector3 LurePos{
		get{
			return lurePosition;
		}set{
			lurePosition = value;
		}
	}
	
	public float CastPower{
		get{
			return castPower;
		}set{
			castPower = value;
		}
	}
	
	public float FishPower{
		get{return fishPower;}
		set{fishPower = value;}
	}
	
	public float FishRecover{
		get{return fishRecover;}
	}
	
	public int FishLevel{
		get{return fishLevel;}
	}
	
	public float MaxTension{
		get{return maxTension;}
	}
	
	public float MaxDistance{
		get{return maxDistance;}
		set{maxDistance = value;}
	}
	
	public float MaxFishHp{
		get{return maxFishHP;}
	}
	
	public float PlayerPower{
		get{return playerPower;}
	}
	
	public float GearRatio{
		get{return gearRatio;}
	}
	
	public int FishDir{
		get{return fishDir;}
		set{fishDir = value;}
	}
	
	public bool PowerFishMode{
		get{return powerFishMode;}
		set{powerFishMode = value;}
	}
	
	public int ExpPoint{
		get{return exp;}
	}
	
	public bool UsePeromon{
		get{return usePeromon;}
		set{usePeromon = value;}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetDistance(float dst)
	{
		distance = dst;
	}
	
	public void SetFishData(FishData data)
	{
		float addWeight;
		
		// The multiplier is 1.1 to 1.6 with pheromone and 0.6 to 1.1 without. A Random.value of
		// 0.4 gives 1.3 or 0.8. The flag is consumed by this one fish.
		if(usePeromon)
		{
			addWeight = 1.1f + Random.value * 0.5f;
			usePeromon = false;
		}
		else{
			addWeight = 0.6f + Random.value * 0.5f;
		}
		
		
		fishdata = data;
		
		fishID = fishdata.id;
		fishName = fishdata.Fishname;
		// Size and power are both scaled by the same roll.
		fishSize = fishdata.GetSize() * addWeight;
		fishHP1 = fishdata.hp1;
		FishHp2 = fishdata.hp2;
		fishPower = fishdata.GetPower()*addWeight;
		fishRecover = fishdata.recoverRatio;
		// maxFishHP keeps the starting hp1 and is not cleared by Reset.
		maxFishHP = fishHP1;
		exp = fishdata.exp;
		fishLevel = fishdata.level;
	}
	
	public void SetRodData(RodData roddata)
	{
		playerPower = roddata.power;
		gearRatio = roddata.gearRatio;
	}
	
	public void SetLineData(LineData linedata)
	{
		// A null line falls back to the player's line at index 0, so the maximum distance and
		// tension are always taken from some line.
		if(linedata == null)
		{
			linedata = Player.Instance().GetLineData(0);
		}
		maxDistance = linedata.CurLength;
		maxTension = linedata.tension;
	}
	
	public void SetLureData(LureData lureData){
		
	}
	
	public void Reset()
	{
		tension = 0.0f;
		fishHP1 = 0.0f;
		fishHP2 = 0.0f;
		distance = 0.0f;
		fishPower = 0.0f;
		fishRecover = 0.0f;
		lurePosition = Vector3.zero;
		castPower = 0.0f;
		fishDir = 0;
	}
}
