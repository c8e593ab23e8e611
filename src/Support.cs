using UnityEngine;

public class Support 
{
	static readonly string androidClassName = "com.pnjmobile.android.realfishing3dfree.RF3DFree";

	public static void ShowFullVersion()
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowGooglePlayFullVersion");
	#endif
}
	
	public static void ShowRewviewPage()
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowReviewPage");
	#endif
}

	
	public static void PurchaseItem(int item)
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("PurchaseItem", item);
	#endif
}
	
	public static void ShowRENMENEXZone()
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowRENMENEXZone");
	#endif
}
	
	public static int GetPresentBucks()
	{
		#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) {
			
			return 0;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		int ret = jo.Call<int> ("GetPresentBucks");
		return ret;
		#endif
		return 0;
	}
	
	public static int GetPurchaseState()
{
    #if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return 0;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		int ret = jo.Call<int>("GetPurchaseState");
		return ret;
    #endif
    return 0;
}
	
	public static void SendLog(int index, int param)
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return ;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("SendLog", index, param);
	#endif
}
	
	public static bool IsLogEnd()
	{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return true;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		bool ret = jo.Call<bool>("IsLogEnd");
		return ret;
	#endif
		return true;
	}
	
	public static void SendLogCharge(int name, int charge, int code, int type)
{
	
		if (Application.platform != RuntimePlatform.Android) 
		{
			
			return ;
		}
		
		Debug.Log("Send Log Charge");
		
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SendLogCharge", name, charge, code, type);
	#endif
}

	public static void FacebookLogin()
{
	#if (UNITY_ANDROID && !UNITY_EDITOR)
		if (Application.platform != RuntimePlatform.Android) 
		{
				
				return;
		}
		AndroidJavaClass jc = new AndroidJavaClass (Support.androidClassName);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("FacebookLogin");
	#endif
}
}
