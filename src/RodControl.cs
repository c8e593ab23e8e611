using UnityEngine;

/// <summary>
/// The rod the player holds: the device tilt is the rod angle (GetRodAngleX, 0 lying flat to 90
/// held upright), and while the game is idle a quick swing down casts. The swing's speed is the cast
/// strength (GameData.CastPower, 0 to 1), which sets how far the lure flies and lands, at most the
/// line's length; once the cast scene is built the rod sends its lure off.
/// </summary>
public class RodControl : MonoBehaviour {

	public GameState gameState;

	// A swing is a drop of at least swingAngle degrees, ending at castAngle or lower, within
	// swingTime seconds; fullSpeed degrees a second is a full-strength cast of maxCast feet.
	const float swingAngle = 60.0f;
	const float castAngle = 30.0f;
	const float swingTime = 0.5f;
	const float fullSpeed = 1800.0f;
	const float maxCast = 150.0f;

	float rodAngleX = 0;
	bool bEnable = true;
	bool bCast = false;

	float prevAngle;
	float topAngle;
	float topTime;

	// Singleton //////////////////////////////////////////////////////////////

	private static RodControl s_Instance = null;

	public static RodControl Instance()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(RodControl)) as RodControl;

			if(s_Instance == null)
			{
				GameObject container = new GameObject("RodControl");
				s_Instance = container.AddComponent(typeof (RodControl)) as RodControl;
			}
		}

		return s_Instance;
	}

	void Start()
	{
		rodAngleX = TiltAngle();
		Reset();
	}

	void Update()
	{
		if(!bEnable)
			return;

		rodAngleX = TiltAngle();

		if(bCast)
		{
			LaunchLure();
		}
		else if(gameState.gameState == GameState._State.state_Idle)
		{
			CheckSwing();
		}

		prevAngle = rodAngleX;
	}

	/// <summary>
	/// The device's pitch in degrees: 0 with the screen facing up, 90 held upright.
	/// </summary>
	float TiltAngle()
	{
		Vector3 acc = Input.acceleration;
		float angle = Mathf.Atan2(-acc.y, -acc.z) * Mathf.Rad2Deg;
		return Mathf.Clamp(angle, 0.0f, 90.0f);
	}

	void CheckSwing()
	{
		// The top of the swing is the last angle reached while rising or holding.
		if(rodAngleX >= prevAngle || Time.time - topTime > swingTime)
		{
			topAngle = rodAngleX;
			topTime = Time.time;
			return;
		}

		if(topAngle - rodAngleX < swingAngle || rodAngleX > castAngle)
			return;

		float speed = (topAngle - rodAngleX) / (Time.time - topTime);
		GameData gameData = GameData.Instance();
		gameData.CastPower = Mathf.Min(speed / fullSpeed, 1.0f);
		gameData.SetDistance(Mathf.Min(gameData.CastPower * maxCast, gameData.MaxDistance));

		topAngle = rodAngleX;
		topTime = Time.time;

		gameState.ChangeState(GameState._State.state_Cast);
		// A worn rod leaves the game in its popup instead of casting.
		bCast = (gameState.gameState == GameState._State.state_Cast);
	}

	/// <summary>
	/// The cast scene is built at the end of the frame that asked for it; its lure leaves as soon as
	/// it is there, faster and higher the stronger the cast.
	/// </summary>
	void LaunchLure()
	{
		if(gameState.gameState != GameState._State.state_Cast)
		{
			bCast = false;
			return;
		}

		FollowCamera cast = FindObjectOfType(typeof(FollowCamera)) as FollowCamera;
		if(cast == null)
			return;

		float power = GameData.Instance().CastPower;
		cast.lureBody.velocity = new Vector3(0.0f, 3.0f + 3.0f * power, 2.0f + 10.0f * power);
		bCast = false;
	}

	public void Enable()
	{
		bEnable = true;
		Reset();
	}

	public void Disable()
	{
		bEnable = false;
	}

	public float GetRodAngleX()
	{
		return rodAngleX;
	}

	/// <summary>
	/// Forgets the swing in progress, so a new rod or a return to fishing never casts by itself.
	/// </summary>
	public void Reset()
	{
		prevAngle = rodAngleX;
		topAngle = rodAngleX;
		topTime = Time.time;
	}

	public void startSound()
	{
		audio.volume = GlobalData.Instance().option.soundVolume;
		audio.Play();
	}
}
