// The scene that Unity would load, built in code: the objects, their components and the fields that the editor
// would set. Sprites and clips are blank placeholders that carry only a name.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds the built objects that Game reads to draw the screen. Its fields are filled only by Build.
/// </summary>
public class Scene
{
    /// <summary>
    /// Five season names. Background and title sprites use only the first four, through Take(4),
    /// while season clips and particle lists use all five, so rain has a clip and particles but no
    /// background or title.
    /// </summary>
    public static readonly string[] Seasons = { "spring", "summer", "fall", "winter", "rain" };

    public CharacterControl character;
    public Camera camera;
    public MoveTreeControal leftTree;
    public MoveTreeControal rightTree;
    public GameObject coinPrefab;
    public GameObject thunderPrefab;
    public AudioMgr audio;
    public BgImageControl background;
    public List<ParticleSystem> particles = new List<ParticleSystem>();
    public SpriteRenderer cloud;
    public GameObject bestScoreLine;
    public UIMgr ui;
    public Slider stamina;
    public Text runCoins;

    public static Scene Build()
    {
        var scene = new Scene();
        // Make sets the local position. The player stands at x -6, the same x as the left tree's
        // trunks and LeftLeaf.
        GameObject player = Make("Player", null, -6f, -6.2f, 10f);
        player.tag = "Player";
        scene.character = player.AddComponent<CharacterControl>();
        scene.character.playerSprite = Art(player, "koala");
        scene.character.anim = player.AddComponent<Animator>();
        scene.character.playerAnim = player.AddComponent<PlayerAnim>();
        Box(player, 1.2f, 1.5f);

        GameObject cameraObject = Make("Main Camera", null, 0f, 0f, -10f);
        // Camera.mainCamera finds the camera by this tag.
        cameraObject.tag = "MainCamera";
        scene.camera = cameraObject.AddComponent<Camera>();
        // An orthographic size of 13 makes the view 26 world units tall.
        scene.camera.orthographicSize = 13f;
        cameraObject.AddComponent<CameraMoving>();
        cameraObject.AddComponent<AutoRectCamera>();

        GameObject leftLeaf = Leaf("LeftLeaf", -6f);
        GameObject rightLeaf = Leaf("RightLeaf", 6f);
        // Coin, Thunder and the leaves are built as ordinary objects and then handed to
        // EngineHost.MakePrefab. Their tags are set before that hand-off.
        scene.coinPrefab = Make("Coin");
        scene.coinPrefab.tag = "Coin";
        scene.coinPrefab.AddComponent<Coin>().sprite = Art(scene.coinPrefab, "coin");
        Box(scene.coinPrefab, 0.8f, 0.8f);
        EngineHost.MakePrefab(scene.coinPrefab);
        scene.thunderPrefab = Make("Thunder");
        scene.thunderPrefab.tag = "Thunder";
        Art(scene.thunderPrefab, "lightning");
        Box(scene.thunderPrefab, 1f, 2f);
        EngineHost.MakePrefab(scene.thunderPrefab);
        // The local function captures leftLeaf, rightLeaf and scene, so it can only be called
        // after they are set. Both trees share the same leaf and prefab objects.
        MoveTreeControal Tree(string name, bool right, float x)
        {
            MoveTreeControal tree = Make(name).AddComponent<MoveTreeControal>();
            tree.isRightTree = right;
            // Three trunks at the given x, with y 0 and z 1, are made as children of the tree
            // object, and each gets the trunk sprite.
            tree.trees = Enumerable.Range(0, 3).Select(i => Make("Trunk" + i, tree.transform, x, 0f, 1f)).ToArray();
            Array.ForEach(tree.trees, t => Art(t, "trunk"));
            tree.LeftLeaf = new[] { leftLeaf };
            tree.RightLeaf = new[] { rightLeaf };
            tree.CoinPrefab = scene.coinPrefab;
            tree.ThunderPrefab = scene.thunderPrefab;
            return tree;
        }
        scene.leftTree = Tree("LeftTree", false, -6f);
        scene.rightTree = Tree("RightTree", true, 6f);

        GameObject audioObject = Make("AudioMgr");
        scene.audio = audioObject.AddComponent<AudioMgr>();
        scene.audio.audiosource = audioObject.AddComponent<AudioSource>();
        scene.audio.musicsource = audioObject.AddComponent<AudioSource>();
        // One clip per AudioType name, in the order Enum.GetNames returns them, which is by value,
        // so a clip's index matches its name's place in that order.
        scene.audio.sound = Enum.GetNames(typeof(AudioType)).Select(Clip).ToArray();
        scene.audio.music = new[] { Clip("music") };

        PlayerManager players = Make("PlayerManager").AddComponent<PlayerManager>();
        string[] animals = { "koala", "monkey", "squirrel", "cat" };
        // Display names capitalise the first letter, so "koala" becomes "Koala". All six lists
        // line up by index: koala unlocks at score 0 and 0 coins, and cat at score 500 and 1000
        // coins.
        players.pNameList = animals.Select(a => char.ToUpper(a[0]) + a.Substring(1)).ToList();
        players.playerSpriteList = animals.Select(Blank).ToList();
        players.playerSpriteList2 = animals.Select(a => Blank(a + "2")).ToList();
        players.playerSpriteList3 = animals.Select(a => Blank(a + "3")).ToList();
        players.unlockScore = new List<int> { 0, 50, 200, 500 };
        players.unlockCoin = new List<int> { 0, 80, 300, 1000 };

        // The background, the season title and the cloud are children of the camera, so they keep
        // their local positions relative to it.
        GameObject backgroundObject = Make("Background", cameraObject.transform, 0f, 0f, 30f);
        BgImageControl bg = scene.background = backgroundObject.AddComponent<BgImageControl>();
        bg.seasonAudio = backgroundObject.AddComponent<AudioSource>();
        bg.seasonClip = Seasons.Select(Clip).ToList();
        bg.bg1 = Art(Make("bg1", backgroundObject.transform), "bg_spring");
        bg.thunderBg = Art(Make("thunderBg", backgroundObject.transform), "bg_thunder");
        bg.allbgs = Seasons.Take(4).Select(s => Blank("bg_" + s)).ToArray();
        bg.seasonText = Seasons.Take(4).Select(s => Blank("title_" + s)).ToArray();
        // The position is set before DOTweenAnimation is added, since that component takes its
        // start from the local position in Awake. A replay then moves the title from y 20 to y -20
        // over 4 seconds, and World prints the y.
        GameObject title = Make("SeasonTitle", cameraObject.transform, 0f, 20f, 0f);
        bg.seasonTextSp = title.AddComponent<SpriteRenderer>();
        DOTweenAnimation titleMove = title.AddComponent<DOTweenAnimation>();
        titleMove.endPosition = new Vector3(0f, -20f, 0f);
        titleMove.duration = 4f;
        // Each call makes one particle system named after the season under Background. It also
        // adds it to scene.particles, which World scans for playing systems.
        List<ParticleSystem> Particles(string season)
        {
            var list = new List<ParticleSystem> { Make(season, backgroundObject.transform).AddComponent<ParticleSystem>() };
            scene.particles.AddRange(list);
            return list;
        }
        bg.particleList_spring = Particles("spring");
        bg.particleList_summer = Particles("summer");
        bg.particleList_fall = Particles("fall");
        bg.particleList_winter = Particles("winter");
        bg.particleList_rain = Particles("rain");

        GameObject cloudObject = Make("Cloud", cameraObject.transform, 0f, 9f, 20f);
        // The colour starts at SpriteRenderer's default of white, so World shows cloud=1.00 until
        // something changes it.
        scene.cloud = Art(cloudObject, "cloud");
        cloudObject.AddComponent<CloudControl>();
        cloudObject.AddComponent<RendererHandle>().order = 2;

        GameObject shareObject = Make("ShareRoot");
        ShareRoot share = shareObject.AddComponent<ShareRoot>();
        share.playerRender = Art(Make("SharePlayer", shareObject.transform), "koala");
        share.curSccore = Make("Score", shareObject.transform).AddComponent<TextMesh>();
        share.curSccoreCenter = Make("ScoreCenter", shareObject.transform).AddComponent<TextMesh>();
        // Both share texts start as " m".
        share.curSccore.text = share.curSccoreCenter.text = " m";
        share.bg = Art(Make("ShareBg", shareObject.transform), "share1");
        share.shareImage = new[] { Blank("share1"), Blank("share2") };
        share.shareCamera = Make("ShareCamera", shareObject.transform).AddComponent<Camera>();
        share.shareCamera.targetTexture = new RenderTexture(400, 400, 0);
        // The share root is built fully and then deactivated.
        shareObject.SetActive(false);

        GameObject canvas = Make("Canvas");
        UIMgr ui = scene.ui = canvas.AddComponent<UIMgr>();
        // Every panel is a direct child of the canvas, which is what Screen walks through.
        GameObject Panel(string name) => Make(name, canvas.transform);

        GameObject start = ui.startPanel = Panel("StartPanel");
        start.AddComponent<StartPanel>().head_ch = Picture(start, "head_ch", "head_ch").gameObject;
        Help(start);
        GameObject best = Make("Best", start.transform);
        best.AddComponent<BestScore>().bestScore = best.AddComponent<Text>();
        Coins(start, "startCoin");
        // The handler is a method group bound to this ui instance, so a click calls it on the same
        // UIMgr.
        Press(start, "Start", ui.onStartGameClick);
        Press(start, "Setting", ui.onSettingClicked);
        Press(start, "Shop", ui.onShowShopPanel);
        Press(start, "CoinShop", ui.onShowShopCoinPanel);
        Press(start, "Share", ui.onSharaClick);
        // ballzGo sits inside the start panel, so Describe prints BallZ nested there, and hiding
        // ballzGo hides the button.
        ui.ballzGo = Make("ballzGo", start.transform);
        Press(ui.ballzGo, "BallZ", ui.openBallZ);

        GameObject tutorial = ui.TutorialPanel = Panel("TutorialPanel");
        Help(tutorial);
        Press(tutorial, "GetIt", ui.onGetIt);

        GameObject game = ui.gamePanel = Panel("GamePanel");
        GameUIControl gui = game.AddComponent<GameUIControl>();
        Score(game);
        Picture(game, "CoinIcon", "coin");
        // The same Text is held by both the game UI and the scene, and World reads it as coins.
        gui.CurGameCoin = scene.runCoins = Label(game, "RunCoins", "0");
        gui.slider = scene.stamina = Make("Stamina", game.transform).AddComponent<Slider>();

        GameObject finish = ui.finisPanel = Panel("FinishPanel");
        Label(finish, "Title", "SCORE");
        Score(finish);
        Press(finish, "Home", ui.onHomeBtnClicked);
        Press(finish, "Restart", ui.onStartGameClick);
        Press(finish, "Video", ui.showVedioAD);
        Press(finish, "Share", ui.onSharaClick);

        GameObject settings = ui.settingPanel = Panel("SettingPanel");
        SttingPanel settingPanel = settings.AddComponent<SttingPanel>();
        settingPanel.setting = Make("SettingPage", settings.transform);
        // Each switch starts on and has both the OFF and ON labels active, so Describe prints both
        // texts.
        settingPanel.MusicToggle = Switch(settingPanel.setting, "Music");
        settingPanel.soundToggle = Switch(settingPanel.setting, "Sound");
        Press(settingPanel.setting, "HowToPlay", settingPanel.OnHowToplayClicked);
        Press(settingPanel.setting, "Home", ui.onHomeBtnClicked);
        settingPanel.howtoplay = Make("HowToPlayPage", settings.transform);
        Help(settingPanel.howtoplay);
        Press(settingPanel.howtoplay, "GotIt", settingPanel.onGetItClicked);
        // Only the settings page starts visible inside the settings panel.
        settingPanel.howtoplay.SetActive(false);

        GameObject shop = Panel("ShopPanel");
        ShopManage shopManage = ui.shopPanel = shop.AddComponent<ShopManage>();
        shopManage.playerName = Label(shop, "Name", string.Empty);
        // A null sprite means Describe prints no sprite name for the character until one is set.
        shopManage.playerImage = Picture(shop, "Character", null);
        shopManage.unlocked = Make("Unlocked", shop.transform);
        shopManage.locked = Picture(shop, "Locked", "lock").gameObject;
        // Each row lives under locked, so the rows show only while the lock picture is active. Its
        // value Text goes straight into the out field given.
        GameObject Need(string label, out Text value)
        {
            GameObject row = Make("Need" + label, shopManage.locked.transform);
            Label(row, "Label", label);
            value = Label(row, "Value", string.Empty);
            return row;
        }
        shopManage.needScoreObj = Need("score", out shopManage.needScoreText);
        shopManage.needCoinObj = Need("coins", out shopManage.needCoinText);
        shopManage.needMoneyObj = Need("money", out shopManage.needMoneyText);
        // With a null handler no listener is added, so these buttons do nothing until another
        // listener is attached.
        shopManage.preBtn = Press(shop, "Pre", null);
        shopManage.nextBtn = Press(shop, "Next", null);
        shopManage.SelectBtn = Press(shop, "Select", null);
        shopManage.selectBtnText = Label(shopManage.SelectBtn.gameObject, "Label", "Select");
        Press(shop, "Home", ui.onHomeBtnClicked);

        GameObject coinShopPanel = ui.CoinShopPanel = Panel("CoinShopPanel");
        CoinShop coinShop = coinShopPanel.AddComponent<CoinShop>();
        Picture(coinShopPanel, "CoinIcon", "coin");
        Coins(coinShopPanel, "coinShopCoin");
        Press(coinShopPanel, "WatchAd", coinShop.onAdShowClicked);
        // Each iteration captures its own pack, so Buy5000 calls onBuyCoinClicked("coin5000").
        foreach (string pack in new[] { "2000", "5000", "12000" })
        {
            Press(coinShopPanel, "Buy" + pack, () => coinShop.onBuyCoinClicked("coin" + pack));
        }
        Press(coinShopPanel, "Home", ui.onHomeBtnClicked);
        // Build leaves StartPanel as the only active panel.
        foreach (GameObject panel in new[] { tutorial, game, finish, settings, shop, coinShopPanel })
        {
            panel.SetActive(false);
        }

        GameControl control = Make("GameControl").AddComponent<GameControl>();
        // The best-score line starts inactive, and World shows its y only while it is active.
        control.bestScoreLine = scene.bestScoreLine = Make("BestScoreLine", null, 0f, 0f, 5f);
        Art(control.bestScoreLine, "best_line");
        control.bestScoreLine.SetActive(false);
        control.shareCameraRoot = share;
        control.leftT = scene.leftTree;
        control.rightT = scene.rightTree;
        control.playerManager = players;
        control.uimgr = ui;
        control.guiControl = gui;
        return scene;
    }

    private static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    private static Sprite Blank(string name) => new Sprite { name = name };

    private static AudioClip Clip(string name) => new AudioClip { name = name };

    private static SpriteRenderer Art(GameObject go, string sprite)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Blank(sprite);
        return renderer;
    }

    private static void Box(GameObject go, float width, float height) => go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    private static GameObject Leaf(string name, float x)
    {
        GameObject leaf = Make(name);
        leaf.tag = "Leaf";
        leaf.AddComponent<LeafSetPos>().oPos = new Vector3(x, 0f, 0f);
        Art(leaf, "leaf");
        Box(leaf, 2f, 1f);
        EngineHost.MakePrefab(leaf);
        return leaf;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        Text label = Make(name, parent.transform).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(GameObject parent, string name, string sprite)
    {
        Image image = Make(name, parent.transform).AddComponent<Image>();
        image.sprite = sprite == null ? null : Blank(sprite);
        return image;
    }

    /// <summary>A button whose click calls the handler, as the scene's persistent listener would.</summary>
    private static Button Press(GameObject parent, string name, UnityAction onClick)
    {
        Button button = Make(name, parent.transform).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static MyToggle Switch(GameObject parent, string name)
    {
        // isOn is set before any listener exists on the toggle.
        MyToggle toggle = Make(name, parent.transform).AddComponent<MyToggle>();
        toggle.isOn = true;
        GameObject background = Make("Background", toggle.transform);
        Label(background, "OFF", "OFF");
        Label(background, "ON", "ON");
        return toggle;
    }

    private static void Help(GameObject parent)
    {
        // The help picture has no sprite of its own. LanguateHelp is given two sprites, help_en
        // and help_zh.
        Image help = Picture(parent, "Help", null);
        help.gameObject.AddComponent<LanguateHelp>().spriteList = new[] { Blank("help_en"), Blank("help_zh") };
    }

    private static void Coins(GameObject parent, string name)
    {
        GameObject total = Make(name, parent.transform);
        // The Text sits on the same object as AllCoin, so the total prints under the object's
        // name.
        total.AddComponent<AllCoin>().coinText = total.AddComponent<Text>();
    }

    private static void Score(GameObject parent)
    {
        // Every score label starts as " m" and carries updateGamescore.
        Label(parent, "Score", " m").gameObject.AddComponent<updateGamescore>();
    }
}
