// The host's part of the game's scenes: builds in code the objects that each scene holds, sets
// their fields and wires their buttons as the scene files would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The constructor makes the object a root of Engine.building, the scene being built, and
    /// SetParent then moves it under parent. A scene is not yet loaded while it is built, so
    /// nothing in it is active in hierarchy and no Awake runs. Engine.Load wakes everything once
    /// the builder returns, so fields set after AddComponent are in place by Awake.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite = null)
    {
        Image i = Go(name, parent).AddComponent<Image>();
        if (sprite != null) i.sprite = new Sprite(sprite);
        return i;
    }

    /// <summary>
    /// Listeners are added in argument order, and Invoke calls them in that order. The Spin button,
    /// for example, runs getCoin.ButtonSpin(true) before slot.ButtonSpin.
    /// </summary>
    static Button Btn(string name, GameObject parent, params UnityAction[] clicks)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        foreach (UnityAction click in clicks) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// Panels are scene roots that start inactive. Their scripts are not woken, and Find and show
    /// skip them until game code calls SetActive(true).
    /// </summary>
    static GameObject Panel(string name, bool animated = false)
    {
        GameObject go = Go(name, null, false);
        if (animated) go.AddComponent<Animator>();
        return go;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The Engine's builder table ignores case, so a load asked for under any casing finds the same
    /// builder. The Gameplay builder is reached only through the name Gameplay_UI.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Splash", Splash);
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("LevelSelect", LevelSelect);
        Engine.Register("LogoSelect", LogoSelect);
        Engine.Register("Gameplay_UI", Gameplay);
    }

    static void Splash()
    {
        GameObject root = Go("SplashScreen");
        SplashScreen splash = root.AddComponent<SplashScreen>();
        splash.splashScr = Img("SplashImage", root, "splash").gameObject;
        splash.loadingImg = Img("LoadingImage", root, "loading").gameObject;
        // Loading is its own root, apart from SplashScreen. Its panel starts inactive and holds
        // the progress image.
        Loading loading = Go("Loading").AddComponent<Loading>();
        loading.panel = Go("LoadingPanel", loading.gameObject, false);
        loading.progress = Img("Progress", loading.panel, "progress");
    }

    static void MainMenu()
    {
        GameObject scripts = Go("Scripts");
        MainMenuUI ui = scripts.AddComponent<MainMenuUI>();
        scripts.AddComponent<AudioSource>();
        ui.btnClip = Clip("button");
        // These start null and are read only inside the lambdas below. A lambda looks the variable
        // up on click, after the GetCoinUI, GameServices and AdHandler components further down
        // have been assigned. A method group would capture the null value itself.
        GetCoinUI getCoin = null;
        GameServices services = null;
        AdHandler ads = null;

        GameObject main = Go("MenuMain");
        main.AddComponent<Animator>();
        ui.menuMain = main;
        Btn("Play", main, ui.ButtonPlay);
        // This button has two listeners. BuyCoin runs first, then activatePanel(true) is called,
        // the same call the Free tab makes.
        Btn("Coins", main, ui.BuyCoin, () => getCoin.activatePanel(true));
        Text coinText = Label("CoinText", main);
        Text scoreText = Label("ScoreText", main);
        ui.cat = Btn("Cat", main, ui.CatHappy).gameObject;
        Go("CatBody", ui.cat).AddComponent<Animator>();
        ui.btnAds = Btn("RemoveAds", main).gameObject;

        ui.menuSide = Go("MenuSide", main);
        ui.menuSide.AddComponent<Animator>();
        // The Sound button's child label is kept in sndSide; the settings panel repeats this for
        // sndSetting.
        ui.sndSide = Label("SoundText", Btn("Sound", ui.menuSide, ui.ButtonSound).gameObject);
        Btn("Settings", ui.menuSide, ui.ButtonSettings);
        Btn("Share", ui.menuSide, ui.ShareLink);
        Btn("Rate", ui.menuSide, ui.RateGame);
        Btn("MoreGames", ui.menuSide, () => ui.GameLink("com.example.anothergame"));
        Btn("Privacy", ui.menuSide, ui.OpenPrivacyPolicy);
        // The score is submitted before the leaderboard is shown.
        Btn("Leaderboard", ui.menuSide, () => services.SubmitScore(), () => services.ShowLeaderboard());
        Btn("Achievements", ui.menuSide, () => services.ShowAchievement());

        ui.settingPanel = Panel("SettingPanel", true);
        ui.sndSetting = Label("SoundText", Btn("SettingSound", ui.settingPanel, ui.ButtonSound).gameObject);
        // SettingClose calls the same ButtonSettings that the Settings button calls.
        Btn("SettingClose", ui.settingPanel, ui.ButtonSettings);

        ui.menuBar = Panel("MenuBar");
        Text coinBarText = Label("CoinBarText", ui.menuBar);
        Btn("BarBack", ui.menuBar, ui.ButtonBack);
        Btn("BarHome", ui.menuBar, ui.ButtonHome);
        Btn("BarCoins", ui.menuBar, ui.BuyCoin, () => getCoin.activatePanel(true));

        ui.menuBarLvl = Panel("MenuBarLevel");
        ui.menuBarLvlTxt = Label("LevelBarText", ui.menuBarLvl);
        // This back button is also handed to the Loading component built at the end of this scene.
        ui.btnBack = Btn("LevelBack", ui.menuBarLvl, ui.ButtonBack);
        Btn("LevelCoins", ui.menuBarLvl, ui.BuyCoin, () => getCoin.activatePanel(true));

        ui.unlockNotif = Panel("UnlockNotif", true);
        Label("UnlockText", ui.unlockNotif, "New level unlocked!");
        ui.exitPanel = Panel("ExitPanel");
        Btn("ExitYes", ui.exitPanel, ui.ExitApp);
        Btn("ExitNo", ui.exitPanel, () => ui.PanelHide(ui.exitPanel));
        ui.completedLvl = Panel("CompletedLevel", true);
        ui.levelTxt = Label("CompletedText", ui.completedLvl);
        Btn("Claim", ui.completedLvl, ui.ClaimCompletedLvl);

        // Through chained assignment, coinPanel and ui.getCoinPanel are the same inactive root,
        // which also carries GetCoinUI and an AudioSource.
        GameObject coinPanel = ui.getCoinPanel = Panel("GetCoinPanel", true);
        getCoin = coinPanel.AddComponent<GetCoinUI>();
        coinPanel.AddComponent<AudioSource>();
        getCoin.buttonBGFree = Go("FreeTab", coinPanel);
        Btn("Free", getCoin.buttonBGFree, () => getCoin.activatePanel(true));
        getCoin.buttonBGBuy = Go("BuyTab", coinPanel);
        Btn("Buy", getCoin.buttonBGBuy, () => getCoin.activatePanel(false));
        getCoin.freePanel = Go("FreePanel", coinPanel);
        // FreePanel starts active and BuyPanel inactive. The tab buttons pass true or false to
        // activatePanel.
        getCoin.buyPanel = Go("BuyPanel", coinPanel, false);
        getCoin.slot_machine = Go("SlotMachine", getCoin.freePanel);
        getCoin.slot_machine.AddComponent<Animator>();
        getCoin.slot_machine.AddComponent<AudioSource>();
        SlotMachine slot = getCoin.slotScript = getCoin.slot_machine.AddComponent<SlotMachine>();
        slot.roll = Clip("roll");
        slot.stop = Clip("stop");
        slot.arrayTextSlot = new Text[6];
        // Six reel labels, Reel1 to Reel6, fill arrayTextSlot in index order under the slot
        // machine.
        for (int i = 0; i < 6; i++) slot.arrayTextSlot[i] = Label("Reel" + (i + 1), getCoin.slot_machine);
        getCoin.buttonSpin = Btn("Spin", getCoin.freePanel, () => getCoin.ButtonSpin(true), slot.ButtonSpin).gameObject;
        getCoin.buttonStopSpin = Btn("StopSpin", getCoin.freePanel, () => getCoin.ButtonSpin(false)).gameObject;
        // Btn builds StopSpin active, and this line hides it, so only Spin shows at first.
        getCoin.buttonStopSpin.SetActive(false);
        getCoin.btnLikeFB = Btn("LikeFB", getCoin.freePanel, getCoin.LikeFB).gameObject;
        getCoin.btnWatch = Btn("Watch", getCoin.freePanel, () => ads.ShowVideoReward()).gameObject;
        // WatchWait starts inactive and holds the countdown label textCDWatch.
        getCoin.btnWatchDisable = Go("WatchWait", getCoin.freePanel, false);
        getCoin.textCDWatch = Label("WatchCountdown", getCoin.btnWatchDisable);
        getCoin.sparkle = Go("Sparkle", coinPanel).AddComponent<ParticleSystem>();
        getCoin.sparkle.gameObject.AddComponent<Renderer>();
        Btn("CoinClose", coinPanel, ui.ButtonBack);
        ui.btnAdsGetCoin = Btn("RemoveAdsCoin", coinPanel).gameObject;

        GameObject values = Go("GlobalValue");
        GlobalValue global = values.AddComponent<GlobalValue>();
        values.AddComponent<AudioSource>();
        global.coinClip = Clip("coin");
        // GlobalValue gets labels built earlier in this scene: coin and score from MenuMain, and
        // the coin label from MenuBar.
        global.coinText = coinText;
        global.scoreText = scoreText;
        global.coinMenuBarText = coinBarText;

        DailyGift gift = Go("DailyGift").AddComponent<DailyGift>();
        gift.dailyReward = Panel("DailyReward");
        GiftHandler giftSound = gift.dailyReward.AddComponent<GiftHandler>();
        gift.dailyReward.AddComponent<AudioSource>();
        giftSound.showGift = Clip("show_gift");
        giftSound.openGift = Clip("open_gift");
        gift.dailyDayVal = new Text[5];
        gift.dailyCheck = new GameObject[5];
        // Day i+1 sits at index i in both arrays, and each Check image is a child of its day
        // label. For example, dailyCheck[0] is Check1 under Day1.
        for (int i = 0; i < 5; i++)
        {
            gift.dailyDayVal[i] = Label("Day" + (i + 1), gift.dailyReward);
            gift.dailyCheck[i] = Img("Check" + (i + 1), gift.dailyDayVal[i].gameObject, "check").gameObject;
        }
        // GiftClaim runs GetGift, then SfxOpenGift. Its child label GiftCountdown becomes dailyCD.
        gift.dailyCD = Label("GiftCountdown", Btn("GiftClaim", gift.dailyReward, gift.GetGift, giftSound.SfxOpenGift).gameObject);
        gift.particleCoin = Go("GiftParticle", gift.dailyReward, false);
        gift.txtCoinEarn = Label("GiftCoins", gift.dailyReward);
        gift.txtNextCoinEarn = Label("GiftNext", gift.dailyReward);

        // A non-additive load unloads every scene but DontDestroyOnLoad, so an object built in an
        // earlier scene is gone unless it was moved there. That is why this scene builds its own
        // Loading.
        Loading loading = Go("Loading").AddComponent<Loading>();
        loading.panel = Go("LoadingPanel", loading.gameObject, false);
        loading.progress = Img("Progress", loading.panel, "progress");
        loading.btnBack = ui.btnBack;

        GameObject music = Go("BGSound");
        music.AddComponent<BGSound>();
        music.AddComponent<AudioSource>().clip = Clip("music");
        Go("LocalNotifHandler").AddComponent<LocalNotifHandler>();
        // These assignments give the Leaderboard, Achievements and Watch lambdas above something
        // to call when clicked.
        services = Go("GameServices").AddComponent<GameServices>();
        ads = Go("AdHandler").AddComponent<AdHandler>();
        Go("AndroidNative").AddComponent<AndroidNative>();
    }

    static void LevelSelect()
    {
        GameObject root = Go("MenuLevel");
        root.AddComponent<Animator>();
        LevelMenuUI menu = root.AddComponent<LevelMenuUI>();
        menu.jmlLvl = 2;
        menu.completeToUnlock = 5;
        menu.bgColor = new Color[] { new Color(1, 0.6f, 0.2f, 1), new Color(0.2f, 0.6f, 1, 1) };
        menu.iconSprites = new Sprite[] { new Sprite("level_icon") };
        menu.iconLock = new Sprite("level_lock");
        menu.bgLock = new Color(0.5f, 0.5f, 0.5f, 1);
        menu.scrollR = Go("LevelScroll", root).AddComponent<ScrollRect>();
        menu.scrollR.verticalScrollbar = Go("Scrollbar", menu.scrollR.gameObject).AddComponent<Scrollbar>();
        menu.lvlParent = Go("Levels", menu.scrollR.gameObject);

        // The button prefab is built as an ordinary root and then detached by Engine.Prefab. With
        // no scene it is never active in hierarchy, so it gets no Awake or Start and show does not
        // list it. Instantiate copies it into a loaded scene.
        GameObject prefab = Go("LevelButton");
        prefab.AddComponent<Animator>();
        GameObject body = Go("Level", prefab);
        Level level = body.AddComponent<Level>();
        // level.Selected is bound to this Level. When Instantiate copies the prefab, CopyFor
        // rebinds the listener to the copy's Level, so each clone's button calls its own.
        body.AddComponent<Button>().onClick.AddListener(level.Selected);
        body.AddComponent<AudioSource>();
        level.bg = body.AddComponent<Image>();
        level.icon = Img("Icon", body);
        level.tittle = Label("Title", body);
        // The cast holds because every GameObject gets a RectTransform as its first component;
        // width 200 replaces the default of 100.
        level.progressBar = (RectTransform)Go("ProgressBar", body).transform;
        level.progressBar.rect.width = 200;
        level.locked = Go("Locked", body);
        level.descToUnlock = Label("DescToUnlock", level.locked);
        level.unlocked = Go("Unlocked", body);
        level.progress = Label("Progress", level.unlocked);
        level.precentage = Label("Percentage", level.unlocked);
        level.complete = Img("Complete", body, "complete").gameObject;
        menu.lvlPrefab = Engine.Prefab(prefab);
    }

    static void LogoSelect()
    {
        GameObject root = Go("MenuLogo");
        LogoMenu menu = Go("LogoMenu", root).AddComponent<LogoMenu>();
        menu.scrollR = Go("LogoScroll", root).AddComponent<ScrollRect>();
        menu.scrollR.verticalScrollbar = Go("Scrollbar", menu.scrollR.gameObject).AddComponent<Scrollbar>();
        menu.logoParent = Go("Logos", menu.scrollR.gameObject);
        // Index 0 holds no sprite, so starSprites[n] is the sprite star_n for n from 1 to 3.
        menu.starSprites = new Sprite[] { null, new Sprite("star_1"), new Sprite("star_2"), new Sprite("star_3") };

        GameObject prefab = Go("Logo");
        prefab.AddComponent<Image>();
        Button button = prefab.AddComponent<Button>();
        Logo logo = prefab.AddComponent<Logo>();
        // This listener is rebound to each clone's Logo when the prefab is instantiated.
        button.onClick.AddListener(logo.Selected);
        logo.check = Img("Check", prefab, "check").gameObject;
        logo.star = Img("Star", prefab);
        menu.logoPrefab = Engine.Prefab(prefab);
    }

    static void Gameplay()
    {
        GameObject root = Go("MenuGamePlay");
        GameObject scriptPlay = Go("ScriptPlay", root);
        // PlayUI, Game_Handler and ParticleAtract share ScriptPlay. Engine.Load wakes the whole
        // scene before the same frame runs any Start, so WordDatabase.Awake has loaded its sprites
        // before Game_Handler.Start.
        PlayUI play = scriptPlay.AddComponent<PlayUI>();
        Game_Handler game = scriptPlay.AddComponent<Game_Handler>();
        ParticleAtract particles = scriptPlay.AddComponent<ParticleAtract>();
        scriptPlay.AddComponent<AudioSource>();
        Go("WordDatabase", root).AddComponent<WordDatabase>();

        play.levelAnim = root.AddComponent<Animator>();
        play.rightClip = new AudioClip[] { Clip("right_1"), Clip("right_2") };
        play.wrongClip = Clip("wrong");
        // The rate panel is made as an inactive root and then moved under MenuGamePlay. It keeps
        // its own inactive flag, so it stays hidden although its parent is active.
        play.notifRate = Panel("RateNotif");
        play.notifRate.transform.SetParent(root.transform);
        Btn("RateYes", play.notifRate, play.RateYes, () => play.PanelHide(play.notifRate));
        Btn("RateNo", play.notifRate, play.RateNo, () => play.PanelHide(play.notifRate));
        play.notifCoin = Panel("CoinNotif");
        play.notifCoin.transform.SetParent(root.transform);
        Btn("NotifCoins", play.notifCoin, () => play.ButtonGetCoin(true));
        Btn("NotifClose", play.notifCoin, () => play.PanelHide(play.notifCoin));

        GameObject board = play.sceneObj = Go("Board", root);
        game.levelText = Label("LogoText", board);
        // ImagePlace gets its Button by hand, and a click calls LogoZoom(true); ZoomOut calls
        // LogoZoom(false).
        Img("ImagePlace", board).gameObject.AddComponent<Button>().onClick.AddListener(() => play.LogoZoom(true));
        Btn("ZoomOut", board, () => play.LogoZoom(false));
        // Only the top answer row starts active; the middle and bottom rows start hidden.
        game.parentJawabanAtas = Go("AnswerTop", board);
        game.parentJawabanTengah = Go("AnswerMiddle", board, false);
        game.parentJawabanBawah = Go("AnswerBottom", board, false);
        game.parentHurufAtas = Go("TilesTop", board);
        game.parentHurufBawah = Go("TilesBottom", board);
        game.coinAddText = Label("CoinAdd", board);
        game.scoreAddText = Label("ScoreAdd", board);
        game.btnVideoPlay = Btn("WatchVideo", board, game.WatchVideoPlay);
        game.hintClip = Clip("hint");
        game.hintdelClip = Clip("hint_delete");
        // Each hint button carries a HintBtnHandler with its own coinReq: 60 for reveal, 40 for
        // delete and 200 for solve.
        Hint("HintReveal", board, 60, game.HintRevealLetter);
        Hint("HintDelete", board, 40, game.HintDeleteLetter);
        Hint("HintSolve", board, 200, game.HintSolveWord);
        Btn("PlayBack", board, play.ButtonBack);
        Btn("PlayCoins", board, () => play.ButtonGetCoin(true));
        Btn("PlayShare", board, play.ShareFB);

        // The tile's Button has no listeners, but its Collider2D is enabled. Physics2D.Raycast
        // here returns the collider of the tapped object, so taps reach the game through the
        // raycast.
        GameObject tile = Go("Tile");
        tile.AddComponent<Image>();
        tile.AddComponent<Button>();
        tile.AddComponent<Collider2D>();
        tile.AddComponent<Animator>();
        Label("Letter", tile);
        game.hurufButtonPrefab = Engine.Prefab(tile);
        GameObject slot = Go("Slot");
        slot.AddComponent<Image>();
        // The slot's Collider2D starts disabled, so a raycast on a tapped slot finds nothing until
        // the game enables it.
        slot.AddComponent<Collider2D>().enabled = false;
        slot.AddComponent<Animator>();
        slot.AddComponent<AudioSource>();
        Label("Letter", slot);
        game.jawabanButtonPrefab = Engine.Prefab(slot);

        // The right-answer panel is a child of MenuGamePlay and starts active, unlike the Panel
        // roots above.
        game.rightAnswerPanel = Go("RightAnswerPanel", root);
        game.winTittleObjs = new Sprite[] { new Sprite("win_great"), new Sprite("win_awesome") };
        game.winTittle = Img("WinTitle", game.rightAnswerPanel);
        game.starSprites = new Sprite[] { new Sprite("stars_1"), new Sprite("stars_2"), new Sprite("stars_3") };
        game.starOnPlay = Img("Stars", game.rightAnswerPanel);
        game.wordRight = Label("WordRight", game.rightAnswerPanel);
        game.coinAddBigText = Label("CoinAddBig", game.rightAnswerPanel);
        game.scoreAddBigText = Label("ScoreAddBig", game.rightAnswerPanel);
        Btn("Continue", game.rightAnswerPanel, play.ButtonContinue);

        particles.particleSystem = Go("CoinParticles", root).AddComponent<ParticleSystem>();
        particles.target = Go("CoinTarget", root);
        particles.target.AddComponent<Animator>();
    }

    /// <summary>
    /// Builds a button with click as its only listener. Its HintBtnHandler gets coinReq, a Cost
    /// label, and the CanPay and CannotPay children, both of which start active.
    /// </summary>
    static void Hint(string name, GameObject parent, int coinReq, UnityAction click)
    {
        Button b = Btn(name, parent, click);
        HintBtnHandler hint = b.gameObject.AddComponent<HintBtnHandler>();
        hint.coinReq = coinReq;
        hint.coinReqTxt = Label("Cost", b.gameObject);
        hint.coinAda = Go("CanPay", b.gameObject);
        hint.coinGAda = Go("CannotPay", b.gameObject);
    }
}
