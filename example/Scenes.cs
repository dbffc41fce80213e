// The engine's part: builds the main scene with the objects, names, tags, field values and button
// wiring that the game's scripts look up, and each level scene when the game loads it. Art is a
// blank placeholder.
using System;
using System.Reflection;
using CnControls;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds by code every scene object the game's scripts look up: BuildMain makes the prefabs,
/// camera, music, hero, in-level GUI, menus and the Base hub, then hands the hub its references,
/// and BuildLevel makes one level's objects from its name. Make, MakeUI and Place create and parent
/// objects, and MakeText, MakeImage, MakeButton, Art, Circle and Box add components with sprites
/// named after the object. BuildMain stores the enemy kunai prefab in enemyKunai and Enemy reads
/// it, so BuildMain must run before any level is built. The item tables are parallel, and position
/// i becomes Item.Type i.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Parallel to LanguageNames: one loop index in BuildMain reads both and fills properties.flags
    /// and properties.fullLanguages, so both arrays must keep the same length and order.
    /// </summary>
    public static readonly string[] Languages = { "en", "ru", "de", "fr", "ja", "ko", "pt", "es", "zh-CN" };
    static readonly string[] LanguageNames = { "English", "Русский", "Deutsch", "Français", "日本語", "한국어", "Português", "Español", "中文" };
    /// <summary>
    /// Position i is cast to Item.Type and is also the index into ItemCosts, so this order has to
    /// match that enum, and the names also form object names such as "SurButton" and "SurAmount".
    /// </summary>
    static readonly string[] ItemNames = { "Sur", "Kun", "Red", "Green", "Blue" };
    static readonly int[] ItemCosts = { 10, 15, 20, 25, 25 };

    /// <summary>
    /// Set by BuildMain and read by Enemy for every enemy that a later BuildLevel call makes.
    /// </summary>
    static GameObject enemyKunai;

    /// <summary>
    /// A plain object with only a Transform; the coordinates are local to the parent, or world ones
    /// when the parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        Place(go, parent, x, y);
        return go;
    }

    /// <summary>
    /// Made with a RectTransform from the start, so UI components can be added and the casts to
    /// RectTransform later in BuildMain succeed.
    /// </summary>
    static GameObject MakeUI(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name, typeof(RectTransform));
        Place(go, parent, x, y);
        return go;
    }

    /// <summary>
    /// The parent is set before the position, so x and y are read as offsets from the parent.
    /// </summary>
    static void Place(GameObject go, Transform parent, float x, float y)
    {
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// The default empty text keeps the label out of Host.Show, which lists only non-empty texts,
    /// until a script fills it.
    /// </summary>
    static Text MakeText(string name, Transform parent, string text = "")
    {
        Text label = MakeUI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sprite is named after the object.
    /// </summary>
    static Image MakeImage(string name, Transform parent)
    {
        Image image = MakeUI(name, parent).AddComponent<Image>();
        image.sprite = new Sprite(name);
        return image;
    }

    /// <summary>A button with its label (named after the language key that fills it) and its calls.</summary>
    static Button MakeButton(string name, Transform parent, string label, params UnityAction[] calls)
    {
        // The button needs an Image of its own. With a null label no text child is made, and the
        // listeners are added in the given order, so they also fire in that order.
        GameObject go = MakeUI(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (label != null) MakeText(label, go.transform);
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>Fills a field as the engine's serializer does, private ones included.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The sprite takes the object's name, so every piece of art is told apart by name alone.
    /// </summary>
    static SpriteRenderer Art(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(go.name);
        return renderer;
    }

    static CircleCollider2D Circle(GameObject go, float radius)
    {
        CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        return collider;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        return collider;
    }

    /// <summary>
    /// Made through Engine.MakePrefab so it stays outside the scene until instantiated. The flag is
    /// the only difference between the hero's and the enemies' kunai.
    /// </summary>
    static GameObject KunaiPrefab(string name, bool enemyOwner)
    {
        GameObject kunai = Engine.MakePrefab(Make(name));
        kunai.AddComponent<Kunai>().isEnemyOwner = enemyOwner;
        kunai.AddComponent<Rigidbody2D>();
        Circle(kunai, 0.2f);
        Art(kunai);
        return kunai;
    }

    /// <summary>
    /// Order matters here: the prefabs come first because later fields point at them, and the
    /// objects whose methods the buttons call must exist before those buttons are wired.
    /// </summary>
    public static void BuildMain()
    {
        // Prefabs: outside the scene until the game instantiates them.
        GameObject shuriken = Engine.MakePrefab(Make("Shuriken"));
        shuriken.AddComponent<Bullet>();
        Circle(shuriken, 0.3f);
        Art(shuriken);
        GameObject kunai = KunaiPrefab("Kunai", false);
        enemyKunai = KunaiPrefab("EnemyKunai", true);
        // The single template that the health bar clones for its fillers.
        GameObject fillerPrefab = Engine.MakePrefab(new GameObject("Filler", typeof(RectTransform), typeof(Image), typeof(Filler)));
        GameObject popupPrefab = Engine.MakePrefab(new GameObject("Popup", typeof(RectTransform)));
        Popup popup = popupPrefab.AddComponent<Popup>();
        Image popupBackground = MakeImage("PopupBackground", popupPrefab.transform);
        // The cast works because popupPrefab was made with a RectTransform.
        popup.panel = (RectTransform)popupPrefab.transform;
        popup.background = (RectTransform)popupBackground.transform;
        popup.textMain = MakeText("Text", popupBackground.transform);
        // Made with a null label so the child can be named "Label" and kept in popup.textLeft, and
        // likewise for the right button.
        popup.buttonLeft = MakeButton("LeftButton", popupBackground.transform, null);
        popup.textLeft = MakeText("Label", popup.buttonLeft.transform);
        popup.buttonRight = MakeButton("RightButton", popupBackground.transform, null);
        popup.textRight = MakeText("Label", popup.buttonRight.transform);

        // The camera comes first, so its Start (the widest zoom) runs before the settings load.
        GameObject cameraObject = Make("MainCamera", null, 0, 0);
        cameraObject.AddComponent<Camera>().orthographicSize = Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
        CameraDynamic cameraDynamic = cameraObject.AddComponent<CameraDynamic>();

        GameObject musicObject = Make("Music");
        Music music = musicObject.AddComponent<Music>();
        string[] sounds = Enum.GetNames(typeof(Music.Sound));
        // One clip per name of Music.Sound, taken in the order Enum.GetNames returns.
        music.Sounds = Array.ConvertAll(sounds, name => new AudioClip(name, 0.5f));
        music.Back_AudioSource = Make("BackAudio", musicObject.transform);
        // The background source starts on the clip at the index of Music.Sound.main.
        music.Back_AudioSource.AddComponent<AudioSource>().clip = music.Sounds[(int)Music.Sound.main];

        Make("NinjaPoint").AddComponent<NinjaPoint>();

        // The hero.
        GameObject heroObject = Make("Hero");
        // The tag is what the game's scripts search for to find the player.
        heroObject.tag = "Player";
        heroObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Hero hero = heroObject.AddComponent<Hero>();
        HeroMovement movement = heroObject.AddComponent<HeroMovement>();
        heroObject.AddComponent<HeroCollider>();
        Animator heroAnimator = heroObject.AddComponent<Animator>();
        hero.heroCollider = Circle(heroObject, 0.5f);
        GameObject hip = Make("Hip", heroObject.transform);
        Circle(hip, 0.4f);
        Art(hip);
        Art(Make("Body", hip.transform));
        GameObject head = Make("Head", hip.transform, 0, 1);
        Art(head);
        EyesBlink blink = head.AddComponent<EyesBlink>();
        blink.OpenedEye = new Sprite("OpenedEye");
        blink.ClosedEye = new Sprite("ClosedEye");
        blink.eyes = new[] { Art(Make("EyeLeft", head.transform, -0.2f, 0)), Art(Make("EyeRight", head.transform, 0.2f, 0)) };
        foreach (SpriteRenderer eye in blink.eyes) eye.sprite = blink.OpenedEye;
        hero.Sword = Make("Sword", heroObject.transform);
        Circle(hero.Sword, 1.2f);
        hero.Sword.AddComponent<SwordCollider>();
        // The sword's collider starts switched off.
        hero.Sword.SetActive(false);
        hero.SpawnSur = Make("SpawnSur", heroObject.transform).transform;
        hero.heroMovement = movement;
        // One Animator is shared by the hero, its movement and, further down, core.HeroAnimator.
        hero.HeroAnimator = movement.HeroAnimator = heroAnimator;
        cameraDynamic.Hero = heroObject;

        // The in-level GUI: menus[0].
        GameObject gui = MakeUI("GUI", null);
        MakeText("Goal", gui.transform);
        Text life = MakeText("Life", MakeUI("TopGUI", gui.transform).transform);
        Text coins = MakeText("Coins", gui.transform);
        Text livesTimer = MakeText("LivesTimer", gui.transform);
        // The lives timer stays hidden until a script shows it.
        livesTimer.gameObject.SetActive(false);
        ProgressBar healthBar = MakeUI("HealthBar", gui.transform).AddComponent<ProgressBar>();
        healthBar.background = (RectTransform)MakeImage("Background", healthBar.transform).transform;
        // Gives the health bar a 200 by 20 background for the fillers to span.
        healthBar.background.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 200);
        healthBar.background.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 20);
        healthBar.fillerPrefab = fillerPrefab;
        healthBar.fillersColors = new[] { Color.red };
        healthBar.fillerSpriteDefault = new Sprite("Filler");
        healthBar.valueText = MakeText("HealthValue", healthBar.transform);
        healthBar.isMaxShowed = true;
        // The bar's maximum starts at the hero's default health.
        healthBar.valueMax = Constants.DEFAULT_HERO_HEALTH;
        hero.healthBar = healthBar;
        MakeButton("SwordButton", gui.transform, "SwordText", movement.SwordsAttack);
        var useButtons = new Button[ItemNames.Length];
        var amountTexts = new Text[ItemNames.Length];
        for (int i = 0; i < ItemNames.Length; i++)
        {
            // Each button captures its own copy of the index. Capturing i itself would leave every
            // button reading its final value, 5, which is past the last item.
            int id = i;
            useButtons[i] = MakeButton(ItemNames[i] + "Button", gui.transform, null, () => Hero.CurrentHero.UseItem(id));
            amountTexts[i] = MakeText(ItemNames[i] + "Amount", useButtons[i].transform);
        }
        MakeButton("PauseButton", gui.transform, null, () => UI.Instance.ShowMenu(UI.Menu.Pause));
        // Host.Stick touches the joystick at this transform's position, so this offset is the
        // point a stick command presses.
        GameObject joystickObject = MakeUI("Joystick", gui.transform, -300, -150);
        SimpleJoystick joystick = joystickObject.AddComponent<SimpleJoystick>();
        Image joystickBase = MakeImage("JoystickBase", joystickObject.transform);
        Image stick = MakeImage("Stick", joystickObject.transform);
        joystick.JoystickBase = (RectTransform)joystickBase.transform;
        joystick.Stick = (RectTransform)stick.transform;
        joystick.JoystickImages = new[] { joystickBase, stick };
        // The loading screen sits under the GUI and starts hidden.
        GameObject loadScreen = MakeImage("LoadScreen", gui.transform).gameObject;
        MakeText("LoadingText", loadScreen.transform, "Loading...");
        loadScreen.SetActive(false);

        // The menus: menus[1..6] under MainMenu.
        GameObject mainMenu = MakeUI("MainMenu", null);
        UI ui = mainMenu.AddComponent<UI>();
        ui.popupTemplate = popupPrefab;
        // Puts the click sound last. For example, two calls come back as an array of three, with
        // the sound at index 2.
        Func<UnityAction[], UnityAction[]> withClick = calls =>
        {
            var all = new UnityAction[calls.Length + 1];
            calls.CopyTo(all, 0);
            all[calls.Length] = () => Music.Instance.ClickSound();
            return all;
        };
        // The label's key is derived from the name, so "PlayButton" gets a child "PlayText" and
        // "Buy100Button" gets "Buy100Text".
        Func<string, Transform, UnityAction[], Button> button = (name, parent, calls) => MakeButton(name, parent, name.Replace("Button", "Text"), withClick(calls));
        // Every menu's Home button shows the Home menu and switches the background music to 0,
        // while the level buttons switch it to 1.
        Action<Transform> homeButton = parent => button("HomeButton", parent, new UnityAction[] { () => UI.Instance.ShowMenu(UI.Menu.Home), () => Music.Instance.ChangeBackSound(0) });

        GameObject home = MakeUI("Home", mainMenu.transform);
        MakeText("Title", home.transform).gameObject.AddComponent<LocalizedText>().localizedKey = "Title";
        ui.HomeImage = MakeImage("HomeImage", home.transform).gameObject;
        button("PlayButton", home.transform, new UnityAction[] { () => UI.Instance.ShowMenu(UI.Menu.Levels) });
        // Kept so RefreshSkills can be added once the Skills component exists. That listener comes
        // after the menu switch and click sound.
        GameObject shopButton = button("ShopButton", home.transform, new UnityAction[] { () => UI.Instance.ShowMenu(UI.Menu.Shop) }).gameObject;
        button("SettingsButton", home.transform, new UnityAction[] { () => UI.Instance.ShowMenu(UI.Menu.Properties) });
        Text livesMenu = MakeText("LivesMenu", home.transform);
        Text livesTimerMenu = MakeText("LivesTimerMenu", home.transform);
        livesTimerMenu.gameObject.SetActive(false);

        GameObject levels = MakeUI("Levels", mainMenu.transform);
        MakeText("LevelsText", levels.transform);
        // Runs from 1 to LEVELS_COUNT inclusive, and each button captures its own id for
        // StartGame.
        for (int i = 1; i <= Constants.LEVELS_COUNT; i++)
        {
            int id = i;
            // MakeButton with a null label, because the child "Number" that shows the digit takes
            // the label's place.
            Button level = MakeButton("Level" + i + "Button", levels.transform, null, withClick(new UnityAction[] { () => Base.Instance.StartGame(id), () => Music.Instance.ChangeBackSound(1) }));
            MakeText("Number", level.transform, i.ToString());
        }
        homeButton(levels.transform);

        GameObject settings = MakeUI("Properties", mainMenu.transform);
        Properties properties = settings.AddComponent<Properties>();
        MakeText("LanguageText", settings.transform);
        properties.flag = MakeImage("Flag", settings.transform);
        properties.fullLanguage = MakeText("FullLanguage", settings.transform);
        properties.flags = new Image[Languages.Length];
        properties.fullLanguages = new Text[Languages.Length];
        for (int i = 0; i < Languages.Length; i++)
        {
            string code = Languages[i];
            // After SetLanguage the Properties menu is shown again. The captured code is this
            // iteration's copy.
            Button language = MakeButton("Lang_" + code, settings.transform, null, withClick(new UnityAction[] { () => properties.SetLanguage(code), () => UI.Instance.ShowMenu(UI.Menu.Properties) }));
            properties.flags[i] = MakeImage("Flag_" + code, language.transform);
            properties.fullLanguages[i] = MakeText("Name", language.transform, LanguageNames[i]);
        }
        MakeText("JoystickText", settings.transform);
        GameObject joystickDrop = MakeUI("JoystickDrop", settings.transform);
        Dropdown drop = joystickDrop.AddComponent<Dropdown>();
        // Dropdown values 0, 1 and 2 follow this order. The drop command in Host picks an option
        // by that index.
        foreach (string option in new[] { "Fixed", "Fixed on finger", "Dynamic" }) drop.options.Add(new Dropdown.OptionData(option));
        drop.captionText = MakeText("JoystickDropText", joystickDrop.transform);
        MakeText("VolumeBackText", settings.transform);
        Slider volumeBack = MakeUI("VolumeBackSlider", settings.transform).AddComponent<Slider>();
        volumeBack.onValueChanged.AddListener(v => Music.Instance.SetVolumeBackProperties());
        MakeText("VolumeEffectsText", settings.transform);
        Slider volumeEffects = MakeUI("VolumeEffectsSlider", settings.transform).AddComponent<Slider>();
        volumeEffects.onValueChanged.AddListener(v => Music.Instance.SetVolumeEffectsProperties());
        MakeText("ZoomText", settings.transform);
        Slider zoom = MakeUI("ZoomSlider", settings.transform).AddComponent<Slider>();
        // Both volume sliders reach 100 and zoom reaches 3.
        volumeBack.maxValue = volumeEffects.maxValue = 100;
        zoom.maxValue = 3;
        // Added after each slider's own listener, so a change updates the setting before the sound
        // plays.
        foreach (Slider slider in new[] { volumeBack, volumeEffects, zoom }) slider.onValueChanged.AddListener(v => Music.Instance.SliderSound());
        GameObject helpObject = MakeUI("Help", settings.transform);
        Help help = helpObject.AddComponent<Help>();
        MakeText("HelpText", helpObject.transform);
        help.HelpButtons = new GameObject[3];
        string[] helpLabels = { "ControlsText", "ItemsText", "EnemiesText" };
        for (int i = 0; i < 3; i++)
        {
            int page = i;
            // Each help button captures its own page number, from 0 to 2.
            help.HelpButtons[i] = MakeButton("HelpButton" + i, helpObject.transform, helpLabels[i], withClick(new UnityAction[] { () => help.ShowHelpText(page) })).gameObject;
        }
        help.ScrollView = MakeUI("HelpView", helpObject.transform);
        help.ScrollView.AddComponent<ScrollRect>();
        ((RectTransform)help.ScrollView.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 200);
        help.HelpTexts = new GameObject[3];
        // Preferred heights for help pages 0 to 2, while the view itself is 200 high. Only page 0
        // starts active.
        float[] heights = { 150, 400, 120 };
        for (int i = 0; i < 3; i++)
        {
            Text page = MakeText("Help" + i + "Text", help.ScrollView.transform);
            page.gameObject.AddComponent<ContentSizeFitter>();
            page.preferredHeight = heights[i];
            help.HelpTexts[i] = page.gameObject;
            page.gameObject.SetActive(i == 0);
        }
        help.Scrollbar = MakeUI("HelpScrollbar", helpObject.transform);
        help.Scrollbar.AddComponent<Scrollbar>();
        // The help scrollbar starts hidden.
        help.Scrollbar.SetActive(false);
        homeButton(settings.transform);

        GameObject pause = MakeUI("Pause", mainMenu.transform);
        MakeText("PauseText", pause.transform);
        button("ContinueButton", pause.transform, new UnityAction[] { () => UI.Instance.ShowMenu(UI.Menu.GUI) });
        homeButton(pause.transform);

        GameObject shopObject = MakeUI("Shop", mainMenu.transform);
        Shop shop = shopObject.AddComponent<Shop>();
        // Goes through Set because these Shop fields are private.
        Set(shop, "itemImage", MakeImage("ItemImage", shopObject.transform));
        Set(shop, "itemImageBackground", MakeImage("ItemImageBackground", shopObject.transform));
        shop.descriptionText = MakeText("Description", shopObject.transform);
        var costTexts = new Text[ItemNames.Length];
        for (int i = 0; i < ItemNames.Length; i++)
        {
            int id = i;
            Button choose = MakeButton("Choose" + ItemNames[i], shopObject.transform, null, withClick(new UnityAction[] { () => shop.ChooseItem(id) }));
            costTexts[i] = MakeText(ItemNames[i] + "Cost", choose.transform);
        }
        button("BuyButton", shopObject.transform, new UnityAction[] { shop.BuyItem });
        string[] freeNames = { "FreeRed", "FreeChest", "FreeLives" };
        var freeTimers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int reward = i;
            GameObject free = button(freeNames[i] + "Button", shopObject.transform, new UnityAction[] { () => shop.ShowAdForFree(reward) }).gameObject;
            // The field name is built from the reward name, for example "buttonFreeRed", so
            // freeNames has to match Shop's private fields.
            Set(shop, "button" + freeNames[i], free);
            freeTimers[i] = MakeText(freeNames[i] + "Timer", shopObject.transform).gameObject;
            freeTimers[i].SetActive(false);
        }
        // Skills sits on the shop object and has four buttons, each capturing its own skill index.
        Skills skills = shopObject.AddComponent<Skills>();
        skills.Hero = hero;
        MakeText("SkillsText", shopObject.transform);
        skills.SkillsButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int id = i;
            skills.SkillsButtons[i] = button("Skill" + i + "Button", shopObject.transform, new UnityAction[] { () => skills.BuySkill(id) }).gameObject;
        }
        shopButton.GetComponent<Button>().onClick.AddListener(skills.RefreshSkills);
        homeButton(shopObject.transform);

        GameObject extra = MakeUI("Extra", mainMenu.transform);
        IAP iap = extra.AddComponent<IAP>();
        MakeText("ExtraText", extra.transform);
        button("Buy100Button", extra.transform, new UnityAction[] { iap.BuyCoins100 });
        button("Buy500Button", extra.transform, new UnityAction[] { iap.BuyCoins500 });
        button("Buy1000Button", extra.transform, new UnityAction[] { iap.BuyCoins1000 });
        button("BuyAdsButton", extra.transform, new UnityAction[] { iap.BuyAds });
        homeButton(extra.transform);

        // Host.Show reports active menus in this array's order.
        ui.menus = new[] { gui, home, levels, settings, pause, shopObject, extra };

        GameObject splash = MakeUI("Splash", null);
        // The splash shows a background image and a logo.
        splash.AddComponent<SplashScreens>().SplashScreen = new[] { MakeImage("SplashBackground", splash.transform).gameObject, MakeImage("SplashLogo", splash.transform).gameObject };

        // The hub, last, so its Start runs after the others.
        GameObject baseObject = Make("Base");
        Base core = baseObject.AddComponent<Base>();
        baseObject.AddComponent<Files>();
        baseObject.AddComponent<Web>();
        baseObject.AddComponent<Technical>();
        Inventory inventory = baseObject.AddComponent<Inventory>();
        baseObject.AddComponent<AdManager>();
        baseObject.AddComponent<AdmobUnity>();
        AdmobManager admob = baseObject.AddComponent<AdmobManager>();
        baseObject.AddComponent<Controller>();
        // These buttons are wired only now because their calls are bound to the hub's components,
        // which must exist to make the delegates.
        button("ExitButton", home.transform, new UnityAction[] { core.Exit });
        button("ResourcesButton", home.transform, new UnityAction[] { core.GetResourcesTest });
        button("ApplyButton", settings.transform, new UnityAction[] { baseObject.GetComponent<Files>().SavePropertiesIni });
        button("ShowBannerButton", extra.transform, new UnityAction[] { admob.ShowAdmobBanner });
        button("HideBannerButton", extra.transform, new UnityAction[] { admob.HideAdmobBanner });
        button("ShowInterstitialButton", extra.transform, new UnityAction[] { admob.ShowAdmobInterstitial });

        inventory.items = new Item[ItemNames.Length];
        for (int i = 0; i < ItemNames.Length; i++)
        {
            var item = new Item { name = ItemNames[i], type = (Item.Type)i, cost = ItemCosts[i], sprite = new Sprite(ItemNames[i]), itemCostText = costTexts[i], ColorText = Color.white };
            // The use button and amount texts are private on Item, so Set fills them. Each item
            // gets a single amount text.
            Set(item, "itemUseButton", useButtons[i]);
            Set(item, "itemValueTexts", new[] { amountTexts[i] });
            inventory.items[i] = item;
        }
        // Only the shuriken and kunai items get a prefab.
        inventory.items[(int)Item.Type.Sur].prefab = shuriken;
        inventory.items[(int)Item.Type.Kun].prefab = kunai;

        core.Joystick = joystickObject;
        core.JoystickDrop = joystickDrop;
        core.VolumeBackSlider = volumeBack.gameObject;
        // One slider fills both fields.
        core.VolumeEffectsSlider = core.VolumeEffectsSlide = volumeEffects.gameObject;
        core.ZoomSlider = zoom.gameObject;
        core.cameraDynamic = cameraObject;
        core.GUISplashScreens = splash;
        core.GUIMainMenu = mainMenu;
        core.UICoins = coins.gameObject;
        core.UISurs = amountTexts[(int)Item.Type.Sur].gameObject;
        core.LivesMenu = livesMenu.gameObject;
        core.LivesTimer = livesTimer.gameObject;
        core.LivesTimerMenu = livesTimerMenu.gameObject;
        core.FreeRedPotionTimer = freeTimers[0];
        core.FreeChestTimer = freeTimers[1];
        core.FreeLivesTimer = freeTimers[2];
        core.backgroundBanner = loadScreen;
        core.popUp = popupPrefab;
        core.popUpMenu = mainMenu;
        core.popUpLang = settings;
        core.SHealth = new Sprite("Health");
        core.SNotHealth = new Sprite("NoHealth");
        core.HeroAnimator = heroAnimator;
        // Starts with an empty goal list rather than null.
        core.Goals = new string[0];
    }

    /// <summary>
    /// An enemy with the given health and damage 1. It throws the kunai prefab that BuildMain
    /// stored, and it has a child trigger of radius 3 and an attack area of radius 1.
    /// </summary>
    static GameObject Enemy(string name, float x, float y, int health)
    {
        GameObject go = Make(name, null, x, y);
        go.tag = "Enemy";
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.Health = health;
        enemy.Damage = 1;
        enemy.prefabEnemyKunai = enemyKunai;
        go.AddComponent<Animator>();
        Circle(go, 0.5f);
        go.AddComponent<Alive>();
        go.AddComponent<TargetableByMouse>();
        Art(go);
        Circle(Make("EnemyTrigger", go.transform), 3).gameObject.AddComponent<EnemyTrigger>();
        Circle(Make("EnemyAttack", go.transform), 1).gameObject.AddComponent<EnemyAttack>();
        return go;
    }

    /// <summary>
    /// A small tagged pickup. Scrolls pass "Untagged" and so carry no special tag.
    /// </summary>
    static GameObject Thing(string name, string tag, float x, float y)
    {
        GameObject go = Make(name, null, x, y);
        go.tag = tag;
        Circle(go, 0.3f);
        Art(go);
        return go;
    }

    /// <summary>Level1…Level18 share one layout; LevelBoss1 is the boss's room; each holds the Tour.</summary>
    public static void BuildLevel(string name)
    {
        // Every level, the boss room included, gets Start and the Tour.
        Make("Start");
        Make("Tour").AddComponent<GUI_Button>();
        // The boss room returns early, so it gets none of the ordinary level's objects.
        if (name == "LevelBoss1")
        {
            Make("LevelStart").AddComponent<LevelStartBoss>();
            Enemy("DarkKnight1", 0, 7, 5);
            GameObject teleport = Make("Teleport", null, 0, -4);
            // The boss room's teleport starts with its collider and art switched off.
            Box(teleport, 1, 1).enabled = false;
            Art(teleport).enabled = false;
            return;
        }
        // Reads the number after "Level". For example, "Level7" gives "7" and then 7. Any other
        // name without a number makes int.Parse throw.
        int id = int.Parse(name.Substring("Level".Length));
        Make("LevelStart").AddComponent<LevelStart>().idLevel = id;
        Thing("Coin", "Coin", 2, 0);
        Thing("Gem", "Gem", 3, 0);
        Thing("PotionRed", "Potion", 4, 0);
        Thing("PotionGreen", "Potion", 5, 0);
        Thing("PotionBlue", "Potion", 6, 0);
        Thing("AmmoBox1", "AmmoBox", 7, 0);
        GameObject chest = Make("Chest", null, 8, 0);
        chest.AddComponent<Chest>();
        Box(chest, 1, 1);
        GameObject model = Make("Model", chest.transform);
        Art(Make("Treasure_Gems", model.transform));
        Art(Make("Treasure_Coins", model.transform));
        Box(Make("Finish", null, 11, 0), 1, 2);
        Enemy("Skeleton1", 0, 7, 1);
        Enemy("Skeleton4", -8, 7, 1);
        GameObject wallBreak = Make("WallBreak", null, -3, 0);
        wallBreak.tag = "WallBreak";
        wallBreak.AddComponent<WallBreak>();
        Box(wallBreak, 1, 2);
        Art(wallBreak);
        GameObject wall = Make("Wall", null, -12, 0);
        wall.layer = 10;
        Box(wall, 1, 10);
        // Two teleport pads share y -3 and differ by name and x.
        foreach (var pad in new[] { ("Teleport1", 0f), ("Teleport2", -6f) })
        {
            GameObject teleport = Make(pad.Item1, null, pad.Item2, -3);
            teleport.AddComponent<Teleport>();
            Circle(teleport, 0.5f);
            Art(teleport);
        }
        // A scroll appears only on the level whose id equals its constant, always at (0, -6).
        if (id == Constants.SCROLL_HEALTH_1_LEVEL) Thing("ScrollHealth1", "Untagged", 0, -6);
        if (id == Constants.SCROLL_HEALTH_2_LEVEL) Thing("ScrollHealth2", "Untagged", 0, -6);
        if (id == Constants.SCROLL_SWORDS_1_LEVEL) Thing("ScrollSwords1", "Untagged", 0, -6);
        // Only the last numbered level gets the exit to the boss room, placed at (0, -9).
        if (id == Constants.LEVELS_COUNT) Box(Make("FinishToBoss1", null, 0, -9), 1, 1);
    }
}
