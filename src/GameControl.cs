/*
 * Central game loop and persistent state. Awake loads saved coins, best score and character
 * choice, Start wires the UI, coin and share callbacks, and Update runs each round. A round begins
 * with the UI's startGame callback, which resets score, timer and coins and, 0.1 s later, sets
 * isInGame so Update starts driving the camera, the character, both tree controllers and the HUD.
 * Update drains a grip timer, refills it while climbing and forces a drop when it runs out; on
 * death it shows the finish panel and saves best score and coins. Static members let other classes
 * reach score, coins and selection through the single stored instance.
 */
using UnityEngine;
using System;

public class GameControl : MonoBehaviour {

    /// <summary>
    /// All four events start with an empty handler, so they can be raised without a null check.
    /// </summary>
    public static event Action onDoThunderEvent = () => { };
    public static event Action onDisThunderEvent = () => { };
    public static event Action OnGetBestScore = () => { };
    public static event Action OnGetAllCoin = () => { };

    public static bool isLanguageChinese = false;
    private static bool m_isThunder = false;
    /// <summary>
    /// Each assignment raises the matching event, even when the value has not changed.
    /// </summary>
    public static bool isThunder
    {
        get
        {
            return m_isThunder;
        }
        set
        {
            m_isThunder = value;
            if (m_isThunder)
            {
                onDoThunderEvent();
            }
            else
            {
                onDisThunderEvent();
            }
        }
    }
    public static bool isInGame = false;

    public static float Max_Move_Speed = 15f;

    public static float totalTime = 1.2f;
    public static bool needTutorial = false;

    public const string KEY_SAVE_HIGH_SCORE = "KEY_SAVE_HIGH_SCORE";
    public const string KEY_SAVE_COIN = "KEY_SAVE_COIN";
    public const string KEY_SAVE_TUTORIAL = "KEY_SAVE_TUTORIAL";
    public const string KEY_SAVE_SELECTED = "KEY_SAVE_SELECTED";
    public const string KEY_SAVE_CURPLAYER = "KEY_SAVE_CURPLAYER";

    public GameObject bestScoreLine;
    public ShareRoot shareCameraRoot;

    public bool isPause;
    public MoveTreeControal leftT;
    public MoveTreeControal rightT;
    public PlayerManager playerManager;
    private CameraMoving cm;
    private CharacterControl characterMoving;
    public UIMgr uimgr;
    public GameUIControl guiControl;

    private float m_curTime;
    private static int m_CurSelectPlayerID = 1;
    private float oPlayerPosY;
    private static int m_highScore;
    private static int m_score;
    private static int m_totalCoin;
    private int m_curGameCoin;

    public static int Score
    {
        get { return m_score; }
    }
    public static int BestScore
    {
        get { return m_highScore; }
    }
    /// <summary>
    /// Every assignment raises OnGetAllCoin and persists the total at once.
    /// </summary>
    public static int TotalCoinNum
    {
        get { return m_totalCoin; }
        set { m_totalCoin = value; OnGetAllCoin(); 
        PlayerPrefs.SetInt(GameControl.KEY_SAVE_COIN,m_totalCoin);
        PlayerPrefs.Save();
        }
    }

    public static int CurSelectPlayerID
    {
        get { return m_CurSelectPlayerID; }
        set { m_CurSelectPlayerID = value; selectCharacter(value); }
    }

    private static GameControl _instance;

    void Awake(){
        isLanguageChinese = Application.systemLanguage.CompareTo(SystemLanguage.Chinese) == 0;

        _instance = this;
        m_totalCoin = PlayerPrefs.GetInt(KEY_SAVE_COIN, 0);
        m_highScore = PlayerPrefs.GetInt(KEY_SAVE_HIGH_SCORE, 0);
        // characterMoving is still null during Awake, so the setter's selectCharacter call returns
        // at once; Start re-reads the choice and applies it.
        CurSelectPlayerID = PlayerPrefs.GetInt(KEY_SAVE_CURPLAYER, 1);
        playerManager.initPlayer();
        OnGetAllCoin();
        OnGetBestScore();
    }
	// Use this for initialization
	void Start () {
        uimgr.startGame += startGame;
        uimgr.goToHome += onGOHome;
        uimgr.doShare += doShare;
        characterMoving = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>();
        CharacterControl.OnAddCoin += getACoin;
        cm = Camera.mainCamera.GetComponent<CameraMoving>();
        AudioMgr.Instance.playMusic();
        // A saved 0 or a missing key falls back to character 1.
        m_CurSelectPlayerID = PlayerPrefs.GetInt(KEY_SAVE_SELECTED, 0);
        if (m_CurSelectPlayerID == 0)
            m_CurSelectPlayerID = 1;
        selectCharacter(m_CurSelectPlayerID);
        AdManager.getInstance().initSdk();
	}
    /// <summary>
    /// Set true when a round starts; whichever comes next, going home or starting again, restarts
    /// character, camera and trees once and clears it.
    /// </summary>
    private bool firstAtGoHome = false;
    private void onGOHome() {
        if (!firstAtGoHome)
            return;

        firstAtGoHome = false;
        characterMoving.restart();
        cm.restart();
        leftT.restart();
        rightT.restart();
    }
    private void startGame() {

        if (firstAtGoHome)
        {
            characterMoving.restart();
            cm.restart();
            leftT.restart();
            rightT.restart();
        }
        oPlayerPosY = characterMoving.transform.localPosition.y;
        m_score = 0;
        m_curTime = totalTime;
        m_curGameCoin = 0;
        // Adds zero, so this only refreshes the coin label to 0 and plays the coin sound.
        getACoin(m_curGameCoin);
        // Update stays idle until setIngame runs 0.1 s later.
        Invoke("setIngame", 0.1f);
        isThunder = false;
        firstAtGoHome = true;
        // Example: best score 200 and start height 2 put the line at local y 197; a best score of
        // 180 or less hides it.
        if (m_highScore > 180)
        {
            bestScoreLine.SetActive(true);
            bestScoreLine.transform.localPosition = new Vector3(0f, m_highScore - oPlayerPosY - 1, bestScoreLine.transform.localPosition.z);
        }
        else
            bestScoreLine.SetActive(false);
    }

    public static void selectCharacter(int id) {
        if (_instance == null || _instance.characterMoving == null)
            return;
        _instance.characterMoving.setCharacter(id);
        // Saves m_CurSelectPlayerID rather than id; the setter and Start both assign it before
        // calling.
        PlayerPrefs.SetInt(KEY_SAVE_SELECTED,m_CurSelectPlayerID);
    }
    private void setIngame() {
        isInGame = true;
    }
	// Update is called once per frame
	void Update () {
        
        if (!isInGame || isPause)
            return;
        float fDeltaTime = Time.deltaTime;
        // The death frame records results but still falls through to the camera, character, tree
        // and HUD updates below.
        if (characterMoving.curStatue == CharacterStatueEnum.Death) {
            isInGame = false;
            uimgr.showFinisPanel(0);
            if (Score > m_highScore){
                m_highScore = Score;

                // PlayerPrefs.Save is not called here; the TotalCoinNum assignment below calls it,
                // which writes this key too.
                PlayerPrefs.SetInt(GameControl.KEY_SAVE_HIGH_SCORE, m_highScore);
            }
            TotalCoinNum += m_curGameCoin;

        } else{
            // The grip timer drains only while characterMoving.isClambed is set.
            if (characterMoving.isClambed)
            {
                m_curTime -= fDeltaTime;
            }
        }

        if (characterMoving.curStatue == CharacterStatueEnum.Climb || characterMoving.curStatue == CharacterStatueEnum.Jump)
        {
            cm.updateCamera(fDeltaTime);
            if (characterMoving.curStatue == CharacterStatueEnum.Climb) {
                // Refills at twice real time, capped at totalTime; if the drain above also ran,
                // the net gain is one deltaTime. Example: 0.6 left, dt 0.1, both apply, giving
                // 0.7.
                m_curTime += 2 * fDeltaTime;//add Time;
                if (m_curTime > totalTime) {
                    m_curTime = totalTime;
                }
            }
        } else if (characterMoving.curStatue == CharacterStatueEnum.Stay) {
            cm.doStop(fDeltaTime);
        }
        characterMoving.updateCharacter(fDeltaTime, m_curTime);

        updateTree(fDeltaTime);

        // Shows the remaining fraction, e.g. 0.6 / 1.2 = 0.5.
        guiControl.updateSlider(m_curTime / totalTime);
        // The drop is requested on every frame the timer stays at or below zero.
        if (m_curTime <= 0){
            characterMoving.doDrop();
        }

        // Score is the highest whole number of units climbed above the start height; falling never
        // lowers it.
        int curScore = (int)(characterMoving.transform.localPosition.y - oPlayerPosY);
        if (curScore > m_score) {
            m_score = curScore;
        }
	}
    
    private void updateTree(float dt) {
        leftT.updateTree(cm,dt);
        rightT.updateTree(cm,dt);
    }
    /// <summary>
    /// Handler for CharacterControl.OnAddCoin; round coins reach the saved total only on death.
    /// </summary>
    private void getACoin(int num) {
        m_curGameCoin+=num;

        guiControl.updateCoin(m_curGameCoin);

        AudioMgr.Instance.playAudio(AudioType.Coin);
    }

    private void doShare() {
        shareCameraRoot.gameObject.SetActive(true);
        shareCameraRoot.resetData(characterMoving.playerAnim.anim1, m_score);
        shareCameraRoot.doShootScreen();
    }
}
