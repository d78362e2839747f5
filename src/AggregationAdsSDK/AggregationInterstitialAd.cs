/*
 * Static facade for interstitial ads: init, preload and show pass through to the Android wrapper,
 * while a lazily created persistent GameObject carrying this component receives string messages
 * and relays them to one registered listener.
 */
using System;
using UnityEngine;


namespace AggregationAdsSDK
{
    public class AggregationInterstitialAd : MonoBehaviour
    {
        private static AggregationInterstitialAd _instance;

        /**
         * 插屏广告回调
         *		callback string type 删除 click show
         *		callback string blockid 广告位id
         * */
        public delegate void AdInterstitialListener(string interstitialCallbackFunction,string blockid);

        /// <summary>
        /// Single static listener; registering again replaces it, and while it is null messages are
        /// dropped.
        /// </summary>
        private static AdInterstitialListener adInterstitialListener = null;

        public static void InitSDK(string appkey)
        {
            AggregatioInterstitialAdAndroid.InitSDK(appkey);

        }

        public static void SetDebug(bool isDebug)
        {

        }


        public static void SetWriteLogFile(bool isWriteLogFile)
        {

        }



        public static void ShowCache(string blockid)
        {
            AggregatioInterstitialAdAndroid.ShowCache(blockid);
             
        }
        public static void Preload(string blockid)
        {
            AggregatioInterstitialAdAndroid.Preload(blockid);
             

        }

        public static void SetInterstitialListener(AdInterstitialListener listener)
        {
            // Creating the receiver first ensures an object exists to get messages once a listener
            // is set; repeated calls still create only one.
            InitReceiver();
            adInterstitialListener = listener; 
             
        }

        public static void InitReceiver()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AggregationInterstitialAd");
                // DontDestroyOnLoad keeps the receiver alive across scene loads so callbacks are
                // not lost on a scene change.
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<AggregationInterstitialAd>();

            }
        }

        public void SetCallback(string message)
        {
            // Expects "type,blockid"; a message without a comma throws an index exception, and
            // fields after the second are ignored.
            string[] msgarray = message.Split(new char[]{ ',' });
            SetInterstitialStateAndBlockid(msgarray[0], msgarray[1]);
        }

        //插屏广告
        protected static void SetInterstitialStateAndBlockid(string interstitialCallbackFunction, string blockid)
        { 
            if (adInterstitialListener != null)
            {
                adInterstitialListener(interstitialCallbackFunction, blockid);
            }
        }


    }//end class
}//end namespace
