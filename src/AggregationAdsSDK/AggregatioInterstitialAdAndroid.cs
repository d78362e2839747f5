/*
 * Forwards interstitial init, preload and show calls, each with its string argument, straight to
 * the shared Android bridge singleton, which calls the matching Java activity method.
 */
using UnityEngine;

namespace AggregationAdsSDK{
	public class AggregatioInterstitialAdAndroid {


		public static void InitSDK(string appkey)
		{
			SyvezaAndroidIntface.Instance.aggregation_IntsitialAd_init (appkey);
		}


		public static void ShowCache(string blockid) {
			SyvezaAndroidIntface.Instance.show_IntsitialAd (blockid);
		}

		public static void Preload(string blockid) {
			SyvezaAndroidIntface.Instance.proload_intsitialAd (blockid);
		}

 

	}






}//end namespace
