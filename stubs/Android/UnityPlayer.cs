// Stand-in for the phone's Java side: Unity's player class with the running activity, and that activity with the
// device's toasts, the ad SDK and billing. What the phone shows goes to EngineHost.screen; the SDK's and the store's
// answers come back by send-message, as on the phone. Billing always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static object currentActivity = new PhoneActivity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject receiver = GameObject.Find(gameObjectName);
            if (receiver != null)
            {
                receiver.SendMessage(methodName, message);
            }
        }
    }

    public class PhoneActivity
    {
        /// <summary>After a rewarded video has played, the SDK takes this long in game time to load the next one.</summary>
        public const float VideoLoadSeconds = 10f;

        public string videoAppKey;
        public string interstitialAppKey;

        /// <summary>Each video block id the SDK was set up with, and the game time from which its ad is loaded.</summary>
        public Dictionary<string, float> videoReadyAt = new Dictionary<string, float>();

        public HashSet<string> loadedInterstitials = new HashSet<string>();

        public void showToast(string message) => EngineHost.Show("toast: " + message);

        public void aggregation_videoAd_init(string appKey, string blockIds)
        {
            videoAppKey = appKey;
            foreach (string id in blockIds.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                videoReadyAt[id] = Time.time;
            }
        }

        public bool aggregation_videoAd_isReady(string blockId) => videoReadyAt.TryGetValue(blockId, out float at) && Time.time >= at;

        public void aggregation_videoAd_show(string blockId)
        {
            if (!aggregation_videoAd_isReady(blockId))
            {
                UnityPlayer.UnitySendMessage("AggregationVideoAd", "SetCallback", "AggregationVideoAdDidFail," + blockId);
                return;
            }
            EngineHost.Show("ad: rewarded video " + blockId);
            videoReadyAt[blockId] = Time.time + VideoLoadSeconds;
            UnityPlayer.UnitySendMessage("AggregationVideoAd", "SetCallback", "AggregationVideoAdCanSendReward," + blockId);
        }

        public void aggregation_InterstitalAd_init(string appKey) => interstitialAppKey = appKey;

        public void proLoadAd(string blockId) => loadedInterstitials.Add(blockId);

        public void show_intersitial_ad(string blockId)
        {
            if (loadedInterstitials.Remove(blockId))
            {
                EngineHost.Show("ad: interstitial " + blockId);
            }
        }

        public void purchaseProduct(string productId) => UnityPlayer.UnitySendMessage("_InAppPurchaseManager", "onTransactionFailed", productId);
    }
}
