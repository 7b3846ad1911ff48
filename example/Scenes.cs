/*
 * The game's two scenes, "Menu" and "GamePlay", built in code from the game's own classes with the
 * objects and references that their scripts use, as the editor would lay them out. UI objects
 * stand in screen pixels (600 by 1000), world objects in units. Shared by the example and the tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Builders of the level prefabs handed to GameControllers; the first is level 1.</summary>
    public static Func<GameObject>[] Levels = { Level1 };
    /// <summary>The region the ad service is built for.</summary>
    public static ADManager.gnhw Region = ADManager.gnhw.EN;

    /// <summary>
    /// Must run before Host.Load, which looks the scene up by name among the registered builders.
    /// </summary>
    public static void Register()
    {
        Host.Register("Menu", Menu);
        Host.Register("GamePlay", GamePlay);
    }

    public static GameObject New(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Parenting without keeping the world position leaves the new transform's local values as
        // they are; callers that need a place set position afterwards, which is a world position
        // either way.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x, float y, params Type[] components)
    {
        // RectTransform goes first among the components; Host.PointerEvents hits an object only
        // when its transform is a RectTransform containing the pointer and it holds a Graphic with
        // raycastTarget on.
        GameObject go = New(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
        // Set after parenting, so x and y are screen pixels whatever the parent: (300, 500) is the
        // centre of the 600 by 1000 screen.
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        Text label = Ui(name, parent, x, y, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Btn(string name, Transform parent, float x = 0, float y = 0)
    {
        // The Image gives the button a Graphic for hit tests; the press itself comes from
        // Player.Click invoking onClick.
        return Ui(name, parent, x, y, typeof(Image), typeof(Button)).GetComponent<Button>();
    }

    /// <summary>A blank sprite, one unit square unless sized.</summary>
    public static Sprite Blank(float width = 1, float height = 1)
    {
        // The rect takes 100 texture pixels per requested unit at 100 pixels per unit, so the
        // default Blank() is 1 by 1 world unit with its pivot in the middle.
        return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
    }

    /// <summary>A world object with a blank sprite and, where the player presses it, a collider.</summary>
    public static GameObject Thing(string name, Transform parent, float x, float y, bool collider = true)
    {
        GameObject go = New(name, parent);
        go.AddComponent<SpriteRenderer>().sprite = Blank();
        // The collider is what Physics2D.RaycastAll in Host.MouseEvents finds, so an object built
        // without one gets no OnMouseDown, OnMouseDrag or OnMouseUp.
        if (collider) go.AddComponent<BoxCollider2D>();
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>The ad service, sound and language objects that each scene holds.</summary>
    static void Services()
    {
        // AndroidJavaClass.CallStatic sends onVideoComplete to the object found by this name after
        // showVideo, so the name must stay ADManager.
        GameObject ad = New("ADManager");
        ad.AddComponent<ADManager>().Locale_area = Region;
        Transform canvas = New("Canvas", ad.transform).transform;
        New("Image", canvas);
        Transform test = New("ADTest", canvas).transform;
        New("InsertTest", test);
        Ui("bannerTest", test, 300, 0).GetComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
        New("videoTest", test);
        New("gameCenterDialog", test);

        // The sources and clips are assigned after AddComponent yet before Awake, because
        // Host.Load wakes no script until the whole builder has run; SoundManager.Awake plays
        // _musicSource and needs it set by then.
        SoundManager sound = New("SoundManager").AddComponent<SoundManager>();
        sound._musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound._musicSource.clip = new AudioClip { name = "music" };
        sound._soundSource = sound.gameObject.AddComponent<AudioSource>();
        sound._clickClip = new AudioClip { name = "click" };

        New("LanguageManager").AddComponent<LanguageManager>().font = new Font { name = "Latin" };
    }

    static void Menu()
    {
        Services();
        Transform canvas = New("Canvas").transform;
        MenuControl menu = New("MenuControl").AddComponent<MenuControl>();
        // MaxLevel follows the number of level builders, one so far, so the menu and
        // GameControllers._arrLevel agree.
        menu.MaxLevel = Levels.Length;
        menu.prefabLevel = LevelButton();
        menu.parentLevel = Ui("Levels", canvas, 300, 500);
        menu.scrollVertical = Ui("Scrollbar", canvas, 590, 500, typeof(Scrollbar)).GetComponent<Scrollbar>();
        menu.txtKey = Label("Key", canvas, 560, 960);
        menu.tiptext = Label("TipText", canvas, 300, 100, "Finish a level to open the next").gameObject;
        Label("Title", canvas, 300, 900, "脑洞大挑战").gameObject.AddComponent<ItemTransalte>().transstr = "Beyin Yakan";
        Ui("ChineseLogo", canvas, 300, 800).AddComponent<Chinese_show>();

        menu.btShowPanelADS = Btn("ShowADS", canvas, 480, 960);
        menu.btShowPanelADS.gameObject.AddComponent<ADGGType>();
        menu.panelVideos = Ui("PanelVideos", canvas, 300, 500);
        menu.txtADS = Label("TextADS", menu.panelVideos.transform, 300, 550);
        menu.btWatchVideos = Btn("WatchVideos", menu.panelVideos.transform, 300, 450);
        menu.btClosePanelADS = Btn("CloseADS", menu.panelVideos.transform, 500, 650);

        menu.btShowSetting = Btn("ShowSetting", canvas, 40, 960);
        menu.panelSettings = Ui("PanelSettings", canvas, 300, 500);
        Transform settings = menu.panelSettings.transform;
        menu.txtMusic = Label("TextMusic", settings, 100, 700);
        menu.btOnMusic = Btn("OnMusic", settings, 300, 700);
        menu.btOffMusic = Btn("OffMusic", settings, 450, 700);
        menu.imChoiceMusic = Ui("ChoiceMusic", settings, 300, 700, typeof(Image));
        menu.txtSound = Label("TextSound", settings, 100, 550);
        menu.btOnSound = Btn("OnSound", settings, 300, 550);
        menu.btOffSound = Btn("OffSound", settings, 450, 550);
        menu.imChoiceSound = Ui("ChoiceSound", settings, 300, 550, typeof(Image));
        menu.txtLanguage = Label("TextLanguage", settings, 100, 400);
        menu.btLanguage1 = Btn("Language1", settings, 300, 400);
        menu.btLanguage2 = Btn("Language2", settings, 450, 400);
        menu.imChoiceLanguage = Ui("ChoiceLanguage", settings, 300, 400, typeof(Image));
        menu.btCloseSetting = Btn("CloseSetting", settings, 500, 800);
        menu.panelSettings.SetActive(false);
    }

    static GameObject LevelButton()
    {
        // Built as a root with no parent, then made a prefab, so it never joins the scene itself
        // and only its copies are woken.
        Button button = Btn("LevelButton", null);
        btLevel level = button.gameObject.AddComponent<btLevel>();
        level.btChoiceLevel = button;
        level.txtnumLevel = Label("Number", button.transform, 0, 0);
        level.imLock = Ui("Lock", button.transform, 0, 0, typeof(Image));
        level.imUnlock = Ui("Unlock", button.transform, 0, 0, typeof(Image));
        // The listener targets this prefab's btLevel; Clone.Remap points a copied delegate's
        // target at the matching component of the copy, so each copy's button calls its own
        // CloseTipText.
        button.onClick.AddListener(level.CloseTipText);
        return Host.Prefab(button.gameObject);
    }

    static void GamePlay()
    {
        // Services runs in each scene; SoundManager.Awake removes this scene's copy when an
        // Instance is already set.
        Services();
        Transform canvas = New("Canvas").transform;
        UiControllers ui = New("UiControllers").AddComponent<UiControllers>();
        ui._panelGamePlay = Ui("PanelGamePlay", canvas, 300, 500);
        Transform play = ui._panelGamePlay.transform;
        ui.txt_Level = Label("Level", play, 80, 960);
        ui.txt_Question = Label("Question", play, 300, 880);
        ui.txt_Question.rectTransform.sizeDelta = new Vector2(500, 80);
        // PointerEvents skips a Graphic with raycastTarget off, so a press on the wide question
        // text falls to whatever UI lies beneath.
        ui.txt_Question.raycastTarget = false;
        ui.txt_Question.gameObject.AddComponent<QuestionManagers>();
        // Six labels, Count0 to Count5, reading 1 to 6: i = 0 gives Count0 showing "1".
        ui._arrTextShowCountNum = Enumerable.Range(0, 6).Select(i => Label("Count" + i, play, 0, 0, "" + (i + 1))).ToArray();
        Btn("Tips", play, 540, 960).onClick.AddListener(ui.UI_OnShowTips);

        ui._panelTips = Ui("PanelTips", canvas, 300, 500, typeof(InertEnable));
        ui.txt_Tips = Label("Tips", ui._panelTips.transform, 300, 500);
        Btn("CloseTips", ui._panelTips.transform, 500, 700).onClick.AddListener(ui.UI_OnGamePlay);
        ui._panelCompleteLv = Ui("PanelCompleteLv", canvas, 300, 500, typeof(Insert));
        ui._panelBuzu = Ui("PanelBuzu", canvas, 300, 500);
        // These panels are inactive when Host.Load activates the scene, so their scripts, such as
        // InertEnable and Insert, are not woken by the load.
        foreach (GameObject panel in new[] { ui._panelTips, ui._panelCompleteLv, ui._panelBuzu }) panel.SetActive(false);

        New("FileControl").AddComponent<FileControl>();
        New("ShakeControl").AddComponent<ShakeControl>();
        GameControllers game = New("GameControllers").AddComponent<GameControllers>();
        // Each builder runs once here and its object becomes a prefab; GameControllers.Start
        // instantiates the one at the saved levelPlay, index 0 for level 1.
        game._arrLevel = Levels.Select(level => Host.Prefab(level())).ToArray();
        game._effectRight = Effect("EffectRight");
        game._effectWrong = Effect("EffectWrong");
    }

    static GameObject Effect(string name)
    {
        // Effects are UI objects with no parent, made prefabs; EffectCheck instantiates one at a
        // screen point and parents it under the game-play panel.
        GameObject effect = Ui(name, null, 0, 0, typeof(Image));
        effect.AddComponent<AutoDestroy>().time = 1f;
        return Host.Prefab(effect);
    }

    /// <summary>Level 1: step a number to 3 with the buttons of BtnProcess_1, then OK.</summary>
    static GameObject Level1()
    {
        GameObject level = New("Level1");
        BtnProcess_1 process = level.AddComponent<BtnProcess_1>();
        process._numAnswer = 3;
        process._txtShowNum = Label("ShowNum", level.transform, 300, 500, "0");
        // The lambda's compiler-made closure holds process; Clone.Remap copies such closures and
        // points process at the copy's BtnProcess_1, so the instantiated level's buttons step its
        // own number.
        Btn("Next", level.transform, 400, 400).onClick.AddListener(() => process.Btn_NextAndPrev(1));
        Btn("Prev", level.transform, 200, 400).onClick.AddListener(() => process.Btn_NextAndPrev(-1));
        Btn("Clear", level.transform, 200, 300).onClick.AddListener(process.Btn_Clear);
        Btn("Ok", level.transform, 400, 300).onClick.AddListener(process.Btn_Ok);
        return level;
    }
}
