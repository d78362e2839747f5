/*
 * Drives the game through TestGame, whose Do runs text commands and returns what the game printed.
 * The tests cover the coin shop's rewarded video, the coin packs, store results sent back through
 * the platform bridge, the end-of-run interstitial, and the finish panel's Video and Share
 * buttons. Each test launches from first-value statics and its own prefs folder, so the coin
 * totals start from what the prefs callback saves.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class AdStoreTests
{
    [Fact]
    public void AWatchedVideoInTheCoinShopAddsAHundredCoinsAndTheNextOneIsNotReadyYet()
    {
        using var t = new TestGame(() => PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN, 5));
        Assert.Contains("[CoinShopPanel] <coin> 5 [WatchAd] [Buy2000] [Buy5000] [Buy12000] [Home]", t.Do("tap CoinShop"));
        // The toast comes before the redrawn panel, and 5 + 100 = 105 coins.
        Assert.Contains("ad: rewarded video YOUR_VIDEO_BLOCK_ID\ntoast: +100 coin\n[CoinShopPanel] <coin> 105 ", t.Do("tap WatchAd"));
        // The reward is written to the prefs at once, not only when the game quits.
        Assert.Equal(105, PlayerPrefs.GetInt(GameControl.KEY_SAVE_COIN, 0));
        // A second tap straight after finds no video ready and leaves the coins at 105.
        Assert.Contains("toast: AD not ready!\n[CoinShopPanel] <coin> 105 ", t.Do("tap WatchAd"));
        Assert.Contains("BEST 0 105+", t.Do("tap Home"));
        // After 10 seconds the video is ready again: 105 + 100 = 205.
        Assert.Contains("toast: +100 coin\n[CoinShopPanel] <coin> 205 ", t.Do("wait 10", "tap CoinShop", "tap WatchAd"));
    }

    [Fact]
    public void CoinPacksAreNotOpenAndStoreResultsCreditTheirPackOrFail()
    {
        using var t = new TestGame();
        t.Do("tap CoinShop");
        // The pack buttons only toast and never charge or credit.
        Assert.Contains("toast: 暂未开放！\n[CoinShopPanel] <coin> 0 ", t.Do("tap Buy2000"));
        Assert.Contains("toast: 暂未开放！", t.Do("tap Buy12000"));

        // A purchase with no store result yet reports failure on the next draw.
        InAppPurchaseManager.Instance.BuyProduct("coin2000");
        Assert.Contains("toast: Purchase Failed!\n[CoinShopPanel] <coin> 0 ", t.Do("show"));
        foreach (string product in new[] { "coin2000", "coin5000", "coin12000", "other" })
        {
            // Results arrive as the platform bridge sends them, by object name and method name,
            // one message per product.
            UnityPlayer.UnitySendMessage("_InAppPurchaseManager", "onProductBought", product);
        }
        // Every message toasts success, but only the three packs credit coins: 2000 + 5000 + 12000
        // = 19000, and "other" adds nothing.
        Assert.Contains("toast: Purchase Success!\ntoast: Purchase Success!\ntoast: Purchase Success!\ntoast: Purchase Success!\n[CoinShopPanel] <coin> 19000 ",
            t.Do("show"));
        Assert.Equal(19000, PlayerPrefs.GetInt(GameControl.KEY_SAVE_COIN, 0));
    }

    [Fact]
    public void TheInterstitialShowsWhenARunEndsAtMostOnceIn30Seconds()
    {
        using var t = new TestGame();
        t.StartRun();
        // This first run ends about 2.8 s after launch with no interstitial, so the 30 s spacing
        // has not run out yet.
        Assert.DoesNotContain("ad:", t.Do("hold 0.1", "wait 2.5"));
        Assert.Contains("[FinishPanel]", t.Do("show"));
        t.Do("tap Restart", "wait 27");
        // About 32 s after launch the next finish shows the interstitial before the panel.
        Assert.Contains("ad: interstitial YOUR_INTERSTITIAL_BLOCK_ID\n[FinishPanel]", t.Do("hold 0.1", "wait 2.5"));
        t.Do("tap Restart", "wait 0.2");
        // A run ending about 3 s after that interstitial gets none.
        Assert.DoesNotContain("ad:", t.Do("hold 0.1", "wait 2.5"));
        Assert.Contains("[FinishPanel]", t.Do("show"));
    }

    [Fact]
    public void VideoAndShareOnTheFinishPanelAndTheHiddenBallZButton()
    {
        using var t = new TestGame();
        Assert.Contains("toast: 暂未开放！\n[StartPanel]", t.Do("tap Share"));
        t.StartRun();
        t.Do("hold 0.1", "wait 2.5");
        Assert.Contains("ad: rewarded video YOUR_VIDEO_BLOCK_ID\ntoast: success\n[FinishPanel]", t.Do("tap Video"));
        // As in the coin shop, the rewarded video is not ready again right away.
        Assert.Contains("toast: AD not ready!\n[FinishPanel]", t.Do("tap Video"));
        Assert.Contains("toast: 暂未开放！\n[FinishPanel]", t.Do("tap Share"));

        t.Do("tap Home");
        // BallZ is hidden by default, so the test turns it on before tapping it.
        t.scene.ui.ballzGo.SetActive(true);
        Assert.Contains("url: https://itunes.apple.com/app/", t.Do("tap BallZ"));
    }
}
