/*
 * Static helpers for platform services; most return fixed values or do nothing, while showToast
 * goes to the Android bridge and getADStr supplies the ad configuration.
 */
using UnityEngine;
using System.Security.Cryptography;
public class SYVEZAIntfaceMgr
{
    private static SYVEZAIntfaceMgr _instance;
    public static SYVEZAIntfaceMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SYVEZAIntfaceMgr();
            }
            return _instance;
        }
    }

    public static void shareImageByte(byte[] imageArray, int score) { }
    public static void shareScore(int score) { }
    public static int getSoundValue() { return 0; }
    public static bool hasSoundEnable() { return false; }
    public static void doInitAudioRecorder(){ }
    public static void doDisableAudio(){ }
    public static string getBundleId() { return string.Empty; }
    public static void showToast(string msg) { SyvezaAndroidIntface.Instance.showToast(msg); }

    public static string getADStr() {
        // AdManager.initSdk splits this at ';' into app key, video block ids and interstitial
        // block ids, and the last two parts further at '|'.
        return "YOUR_AD_APP_KEY;YOUR_VIDEO_BLOCK_ID;YOUR_INTERSTITIAL_BLOCK_ID";
    }
}
