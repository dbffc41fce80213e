/*
 * Drives the game through Play's typed commands and checks the shop, free video rewards, lives,
 * settings and the save folder against the hero, the inventory and the UI texts. Each test starts
 * a process with Play.Start. Tests that check persistence keep the returned folder and start again
 * on it, so anything not written to the save is gone after the second start. Timed checks either
 * advance frames with Pass or set Base.Instance.secondsNow and currentDate directly before acting.
 * Several tests change static values such as Base.ActiveLevels or the ad result, so they rely on
 * the assembly running tests one at a time.
 */
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopAndSaveTests
{
    /// <summary>
    /// Evaluated on each use, so after a restart it reads the hero of the new process.
    /// </summary>
    static HeroInfo Info => Hero.CurrentHero.Info;

    static int Amount(Item.Type type) => Inventory.Instance[type].Amount;

    static bool Usable(string button) => Play.Get<Button>(button).interactable;

    /// <summary>The seconds a timer Text shows as "(H:MM:SS)".</summary>
    static int SecondsShown(string timer)
    {
        // Strips the brackets and splits on colons, so "(0:50:00)" gives [0, 50, 0] and 0*3600 +
        // 50*60 + 0 = 3000; fewer than three fields, or a field that is not a number, throws.
        int[] left = Play.Text(timer).Trim('(', ')').Split(':').Select(int.Parse).ToArray();
        return left[0] * 3600 + left[1] * 60 + left[2];
    }

    /// <summary>Runs whole seconds of frames, as a long wait on a phone would.</summary>
    static void Pass(int seconds)
    {
        // Calls Engine.Step once per second with a step of 1, so Pass(600) runs 600 steps and
        // timers counting whole seconds see every tick.
        for (int i = 0; i < seconds; i++) Engine.Step(1f);
    }

    [Fact]
    public void TheShopShowsTheChosenItemAndBuysIt()
    {
        Play.Start();
        Play.Run("click ShopButton", "click ChooseKun");
        // Same, not Equal: the image must show the inventory's own sprite object.
        Assert.Same(Inventory.Instance[Item.Type.Kun].sprite, Play.Get<Image>("ItemImage").sprite);
        Assert.Equal("Kunai: five knives fly out in a fan", Play.Text("Description"));
        Play.Run("click BuyButton");
        Assert.Equal(4, Amount(Item.Type.Kun));
        Assert.Equal("4", Play.Text("KunAmount"));
        Assert.Equal("85", Play.Text("Coins"));
    }

    [Fact]
    public void ABoughtSkillGreysOutAndIsKeptAfterARestart()
    {
        string save = Play.Start();
        // The restart on the same folder below checks that the skill flag and the greyed button
        // come from the save rather than from memory.
        Play.Run("click ResourcesButton", "click ShopButton", "click Skill0Button");
        Assert.True(Info.kunDistance);
        Assert.Equal("800", Play.Text("Coins"));
        Assert.False(Usable("Skill0Button"));
        Play.Start(save);
        Play.Run("click ShopButton");
        Assert.True(Info.kunDistance);
        Assert.False(Usable("Skill0Button"));
        Assert.True(Usable("Skill1Button"));
    }

    [Fact]
    public void FreeRewardsComeForAVideoWithAPopupAndATimer()
    {
        Play.Start();
        Play.Run("click ShopButton", "click FreeRedButton");
        Assert.Equal(2, Amount(Item.Type.Red));
        Assert.Equal("Congratulations! You get Red Potion for free! Come again tomorrow", Play.Text("Text"));
        Play.Run("click LeftButton", "click FreeChestButton", "click LeftButton", "wait 2");
        // Starting money is 100, so the chest added 30, checked after a two-second wait.
        Assert.Equal("130", Play.Text("Coins"));
        // Both free buttons stay disabled once used; the timer is compared with the seconds left
        // in the local day, within 3 seconds of slack.
        Assert.False(Usable("FreeRedButton") || Usable("FreeChestButton"));
        // Down to midnight
        Assert.InRange(SecondsShown("FreeRedTimer") - (86400 - DateTime.Now.TimeOfDay.TotalSeconds), -3, 3);

        // At zero lives, entering a level brings up the video offer; LeftButton accepts it, lives
        // become 5 and FreeLivesButton is disabled, so this path also counts as the day's free
        // lives.
        Hero.CurrentHero.SetLives(0);
        Play.Run("click HomeButton", "click PlayButton", "click Level1Button");
        Assert.StartsWith("Do you want to watch a short video", Play.Text("Text"));
        Play.Run("click LeftButton");
        Assert.Equal(5, Info.Lives);
        Assert.Equal("Congratulations! You get 5 Lives for free!", Play.Text("Text"));
        Assert.False(Usable("FreeLivesButton"));
    }

    [Fact]
    public void LivesShowTheirCountAndTimerAndANewDayRefillsThem()
    {
        Play.Start();
        Assert.Equal("5", Play.Text("LivesMenu"));
        // With secondsNow at 0 when lives hit zero, 600 one-second steps leave 3600 - 600 = 3000
        // seconds, shown as (0:50:00).
        Base.Instance.secondsNow = 0;
        Hero.CurrentHero.SetLives(0);
        Pass(600);
        Assert.Equal("0", Play.Text("LivesMenu"));
        Assert.Equal("0", Play.Text("Life"));
        Assert.Equal("(0:50:00)", Play.Text("LivesTimerMenu"));

        // A new day, as Web finds it at start.
        Base.Instance.currentDate = "2000-01-01";
        // Starting Web's coroutine and advancing it once runs the launch-time date check without a
        // restart; the old currentDate makes it a new day, which refills lives to 5 and hides the
        // timer.
        Host.Find("Base").GetComponent<Web>().Start().MoveNext();
        Assert.Equal("5", Play.Text("LivesMenu"));
        Assert.False(Host.Find("LivesTimerMenu").activeSelf);
    }

    [Fact]
    public void SettingsAreAppliedSavedAndLoadedAtStart()
    {
        string save = Play.Start();
        Play.Run("click SettingsButton", "drop JoystickDrop 2", "slide VolumeBackSlider 40", "slide VolumeEffectsSlider 70", "slide ZoomSlider 1");
        // Nothing changes until Apply, so the joystick still has its earlier mode here.
        Assert.False(SimpleJoystick.Instance.MoveBase);
        Play.Run("click ApplyButton");
        Assert.True(SimpleJoystick.Instance.MoveBase && SimpleJoystick.Instance.SnapsToFinger);
        // Slider values are percentages: 40 gives volume 0.4 and 70 gives 0.7, compared to three
        // decimals.
        Assert.Equal(0.4f, Play.Get<AudioSource>("BackAudio").volume, 3);
        Assert.Equal(0.7f, Music.Instance.volumeEffects, 3);
        Assert.Equal(12f, Play.Get<Camera>("MainCamera").orthographicSize);

        // After the restart the same values must come from the save alone, with no Apply.
        Play.Start(save);
        Assert.Equal("Dynamic", Play.Text("JoystickDropText"));
        Assert.True(SimpleJoystick.Instance.MoveBase && SimpleJoystick.Instance.SnapsToFinger);
        Assert.Equal(40f, Play.Get<Slider>("VolumeBackSlider").value);
        Assert.Equal(0.4f, Play.Get<AudioSource>("BackAudio").volume, 3);
        Assert.Equal(0.7f, Music.Instance.volumeEffects, 3);
        Assert.Equal(1f, Play.Get<Slider>("ZoomSlider").value);
        Assert.Equal(12f, Play.Get<Camera>("MainCamera").orthographicSize);
    }

    [Fact]
    public void MoneyItemsAndUsedRewardsComeBackAfterARestart()
    {
        string save = Play.Start();
        Play.Run("click ShopButton", "click ChooseBlue", "click BuyButton", "click FreeChestButton", "click LeftButton");
        Assert.Equal(105, Info.Money);
        // ActiveLevels and lives are changed directly rather than through the UI; after the
        // restart lives read 5 - 2 = 3.
        Base.ActiveLevels = 3;
        Hero.CurrentHero.AddLives(-2);
        Play.Start(save);
        Assert.Equal(105, Info.Money);
        Assert.Equal((3, 3), (Base.ActiveLevels, Info.Lives));
        Assert.Equal(2, Amount(Item.Type.Blue));
        // The used chest is remembered, so only its timer shows, while the red potion's offer is
        // still open.
        Assert.False(Hero.CurrentHero.isFreeGemChest);
        Play.Run("click ShopButton");
        Assert.False(Usable("FreeChestButton"));
        Assert.True(Usable("FreeRedButton"));
        Assert.True(Host.Find("FreeChestTimer").activeSelf);
        Assert.False(Host.Find("FreeRedTimer").activeSelf);
    }

    [Fact]
    public void PurchasesAreRefusedWhenMoneyIsShortOrTheAmountIsAt99()
    {
        Play.Start();
        Play.Run("click ShopButton", "click ChooseRed");
        // 19 coins is short of the red potion's price, so count and money stay unchanged.
        Hero.CurrentHero.SetMoney(19);
        Play.Run("click BuyButton");
        Assert.Equal(1, Amount(Item.Type.Red));
        Assert.Equal(19, Info.Money);

        Hero.CurrentHero.SetMoney(1000);
        Inventory.Instance[Item.Type.Red].SetAmount(98);
        // From 98 the first buy reaches 99 and the second is refused; 1000 - 980 = 20 means only
        // one purchase was paid.
        Play.Run("click BuyButton", "click BuyButton");
        Assert.Equal(99, Amount(Item.Type.Red));
        Assert.Equal(980, Info.Money);

        // 599 coins is not enough for Skill3: nothing is bought and the Extra menu opens instead.
        Hero.CurrentHero.SetMoney(599);
        Play.Run("click Skill3Button");
        Assert.Equal("menus: Extra", Play.Menus);
        Assert.False(Info.livesUnlim);
        Assert.Equal(599, Info.Money);
    }

    [Fact]
    public void FreeRewardsNeedAWatchedVideoAndComeOnceADay()
    {
        string save = Play.Start();
        Play.Run("click ShopButton");
        try
        {
            // The ad result is a static set by the test; finally restores Finished so later tests
            // see watched videos.
            Advertisement.result = ShowResult.Skipped;
            Play.Run("click FreeRedButton");
            Advertisement.result = ShowResult.Failed;
            Play.Run("click FreeChestButton");
        }
        finally
        {
            Advertisement.result = ShowResult.Finished;
        }
        Assert.Equal(1, Amount(Item.Type.Red));
        Assert.Equal(100, Info.Money);
        Assert.True(Usable("FreeRedButton") && Usable("FreeChestButton"));
        // No popup Text exists, so neither reward nor its message was given for a skipped or
        // failed video.
        Assert.Null(Host.Find("Text"));

        Play.Run("click FreeLivesButton", "click LeftButton");
        Hero.CurrentHero.SetLives(0);
        Play.Run("click HomeButton", "click PlayButton", "click Level1Button");
        // Free lives were already taken today, so entering a level at zero lives shows no offer,
        // and calling ShowAdForFree directly still leaves lives at 0.
        Assert.Null(Host.Find("Text")); // no second offer
        Shop.Instance.ShowAdForFree((int)AdManager.eFree.Lives); // as a death at zero lives does
        Assert.Equal(0, Info.Lives);

        // An old lastEnterDate in the save makes the next start a new day: lives refill to 5 and
        // the free lives add 5 more, giving 10.
        Base.Instance.currentDate = "2000-01-01";
        Files.SaveValueIni(Files.SaveField.lastEnterDate);
        Play.Start(save);
        Assert.False(Host.Find("FreeLivesTimer").activeSelf);
        Play.Run("click ShopButton", "click FreeLivesButton");
        Assert.Equal(10, Info.Lives);
    }

    [Fact]
    public void TheSaveKeepsEachItemCountRedHpSkillsAndScrolls()
    {
        string save = Play.Start();
        // Items at positions 0 to 4 get 11 to 15; RedAmount showing 13 places the red potion at
        // position 2.
        for (int i = 0; i < 5; i++) Inventory.Instance[i].SetAmount(11 + i);
        Info.RedHp = 3;
        Hero.CurrentHero.SetMoney(3000);
        // 3000 coins pay for skills 1 to 3; skill 0 is not bought and must stay false after the
        // restart.
        Play.Run("click ShopButton", "click Skill1Button", "click Skill2Button", "click Skill3Button");
        // The flags a finished level saves.
        Scrolls.Health1 = Scrolls.Health2 = Scrolls.SwordsSpeed1 = true;
        // Each flag is written by its own SaveValueIni call, and a flag that is set but not
        // written is lost in the restart.
        Files.SaveValueIni(Files.SaveField.scrollHealth1);
        Files.SaveValueIni(Files.SaveField.scrollHealth2);
        Files.SaveValueIni(Files.SaveField.scrollSwordsSpeed1);

        Play.Start(save);
        for (int i = 0; i < 5; i++) Assert.Equal(11 + i, Inventory.Instance[i].Amount);
        Assert.Equal("13", Play.Text("RedAmount"));
        Assert.Equal(3, Info.RedHp);
        Assert.Equal(new[] { false, true, true, true }, new[] { Info.kunDistance, Info.kunPotion, Info.surDouble, Info.livesUnlim });
        // With livesUnlim bought, the Life counter is hidden.
        Assert.False(Host.Find("Life").activeSelf);
        Assert.Equal(4f, Info.HealthMax);
        Assert.True(Scrolls.SwordsSpeed1);
    }

    [Fact]
    public void LivesComeBackOnceAnHourAfterTheyHitZeroAndZeroSurvivesARestart()
    {
        string save = Play.Start();
        // Moving secondsNow back 600 makes the zero ten minutes old, and the restart counts on
        // from that moment instead of starting a new hour.
        Base.Instance.secondsNow -= 600; // they ran out ten minutes ago
        Hero.CurrentHero.SetLives(0);
        Play.Start(save);
        Assert.Equal(0, Info.Lives);
        Assert.True(Host.Find("LivesTimerMenu").activeSelf);
        // The restart counts on from then: some fifty minutes are left.
        Pass(1);
        // After one step about 3600 - 600 - 1 = 2999 seconds remain; the lower bound gives a few
        // seconds of slack.
        Assert.InRange(SecondsShown("LivesTimerMenu"), 2985, 3000);
        // After 2980 more seconds about 19 remain and lives are still 0; 25 more pass the hour and
        // refill all 5 at once.
        Pass(2980);
        Assert.Equal(0, Info.Lives);
        Pass(25);
        Assert.Equal(5, Info.Lives);
        Assert.Equal("5", Play.Text("LivesMenu"));
        Assert.False(Host.Find("LivesTimerMenu").activeSelf);

        // From 4 lives, 3700 seconds bring no refill, because the timer only runs after lives
        // reach zero.
        Hero.CurrentHero.AddLives(-1);
        Pass(3700);
        Assert.Equal(4, Info.Lives);
    }
}
