/*
 * Checks that a launch shows the saved best and coins, plays music, and hands the ad app key and
 * block ids to the phone activity.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsSavedBestAndCoinsPlaysMusicAndSetsUpTheAdSdk()
    {
        using var t = new TestGame(() =>
        {
            PlayerPrefs.SetInt(GameControl.KEY_SAVE_HIGH_SCORE, 42);
            PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN, 7);
        });
        string screen = t.Do("show");

        Assert.Contains("[StartPanel] <help_en> BEST 42 7+ [Start] [Setting] [Shop] [CoinShop] [Share]", screen);
        Assert.Contains("music=on", screen);
        var phone = (PhoneActivity)UnityPlayer.currentActivity;
        Assert.Equal("YOUR_AD_APP_KEY", phone.videoAppKey);
        // At launch only the video block is registered, which is why later video taps can be
        // ready.
        Assert.Equal(new[] { "YOUR_VIDEO_BLOCK_ID" }, phone.videoReadyAt.Keys);
        Assert.Equal("YOUR_AD_APP_KEY", phone.interstitialAppKey);
    }
}
