/*
 * Static facade for rewarded video: init, show, availability and debug settings pass through to
 * the Android wrapper, and a lazily created persistent GameObject carrying this component turns
 * incoming "msg,blockid" strings into calls on one registered listener. AdManager registers its
 * handler through SetVideoAdListener, which also creates that receiver.
 */
using System;
using UnityEngine;



namespace AggregationAdsSDK
{
	public class AggregationVideoAd : MonoBehaviour
	{
		private static AggregationVideoAd _instance;
		
		/**
		* 视频广告回调
		*		closetype 0:未播放完毕    1：正常播放 。当type 为reward时才有效
		*		errormsg 具体的错误原因。type 为error才有效
		*		callback msg 取值    +
		* 		AggregationVideoAdCanSendReward         可以发奖
		* 		AggregationVideoAdCannotSendReward      不可以发奖
		* 		AggregationVideoAdDidShow               视频广告展示
		* 		AggregationVideoAdDidFail               视频广告请求失败
		* 		AggregationVideoAdDidHide               视频广告关闭
		* 		AggregationVideoAdDidClick              视频广告被点
		* 		AggregationVideoAdDidStart              视频开始播放（关闭按钮随之显示）
		* 		AggregationVideoAdDidPlayFinish         视频播放结束
		* 	 	AggregationVideoAdFailedToLoadVideoSource   后台广告服务出现异常
		*      callback string blockid		  广告位ID
		* */
		public delegate void VideoAdListener(string msg,string blockid);
		
		/// <summary>
		/// Only one listener is kept; a later SetVideoAdListener call replaces the earlier one.
		/// </summary>
		private static VideoAdListener adVideoListener = null;
		
		public static void InitSDK(string appkey,string[] blockids)
		{
			AggregationVideoAdAndroid.InitSDK (appkey, blockids);
		}
		
		public static void SetDebug(Boolean isDebug)
		{
			AggregationVideoAdAndroid.SetDebug (isDebug);

		}

		public static void SetWriteLogFile(Boolean isWriteLogFile)
		{
			AggregationVideoAdAndroid.SetWriteLogFile (isWriteLogFile);
		}


		public static void Show(string blockid)
		{
			AggregationVideoAdAndroid.Show (blockid);
		}

		public static bool IsAvailable(string blockid)
		{			
			return AggregationVideoAdAndroid.IsAvailable(blockid);
		}

		public static void SetVideoAdListener(VideoAdListener listener)
		{
			InitReceiver();
			adVideoListener = listener; 
			
		}
		
		public static void InitReceiver()
		{
			// Guarded so repeated registration creates a single GameObject and component.
			if(_instance == null)
			{
				GameObject go = new GameObject("AggregationVideoAd");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<AggregationVideoAd>();
				
			}
		}
		
		
		public void SetCallback(string message)
		{
			// For "AggregationVideoAdCanSendReward,b1" the listener gets msg
			// AggregationVideoAdCanSendReward and blockid b1; a string with no comma throws an
			// index exception.
			string[] msgarray = message.Split(new char[]{','});
		 
			SetCallbackForBlockid(msgarray[0], msgarray[1]);
		}
		
		protected static void SetCallbackForBlockid(string msg,string blockid)
		{
			// Messages arriving before a listener is set are discarded, not queued.
			if(adVideoListener != null)
			{
				adVideoListener(msg,blockid);
			}
		}		

	}//end class
}//end namespace
