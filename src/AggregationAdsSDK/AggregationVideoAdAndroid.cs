/*
 * Converts video ad calls into calls on the Android bridge singleton, joining the block id array
 * into one comma-separated string for initialization.
 */
using System;
using UnityEngine;


namespace AggregationAdsSDK
{
	public class AggregationVideoAdAndroid:MonoBehaviour
	{


		
		
		public static void InitSDK(string appkey,string[] blockids)
		{
			// A null or empty list logs and returns without initializing the native side.
			if (blockids == null || blockids.Length == 0) {
				Debug.Log ("AggregationVideoAdIOS:InitSDK: blockids error!");
				return;
			}
			System.Text.StringBuilder blockidstr = new System.Text.StringBuilder (string.Empty);
			if (blockids.Length == 1) {
				// A single id gets a trailing comma, so {"a"} becomes "a," while {"a","b"} becomes
				// "a,b".
				blockidstr.AppendFormat ("{0},", blockids [0]);
				
			} else {
				for (int i = 0; i < blockids.Length; i++) {
					if (i == 0) {
						blockidstr.AppendFormat ("{0}", blockids [i]);
					} else {
						blockidstr.AppendFormat (",{0}",blockids [i]);
					}
					
				}
				
			}
			SyvezaAndroidIntface.Instance.aggregation_videoAd_init(appkey,blockidstr.ToString());
			
		}

		
		public static void SetDebug(Boolean isDebug)
		{
			SyvezaAndroidIntface.Instance.aggregation_videoAd_set_debug(isDebug);
			
		}
		
		public static void SetWriteLogFile(Boolean isWriteLogFile)
		{
			SyvezaAndroidIntface.Instance.aggregation_videoAd_set_writeLogFile(isWriteLogFile);
		}
		
		
		public static void Show(string blockid)
		{
			SyvezaAndroidIntface.Instance.aggregation_videoAd_show(blockid);
		}
		
		public  static bool IsAvailable(string blockid) {
			
			// The result comes straight from the Java activity's boolean method.
			return SyvezaAndroidIntface.Instance.aggregation_videoAd_isReady(blockid);
		}
		
	}//end class




}//end namespace
