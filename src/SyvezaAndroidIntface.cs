/*
 * Unity component that holds the current Android activity and calls named Java methods on it for
 * toasts, purchases and ad operations. The singleton is created on first access as a persistent
 * GameObject; Awake then fetches the activity from UnityPlayer into a static field that every
 * bridge method uses. Each method name string must match a method on that activity.
 */
using System;
using UnityEngine;

public class SyvezaAndroidIntface : MonoBehaviour {

    private static SyvezaAndroidIntface _instance = null;
    public static SyvezaAndroidIntface Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("SyvezaAndroidIntface");
                DontDestroyOnLoad(go);
                // AddComponent runs Awake at once, so the activity is set before Instance first
                // returns.
                _instance = go.AddComponent<SyvezaAndroidIntface>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Static and shared by all bridge methods; if Awake has not run, each Call here throws a null
    /// reference exception.
    /// </summary>
    static AndroidJavaObject sCurrentActivity;

	public void Awake()
    {
        if (checkPlatform())
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            SyvezaAndroidIntface.sCurrentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    static bool checkPlatform()
    {
        // Returns true unconditionally, so each guarded method below always reaches the Java call.
        return true;
    }
    
    

     public  void purchaseProduct(string proStr)
    {
        sCurrentActivity.Call("purchaseProduct", proStr);
    }

     public void showToast(string str){
         if (!checkPlatform())
         {
             return;
         }
        sCurrentActivity.Call("showToast", str);
    }


    /// ////////////////////////////////////////////AD/////////////////////////////////////////////
    public void aggregation_IntsitialAd_init(string appkey) {
        if (!checkPlatform())
            return;
        sCurrentActivity.Call("aggregation_InterstitalAd_init", appkey);
    }

    // aggregation_intersitialAd
    public void show_IntsitialAd(string blockid)
    {
        if (!checkPlatform())
            return;
        sCurrentActivity.Call("show_intersitial_ad", blockid);
    }

    public void proload_intsitialAd(string blockid)
    {
        if (!checkPlatform())
            return;
        // The Java-side name differs from this method's name; only the string passed to Call
        // decides which activity method runs.
        sCurrentActivity.Call("proLoadAd", blockid);
    }

    public void aggregation_videoAd_init(string appkey, string blockids)
	{
        if(!checkPlatform())
            return;
        sCurrentActivity.Call("aggregation_videoAd_init", appkey, blockids);
    } 
    
  	public Boolean aggregation_videoAd_isReady(string blockid)
	{
	    if(!checkPlatform())
            return true;
	    return sCurrentActivity.Call<Boolean>("aggregation_videoAd_isReady", blockid);
	}
    
	public void aggregation_videoAd_show(string blockid)
	{
        if(!checkPlatform())
            return;
        sCurrentActivity.Call("aggregation_videoAd_show", blockid);
	}

	public void aggregation_videoAd_set_debug(Boolean isDebug)
	{
        if(!checkPlatform())
            return;
		sCurrentActivity.Call("aggregation_videoAd_set_debug", isDebug);
	}
    
	public void aggregation_videoAd_set_writeLogFile(Boolean isWriteLogFile)
	{
        if(!checkPlatform())
            return;
		sCurrentActivity.Call("aggregation_videoAd_set_writeLogFile", isWriteLogFile);
	}
}
