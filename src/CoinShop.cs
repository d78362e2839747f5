/*
 * A coin shop panel that adds coins to GameControl.TotalCoinNum after an in-app purchase or a
 * watched end-game video ad, and shows a toast for each outcome.
 */
using UnityEngine;

public class CoinShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Subscribes once in Start, where arg1 is compared against the product ids and arg2
        // reports success.
        InAppPurchaseManager.OnPurchaseComplete += delegate (string arg1, bool arg2) {
            if (arg2)
            {
                int coinNum = 0;
                if (arg1.Equals("coin2000")) {
                    coinNum = 2000;
                } else if (arg1.Equals("coin5000")) {
                    coinNum = 5000;
                } else if (arg1.Equals("coin12000")) {
                    coinNum = 12000;
                }
                // If the product id is not matched, coinNum stays at 0, so a success still shows
                // the toast but adds no coins.
                GameControl.TotalCoinNum += coinNum;
                SYVEZAIntfaceMgr.showToast("Purchase Success!");
            }
            else {
                SYVEZAIntfaceMgr.showToast("Purchase Failed!");
            }
        };
    }
	
    public void onAdShowClicked() {
        // The callback's flag decides the reward: true adds 100 coins, and false only shows a
        // cancel toast.
        AdManager.getInstance().showVedioAd(AdManager.VoideAdEnum.eEndgame, delegate (bool v) {
            if (v)
            {
                SYVEZAIntfaceMgr.showToast("+100 coin");
                GameControl.TotalCoinNum += 100;

            }
            else {
                SYVEZAIntfaceMgr.showToast("cancel");
            }
        });
    }

    /// <summary>
    /// The key argument is ignored, and every click only shows a fixed toast.
    /// </summary>
    public void onBuyCoinClicked(string key)
    {
        SYVEZAIntfaceMgr.showToast("暂未开放！");
    }
}
