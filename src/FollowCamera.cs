/*
 * Drives a camera rig that follows the lure. Each physics step moves the rig by part of the lure's
 * velocity and aims the child camera at the target with an exaggerated vertical offset. When the
 * lure falls to y -2 or below, a destroy phase begins: particles show, the lure is deactivated, a
 * sound plays and GameData.LurePos keeps updating. One second later Update calls DestroyScene,
 * which stores a final lure position, switches GameState to lure and destroys the parent object
 * and the particles. Start picks the background colour from the map index and sets the volume.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	
	public Transform targetTransform;
	public bool faceForward;
	
	public Rigidbody lureBody;
	private float lerpTime = 2.0f;
	public ParticleControl particleControl;
	private Transform thisTransform;
	
	private float startTime;
	
	private bool bTracking;
	private float prevY;
	private Vector3 targetPos;
	
	private bool bDestroy;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		Camera camera = thisTransform.GetChild(0).camera;
		
		if(GameData.Instance().mapIndex == GlobalData.MAP_1_PERCH)
		{
			camera.backgroundColor = new Color(0.149f, 0.5804f, 0.9333f);
		}
		else if(GameData.Instance().mapIndex == GlobalData.MAP_2_SALMON)
		{
			camera.backgroundColor = new Color(0.0f, 0.4588f, 0.7058f);
		}
		else if(GameData.Instance().mapIndex == GlobalData.MAP_3_KING)
		{
			camera.backgroundColor = new Color(0.2784f, 0.3215f, 0.5803f);
		}else if(GameData.Instance().mapIndex == GlobalData.MAP_4_GULA)
		{
			camera.backgroundColor = new Color(0.047f, 0.1058f, 0.2078f);
		}else if(GameData.Instance().mapIndex == GlobalData.MAP_5_OTHERS)
		{
			camera.backgroundColor = new Color(0.3529f, 0.4078f, 0.4980f);
		}
		
		audio.volume = GlobalData.Instance().option.soundVolume;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(bDestroy)
		{
			// startTime is set at the moment the lure crossed the depth limit, so the scene stays
			// for one second before it is torn down.
			if(Time.time - startTime > 1.0f)
			{
				DestroyScene();
				return;
			}
		}
		
		
	}
	
	void FixedUpdate()
	{
		if(bDestroy)
		{
			
			Vector3 pos = targetTransform.position;
			pos.y =  -1.5f;
			
			GameData.Instance().LurePos = pos;
			
			transform.LookAt(targetTransform.position);
			// LookAt points the rig at the target, and the 180 degree turn then faces it away.
			transform.Rotate(0.0f, 180.0f, 0.0f);
			
			return;
		}
		
		if(bTracking)
		{
			// At 0.6 times, a lure moving 10 units per second moves the rig 6 units per second, so
			// the camera lags behind.
			Vector3 v = lureBody.velocity; v *= 0.6f;
			thisTransform.Translate(v * Time.deltaTime);
			
			Vector3 pos = thisTransform.position;
			thisTransform.position = pos;
		}
		
		targetPos = targetTransform.position;
		// A rising target lowers the aim point by 15 times the rise, and a falling one raises it
		// by 2.5 times the drop. For example, prevY 1.0 and target y 1.2 aim at 1.2 - 0.2 * 15 =
		// -1.8, while target y 0.8 aims at 0.8 + 0.2 * 2.5 = 1.3.
		if(prevY < targetTransform.position.y)
		{
			targetPos.y -= (targetPos.y - prevY)* 15.0f;
		}else
		{
			targetPos.y += (prevY - targetPos.y)* 2.5f;
		}
		// prevY starts at 0, so on the first step the offset is measured from zero.
		prevY = targetTransform.position.y;
		
		thisTransform.GetChild(0).LookAt(targetPos);
		
		
		if(bTracking)
		{
			if(lureBody.position.y <= -2.0f)
			{
				bDestroy = true;
				startTime = Time.time;
				particleControl.Show();
				lureBody.transform.gameObject.SetActiveRecursively(false);
				audio.volume = GlobalData.Instance().option.soundVolume;
				audio.Play();
			}
		}
		
		// bTracking is false on the first step, so velocity following and the depth check begin on
		// the second step.
		if(!bTracking)
			bTracking = true;
		
		
		
	}
	
	void DestroyScene()
	{
		GameData data = GameData.Instance();
		Vector3 pos = targetTransform.position;
		pos.y = -1.7f;
		pos.z = -6.0f;
		
		data.LurePos = pos;
		
		GameState gameState = FindObjectOfType(typeof(GameState)) as GameState;
		gameState.ChangeState(GameState._State.state_Lure);
		
		// Destroying the parent also removes this rig along with it.
		Transform parentTransform = transform.parent;
		Destroy(parentTransform.gameObject);
		particleControl.DestroyParticle();
		
	}
}
