/*
 * Moves between the game's UI panels and keeps the visible one in curGo, so each switch hides
 * curGo, reassigns it and shows the new panel. Other code listens to startGame, goToHome and
 * doShare. Starting play first checks a first-run tutorial flag stored in PlayerPrefs. Finishing a
 * game shows an end-game interstitial ad, throttled to at most one every 30 seconds.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class UIMgr : MonoBehaviour {

	/// <summary>
	/// Each event starts with an empty handler, so it can be raised without a null check.
	/// </summary>
	public  event Action startGame =() => {};
    public event Action goToHome=() => {};
    public event Action doShare=() => {};
    public GameObject startPanel;
    public GameObject finisPanel;
    public GameObject gamePanel;
    public GameObject settingPanel;
    public GameObject TutorialPanel;
    public GameObject CoinShopPanel;
    /// <summary>
    /// The panel now shown, set to startPanel in Start; every navigation method deactivates it
    /// first.
    /// </summary>
    GameObject curGo;
    public ShopManage shopPanel;
    public GameObject ballzGo;
    /// <summary>
    /// Time.time of the last interstitial that was shown; it starts at 0.
    /// </summary>
    float showImageTime;

    /// <summary>
    ///  Use this for initialization
    /// </summary>
    void Start () {
	    startPanel.SetActive(true);
        finisPanel.SetActive(false);
        gamePanel.SetActive(false);
        curGo = startPanel;
        ballzGo.SetActive(false);
	}
    /// <summary>
    /// 开始游戏
    /// </summary>
    public void onStartGameClick()
	{
        // A stored 0, or no value saved yet, means the tutorial has not been completed.
        if (PlayerPrefs.GetInt(GameControl.KEY_SAVE_TUTORIAL, 0) == 0)
        {
            showTutorialPanel();
        }
        else {
            doStart();
        }
    }
    /// <summary>
    /// 展示新手引导界面完成
    /// </summary>
    public void onGetIt() {
        // The tutorial is marked as seen before starting, so later starts skip it.
        PlayerPrefs.SetInt(GameControl.KEY_SAVE_TUTORIAL, 1);
        doStart();
    }
    void doStart()
    {
        // Listeners run before the game panel becomes visible, and the end-game interstitial is
        // preloaded so it is ready when showFinisPanel calls showImageAD.
        startGame();
        curGo.SetActive(false);
        curGo = gamePanel;
        curGo.SetActive(true);
        AdManager.getInstance().preLoadImageAd(AdManager.ImageAdEnum.eEndgame);
    }
    /// <summary>
    /// 展示完成界面
    /// </summary>
    /// <param name="score">Score.</param>
    public void showFinisPanel(int score = 0)
    {
            curGo.SetActive(false);
            curGo = finisPanel;
            curGo.SetActive(true);
            showImageAD();
    }
    /// <summary>
    /// 回到主页
    /// </summary>
    public void onHomeBtnClicked()
    {
        curGo.SetActive(false);
        curGo = startPanel;
        curGo.SetActive(true);
        // goToHome is raised only after the start panel is visible again.
        goToHome();
    }
    /// <summary>
    /// 显示设置界面
    /// </summary>
    public void onSettingClicked()
    {
        curGo.SetActive(false);
        curGo = settingPanel;
        // show runs before the panel is activated, so the toggles are already set when it appears.
        curGo.GetComponent<SttingPanel>().show();
        curGo.SetActive(true);
    }
    /// <summary>
    /// 分享
    /// </summary>
    public void onSharaClick()
    {
        SYVEZAIntfaceMgr.showToast("暂未开放！");
    }
    /// <summary>
    /// 显示新手引导界面
    /// </summary>
    public void showTutorialPanel()
    {
        curGo.SetActive(false);
        curGo = TutorialPanel;
        curGo.SetActive(true);
    }
    /// <summary>
    /// 展示商店界面
    /// </summary>
    public void onShowShopPanel()
    {
        curGo.SetActive(false);
        curGo = shopPanel.gameObject;
        shopPanel.Show();
        curGo.SetActive(true);
    }
    public void onShowShopCoinPanel()
    {
        curGo.SetActive(false);
        curGo = CoinShopPanel;
        curGo.SetActive(true);
    }
    /// <summary>
    /// 展示视频广告
    /// </summary>
    public void showVedioAD()
    {
        AdManager.getInstance().showVedioAd(AdManager.VoideAdEnum.eEndgame, delegate (bool v) {
            if (v)
            {
                SYVEZAIntfaceMgr.showToast("success");
            }
            else {
                SYVEZAIntfaceMgr.showToast("cancel");
            }
        });
    }
    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void showImageAD()
    {
        // Allows one ad per 30 seconds. With showImageTime at 0, a call at time 20 returns, a call
        // at 45 shows the ad and stores 45, and the next ad can show no earlier than 75.
        if (Time.time < showImageTime + 30)
        {
            return;
        }
        showImageTime = Time.time;
        AdManager.getInstance().showImageAd(AdManager.ImageAdEnum.eEndgame);
    }
    /// <summary>
    /// 打开同系列游戏
    /// </summary>
	public void openBallZ()
	{
		Application.OpenURL ("https://itunes.apple.com/app/id1222213613?ls=1&mt=8");
	}
}
