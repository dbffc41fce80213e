/*
 * Checks menus, language, audio, popups, ads and purchases by clicking through screens with
 * Play.Run and reading texts, menu names and printed lines. Printed output is compared line by
 * line, with Lines building expected text using the platform newline and Store keeping only store
 * lines. Extra drops the money to zero so the shop sends the player to the Extra menu, where the
 * ad and purchase buttons live. Tests that change shared process state, such as the UI culture or
 * the store's paid answer, restore it in a finally block so later tests see the usual values.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the Properties component from the settings entry of the UI menu list, for the language
    /// tests.
    /// </summary>
    static Properties Settings => UI.Instance.menus[(int)UI.Menu.Properties].GetComponent<Properties>();

    /// <summary>
    /// Appends the platform newline to each line, matching how printed output ends each line.
    /// </summary>
    static string Lines(params string[] lines) => string.Join("", lines.Select(line => line + Environment.NewLine));

    /// <summary>
    /// Keeps only the store lines of the printed output, in their order.
    /// </summary>
    static string[] Store(string printed) => printed.Split(Environment.NewLine).Where(line => line.StartsWith("store:")).ToArray();

    /// <summary>From Home: a skill the money cannot pay opens the Extra menu.</summary>
    static void Extra()
    {
        Hero.CurrentHero.SetMoney(0);
        Play.Run("click ShopButton", "click Skill0Button");
        Assert.Equal("menus: Extra", Play.Menus);
    }

    [Fact]
    public void LanguageButtonTranslatesKeyedTextsDescriptionsOptionsGoalAndTitle()
    {
        Play.Start();
        Play.Run("click SettingsButton", "click Lang_fr");
        Assert.Equal("menus: Properties", Play.Menus);
        Assert.Equal("Langue", Play.Text("LanguageText"));
        Assert.Equal("Français", Play.Text("FullLanguage"));
        Assert.Equal("Flag_fr", Play.Get<Image>("Flag").sprite.name);
        // Dropdown options and the shown choice are translated too, not just keyed texts.
        Assert.Equal("Dynamique", Play.Get<Dropdown>("JoystickDrop").options[2].text);
        Assert.Equal("Fixe sous le doigt", Play.Text("JoystickDropText"));
        Assert.Equal("Bienvenue, ninja !", Play.Text("Title"));
        Play.Run("click HomeButton", "click ShopButton", "click ChooseSur");
        Assert.Equal("Shuriken : tourne autour de toi et blesse les ennemis", Play.Text("Description"));
        Play.Run("click HomeButton");
        Play.Level(2);
        Assert.Equal("Niveau 2 : ramasse toutes les pièces", Play.Text("Goal"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AutoLanguageFollowsTheSystemIsSavedResolvedAndReachesHiddenTexts()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // At first start the system culture picks German, and the choice is saved: a later
            // start under Italian still reports "de".
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            string save = Play.Start();
            Assert.Equal("Willkommen, Ninja!", Play.Text("Title"));
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            Play.Start(save);
            Assert.Equal("de", Settings.language);
            // Running auto again resolves the current culture: "it-IT" gives "en" and "zh-TW"
            // gives "zh-CN".
            Settings.SetLanguage("auto");
            Assert.Equal("en", Settings.language);
            Assert.Equal("Welcome, ninja!", Play.Text("Title"));
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
            Settings.SetLanguage("auto");
            Assert.Equal("zh-CN", Settings.language);
            Assert.Equal("欢迎你，忍者！", Play.Text("Title"));
            // Texts on inactive objects (a help page not on display, the load screen) follow too.
            Assert.StartsWith("手里剑会环绕你旋转", Play.Text("Help1Text"));
            Assert.Equal("加载中...", Play.Text("LoadingText"));
        }
        finally
        {
            // Puts the culture back so later tests run under the one they started with.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void EscapePausesTheLevelContinueResumesAndHomeLeadsHome()
    {
        Play.Start();
        // Escape and HomeButton outside a level leave the Home menu on screen.
        Play.Run("key Escape", "click HomeButton");
        Assert.Equal("menus: Home", Play.Menus);
        Play.Level(1);
        Assert.Equal(1, Time.timeScale);
        // Escape in a level opens Pause and stops time; Continue returns to the GUI with time at
        // 1.
        Play.Run("key Escape");
        Assert.Equal("menus: Pause", Play.Menus);
        Assert.Equal(0, Time.timeScale);
        Play.Run("click ContinueButton");
        Assert.Equal("menus: GUI", Play.Menus);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTheHeroAndTimedPopupsUntilContinue()
    {
        Play.Start();
        Play.Level(1);
        int closed = 0;
        // A popup with a lifetime of 1 s; closed counts how often its action runs.
        Popup.CreatePopup("Timed", "Ok", () => closed++, lifetime: 1);
        // The stick is pushed while paused: after 3 s the hero has not moved and the timed popup
        // is still open and its action has not run.
        Play.Run("key Escape", "stick 1 0");
        Host.Wait(3);
        Assert.Equal(0, Hero.CurrentHero.transform.position.x);
        Assert.Equal(0, closed);
        Assert.NotNull(Host.Find("Popup(Clone)"));
        // After Continue, 1.5 s is enough for the popup's 1 s lifetime and moves the hero more
        // than a unit with the stick still held.
        Play.Run("click ContinueButton");
        Host.Wait(1.5f);
        Assert.True(Hero.CurrentHero.transform.position.x > 1);
        Assert.Equal(1, closed);
        Assert.Null(Host.Find("Popup(Clone)"));
    }

    [Fact]
    public void ExitButtonQuitsFromHomeOnly()
    {
        Play.Start();
        Play.Run("click PlayButton");
        // On the Levels screen the exit button is inactive; only on Home does it request quit.
        Assert.Equal("ExitButton is not active", Host.Run("click ExitButton"));
        Assert.False(Engine.QuitRequested);
        Play.Run("click HomeButton", "click ExitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HelpButtonShowsItsPageAloneWithTheScrollbarForATallPage()
    {
        Play.Start();
        // Opening page 1 shows it alone, makes it the scroll content, shows the scrollbar for its
        // tall text and disables its own button.
        Play.Run("click SettingsButton", "click HelpButton1");
        GameObject[] pages = { Host.Find("Help0Text"), Host.Find("Help1Text"), Host.Find("Help2Text") };
        Assert.Equal(new[] { false, true, false }, pages.Select(page => page.activeSelf));
        Assert.StartsWith("The shuriken circles around you", Play.Text("Help1Text"));
        Assert.True(Host.Find("HelpScrollbar").activeSelf);
        Assert.Same(pages[1].transform, Play.Get<ScrollRect>("HelpView").content);
        Assert.False(Play.Get<Button>("HelpButton1").interactable);
    }

    [Fact]
    public void ShortHelpPageHidesTheScrollbarAndEachPageOpensAtTheTop()
    {
        Play.Start();
        Play.Run("click SettingsButton", "click HelpButton1");
        Scrollbar bar = Play.Get<Scrollbar>("HelpScrollbar");
        // The bar is moved off the top before switching, so the later value of 1 shows page 1
        // reopening at the top.
        bar.value = 0.3f;
        // Page 2 is short: the bar is hidden and unlinked from the view, page 1 is hidden and only
        // page 2's button is disabled.
        Play.Run("click HelpButton2");
        Assert.False(bar.gameObject.activeSelf);
        Assert.Null(Play.Get<ScrollRect>("HelpView").verticalScrollbar);
        Assert.False(Host.Find("Help1Text").activeSelf);
        Assert.True(Play.Get<Button>("HelpButton1").interactable);
        Assert.Equal("HelpButton2 is not interactable", Host.Run("click HelpButton2"));
        Play.Run("click HelpButton1");
        Assert.Equal(1, bar.value);
        Assert.Same(bar, Play.Get<ScrollRect>("HelpView").verticalScrollbar);
    }

    [Fact]
    public void ButtonsClickLevelsAndHomeSwitchTheTrackAndTheSliderSetsEffectsVolume()
    {
        // Start plays the main track first; each menu button prints a single click.
        Assert.StartsWith(Lines("sound: main"), Play.Printed(() => Play.Start()));
        Assert.Equal(Lines("sound: click"), Play.Printed(() => Play.Run("click PlayButton")));
        Assert.Equal(Lines("sound: click"), Play.Printed(() => Play.Run("click HomeButton")));
        Play.Run("click SettingsButton", "slide VolumeEffectsSlider 40");
        // Effects volume 40 on the slider gives new effect sources a volume of 0.4.
        Assert.Equal(0.4f, Music.Instance.PlayAudio(Music.Instance.Sounds[0]).volume, 3);
        Play.Run("click HomeButton");
        // Entering level 1 switches the background source to the ost1 track.
        Assert.Contains("sound: ost1", Play.Printed(() => Play.Level(1)));
        Assert.Equal("ost1", Play.Get<AudioSource>("BackAudio").clip.name);
    }

    [Fact]
    public void EachEffectPlaysItsClipOnceAndTheTrackIsNotRestarted()
    {
        Play.Start();
        Music m = Music.Instance;
        var effects = new (Action, string)[]
        {
            (m.ClickSound, "click"), (m.SliderSound, "slider"), (() => m.CoinsSound(0), "coinsDrop"),
            (() => m.CoinsSound(1), "coinsAdd1"), (() => m.CoinsSound(2), "coinsAdd2"), (m.PotionSound, "potion"),
            (m.TakeAmmoSound, "takeAmmo"), (m.TakePotionSound, "takePotion"), (m.TakeScrollSound, "takeScroll"),
            (m.StairsStepsSound, "stairsSteps"), (m.SwordSound, "sword"), (m.WallSound, "swordWall2"),
            (m.WallBrokenSound, "swordWall"), (m.WallCrashSound, "wallCrash"), (m.DeathSound, "death"),
            (m.GetDamageSound, "getDamage"), (m.SurSound, "sur"), (m.KunSound, "kun"),
            (() => m.KunSkeletonSound(null), "swordSkeleton"),
        };
        // Each effect prints exactly one line with its own clip name.
        foreach (var (play, clip) in effects) Assert.Equal(Lines("sound: " + clip), Play.Printed(play));
        // CoinsSound(3) and ChangeBackSound(2) print nothing.
        Assert.Equal("", Play.Printed(() => { m.CoinsSound(3); m.ChangeBackSound(2); }));
        // Back slider 25 sets the background source's volume to 0.25.
        Play.Run("click SettingsButton", "slide VolumeBackSlider 25");
        Assert.Equal(0.25f, Play.Get<AudioSource>("BackAudio").volume, 3);
        Play.Run("click HomeButton");
        Play.Level(1);
        // A one-shot source is gone within a second; == null is used because Unity's equality
        // reports destroyed objects as null, which Assert.Null does not see.
        AudioSource source = m.PlayAudio(m.Sounds[0]);
        Host.Wait(1);
        Assert.True(source == null);
    }

    [Fact]
    public void FreeLivesQuestionPopupWatchesTheVideoThenThanksWithOneButton()
    {
        Play.Start();
        // With zero lives a level click shows the question popup with two buttons.
        Hero.CurrentHero.SetLives(0);
        Play.Run("click PlayButton", "click Level1Button");
        Popup question = Play.Get<Popup>("Popup(Clone)");
        Assert.Equal("Do you want to watch a short video to restore your 5 lives for free or wait 1 hour?", question.textMain.text);
        Assert.Equal(("Watch video", "Cancel"), (question.textLeft.text, question.textRight.text));
        // Watch video restores 5 lives and replaces the question with a thank-you popup that has
        // no right button; its left button closes it.
        Play.Run("click LeftButton");
        Assert.Equal(5, Hero.CurrentHero.Info.Lives);
        Assert.Equal("Congratulations! You get 5 Lives for free!", Play.Text("Text"));
        Assert.Null(Host.Find("RightButton"));
        Play.Run("click LeftButton");
        Assert.Null(Host.Find("Popup(Clone)"));
    }

    [Fact]
    public void PopupButtonsRunOnlyTheirOwnActionAndOneButtonIsCentred()
    {
        Play.Start();
        Hero.CurrentHero.SetLives(0);
        Play.Run("click PlayButton", "click Level1Button");
        // Cancel shows no ad, keeps lives at 0 and closes the popup.
        Assert.DoesNotContain("ad:", Play.Printed(() => Play.Run("click RightButton")));
        Assert.Equal(0, Hero.CurrentHero.Info.Lives);
        Assert.Null(Host.Find("Popup(Clone)"));
        int left = 0, right = 0;
        // Only the clicked button's action runs, and the popup closes afterwards.
        Popup.CreatePopup("Two", "A", () => left++, "B", () => right++);
        Play.Run("click RightButton");
        Assert.Equal((0, 1), (left, right));
        Assert.Null(Host.Find("Popup(Clone)"));
        // The template's left button is moved to (-80, -40); a one-button popup made from it is
        // centred to x = 0 and keeps y = -40.
        var template = (RectTransform)UI.Instance.popupTemplate.transform.Find("PopupBackground").Find("LeftButton");
        template.anchoredPosition = new Vector2(-80, -40);
        Popup one = Popup.CreatePopup("One", "Ok", null);
        Assert.Equal(new Vector2(0, -40), ((RectTransform)one.buttonLeft.transform).anchoredPosition);
    }

    [Fact]
    public void BannerAtStartInterstitialAtLevelEndAndDeathAndTheExtraMenuAdButtons()
    {
        Assert.Contains("ad: banner defaultBanner shown", Play.Printed(() => Play.Start()));
        Assert.True(AdmobUnity.isBannerShowing);
        Play.Level(1);
        AdmobUnity.HideBanner(); // as a paid "noads" does
        // With the banner hidden, reaching the finish at (11, 0) shows an interstitial without
        // bringing the banner back; lethal damage shows another.
        string shown = Play.Printed(() => { Play.Put("Hero", 11, 0); Host.Wait(0.5f); });
        Assert.Contains("ad: interstitial shown", shown);
        Assert.DoesNotContain("ad: banner defaultBanner shown", shown);
        Assert.Contains("ad: interstitial shown", Play.Printed(() => Hero.CurrentHero.AddHealth(-10)));
        Play.Run("click HomeButton");
        Extra();
        // The Extra menu's buttons drive their own banner view and interstitial view, separate
        // from the default banner.
        string printed = Play.Printed(() => Play.Run("click ShowBannerButton", "click HideBannerButton", "click ShowInterstitialButton"));
        Assert.Contains("ad: banner view YOUR_BANNER_AD_UNIT_ID shown", printed);
        Assert.Contains("ad: banner view YOUR_BANNER_AD_UNIT_ID hidden", printed);
        Assert.Contains("ad: interstitial view shown", printed);
    }

    [Fact]
    public void BannerTogglesOnlyOnChangeAndHideWithoutABannerViewDoesNothing()
    {
        Play.Start();
        // Hiding twice prints one removal and showing twice one show, so the calls act only on a
        // change.
        Assert.Equal(Lines("ad: banner defaultBanner removed"), Play.Printed(() => { AdmobUnity.HideBanner(); AdmobUnity.HideBanner(); }));
        Assert.False(AdmobUnity.isBannerShowing);
        Assert.Equal(Lines("ad: banner defaultBanner shown"), Play.Printed(() => { AdmobUnity.ShowBanner(); AdmobUnity.ShowBanner(); }));
        Assert.True(AdmobUnity.isBannerShowing);
        Extra();
        // In the Extra menu, with no banner view made yet, HideBannerButton prints no ad line.
        Assert.DoesNotContain("ad:", Play.Printed(() => Play.Run("click HideBannerButton")));
    }

    [Fact]
    public void PurchasesGoToTheStoreWhichAnswersUnpaidAndNothingChanges()
    {
        Play.Start();
        Extra();
        // By default the store answers unpaid: four unpaid lines, money stays at 0 and the banner
        // stays up.
        string printed = Play.Printed(() => Play.Run("click Buy100Button", "click Buy500Button", "click Buy1000Button", "click BuyAdsButton"));
        Assert.Equal(new[] { "store: coins100 unpaid", "store: coins500 unpaid", "store: coins1000 unpaid", "store: noads unpaid" }, Store(printed));
        Assert.Equal(0, Hero.CurrentHero.Info.Money);
        Assert.True(AdmobUnity.isBannerShowing);
        Assert.DoesNotContain("ad:", printed);
    }

    [Fact]
    public void PaidPurchasesAddSavedCoinsAndRemoveTheBanner()
    {
        string save = Play.Start();
        Extra();
        string printed;
        // Paid answers are turned on only for these clicks and turned off in finally, so later
        // tests get unpaid answers again.
        try
        {
            Billing.Store.AnswerPaid(true);
            printed = Play.Printed(() => Play.Run("click Buy100Button", "click Buy500Button", "click Buy1000Button", "click BuyAdsButton"));
        }
        finally
        {
            Billing.Store.AnswerPaid(false);
        }
        // Coins 100 + 500 + 1000 from 0 give 1600, the noads purchase removes the banner, and a
        // restart from the save keeps 1600.
        Assert.Equal(4, Store(printed).Count(line => line.EndsWith(" paid")));
        Assert.Contains("ad: banner defaultBanner removed", printed);
        Assert.False(AdmobUnity.isBannerShowing);
        Assert.Equal("1600", Play.Text("Coins"));
        Play.Start(save);
        Assert.Equal(1600, Hero.CurrentHero.Info.Money);
    }

    [Fact]
    public void ResourcesButtonAddsAThousandCoinsAndFiveLivesThatAreSaved()
    {
        string save = Play.Start();
        Hero.CurrentHero.SetLives(0);
        // The button adds 1000 to the starting 100 and sets lives from 0 to 5, hiding the lives
        // timer; both values survive a restart from the save.
        Assert.Contains("sound: coinsAdd2", Play.Printed(() => Play.Run("click ResourcesButton")));
        Assert.Equal("1100", Play.Text("Coins"));
        Assert.Equal("5", Play.Text("LivesMenu"));
        Assert.False(Host.Find("LivesTimerMenu").activeSelf);
        Play.Start(save);
        Assert.Equal(1100, Hero.CurrentHero.Info.Money);
        Assert.Equal(5, Hero.CurrentHero.Info.Lives);
    }
}
