// Level 9, the cast, loaded additively over level 3: the flying lure (a Rigidbody the rod's swing
// launches), the camera that follows it (FollowCamera, its camera as child 0) and the splash.
using UnityEngine;

public static partial class Levels
{
	static void Level9()
	{
		GameObject root = Obj("CastScene");
		GameObject lure = Image("CastLure", root.transform, 0.6f, 1, 0);
		lure.transform.localPosition = new Vector3(0.6f, 1, -6);
		Rigidbody body = lure.AddComponent<Rigidbody>();

		ParticleControl splash = Obj("CastSplash", null, 0, -2, 4, 0, false).AddComponent<ParticleControl>();
		splash.gameObject.AddComponent<Renderer>();

		GameObject follow = Obj("FollowCamera", root.transform, 0, 2, -10, 0, false);
		Camera cam = Cam("CastCamera", follow.transform, 1 << 0, 0, 0, 0);
		cam.orthographic = false;
		follow.AddComponent<AudioSource>().clip = Clip("SplashSound");
		FollowCamera camera = follow.AddComponent<FollowCamera>();
		camera.targetTransform = lure.transform;
		camera.lureBody = body;
		camera.particleControl = splash;
		follow.SetActive(true);
	}
}
