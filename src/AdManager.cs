/*
 * Reads a ';'-separated ad string into an app key plus '|'-separated video and interstitial block
 * id lists, initializes both ad wrappers, and maps each enum ordinal to a block id. initSdk must
 * run first, since the lists stay null until then. A rewarded video keeps the caller's callback
 * until the SDK's reward message answers it with true or false.
 */
using System;
using UnityEngine;
using AggregationAdsSDK;

public class AdManager {

    public AdManager() { }
    private static AdManager _instance = null;
    public static AdManager getInstance() {
        if (_instance == null) {
            _instance = new AdManager();
        }
        return _instance;
    }

    /// <summary>
    /// Pending reward callback; at most one is held, and a new showVedioAd replaces any earlier one
    /// that has not yet been answered.
    /// </summary>
    private ShowVedioCallback m_callback;
    private String appADKey;
    private String[] adVedioBlockidList;
    private String[] adImageBlockidList;

    public void initSdk() {
        m_callback = null;
        String adStr = SYVEZAIntfaceMgr.getADStr();
        // The string needs at least three ';' fields, e.g. "key;v1|v2;i1" gives key, {v1, v2} and
        // {i1}; fewer fields throw an index exception.
        String[] adKeys = adStr.Split(';');
        appADKey = adKeys[0];
        adVedioBlockidList = adKeys[1].Split('|');
        adImageBlockidList = adKeys[2].Split('|');

        AggregationAdsSDK.AggregationVideoAd.InitSDK(appADKey, adVedioBlockidList);
        AggregationAdsSDK.AggregationVideoAd.SetVideoAdListener(new AggregationVideoAd.VideoAdListener(adCallback));
        AggregationAdsSDK.AggregationInterstitialAd.InitSDK(appADKey);
    }
    private void adCallback(string msg ,string blockid) {
        if (msg == "AggregationVideoAdCanSendReward") {
            if (m_callback != null) {
                // The field is cleared before the call, so the callback runs at most once and may
                // itself start another video without having its new callback wiped.
                ShowVedioCallback callback = m_callback;
                m_callback = null;
                callback(true);
            }
            return;
        }
        if (msg == "AggregationVideoAdCannotSendReward") {
            if (m_callback != null) {
                ShowVedioCallback callback = m_callback;
                m_callback = null;
                callback(false);
            } 
            return;
        }
    }
    public bool isAdReady(VoideAdEnum b_id) {
        return AggregationAdsSDK.AggregationVideoAd.IsAvailable(getVoidBlockId(b_id));
    }
    public void showVedioAd(VoideAdEnum vae, ShowVedioCallback callback) {
        if (!isAdReady(VoideAdEnum.eEndgame)) {
            SYVEZAIntfaceMgr.showToast("AD not ready!");
            return;
        }

        m_callback = callback;
        AggregationAdsSDK.AggregationVideoAd.Show(getVoidBlockId(vae));
    }
    private String getVoidBlockId(VoideAdEnum e) {
        String str = string.Empty;
        int index = (int)e;
        // Ordinals above the length fall back to index 0; an ordinal equal to the length skips
        // this and gets an empty string from the check below.
        if (index > adVedioBlockidList.Length) {
            index = 0;
        }
        if (adVedioBlockidList.Length > index) {
            str = adVedioBlockidList[index];
        }
        return str;
    }
    // =================================== image =====================
    public void preLoadImageAd(ImageAdEnum b_id) {
        AggregationAdsSDK.AggregationInterstitialAd.Preload(getImageblockId(b_id));
    }
    public void showImageAd(ImageAdEnum bid) {
        AggregationAdsSDK.AggregationInterstitialAd.ShowCache(getImageblockId(bid));
    }
    private String getImageblockId(ImageAdEnum e) {
        String str = string.Empty;
        int index = (int)e;
        if (index > adImageBlockidList.Length) {
            index = 0;
        }
        if (adImageBlockidList.Length > index) {
            str = adImageBlockidList[index];
        }
        return str;
    }
    // ==============================================================
    public enum VoideAdEnum { eEndgame }
    public enum ImageAdEnum { eEndgame }
    public delegate void ShowVedioCallback(bool v);

}
