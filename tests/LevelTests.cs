/*
 * Checks enemy behaviour, pickups, level progress, the camera and small animations by moving the
 * hero with Play.Put and stepping time through Host. Go teleports the hero and waits briefly so
 * triggers at the new spot react, Until steps frame by frame until a condition holds or the time
 * runs out, and Named collects scene objects by exact name. Each fact starts a fresh session and a
 * level, then asserts on enemy flags, hero info, on-screen texts and printed sound and ad lines.
 * Many steps depend on what came before in the same fact: a purse filled earlier is banked or lost
 * later, and scrolls taken before a restart only last if a finish was reached.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static Hero H => Hero.CurrentHero;

    /// <summary>
    /// Steps one frame at a time until done holds or seconds * 60 frames pass (600 for the default
    /// 10), then asserts, so a condition never reached fails instead of hanging.
    /// </summary>
    static void Until(Func<bool> done, float seconds = 10)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Host.Wait(Host.FrameTime);
        Assert.True(done());
    }

    /// <summary>
    /// The 0.2 s wait gives triggers and pickups at the new spot time to react.
    /// </summary>
    static void Go(float x, float y)
    {
        Play.Put("Hero", x, y);
        Host.Wait(0.2f);
    }

    /// <summary>
    /// Every scene object with exactly this name, used to find spawned clones or to show picked-up
    /// items are gone.
    /// </summary>
    static GameObject[] Named(string name) => Engine.SceneObjects().Where(go => go.name == name).ToArray();

    [Fact]
    public void EnemyIsTargetedByATapNoticesTheHeroNearChasesAndHitsEveryHalfSecond()
    {
        Play.Start();
        Play.Level(1);
        // A tap makes the skeleton the controller's target, but at the origin the hero is too far
        // away to be noticed even after half a second.
        Play.Run("tap Skeleton1");
        Enemy skeleton = Play.Get<Enemy>("Skeleton1");
        Assert.Same(Play.Get<Alive>("Skeleton1"), Controller.Instance.target);
        Host.Wait(0.5f);
        Assert.False(skeleton.TriggerMove);
        // At (0, 4.5) the skeleton notices the hero and starts moving, its y dropping below 6.8.
        Go(0, 4.5f);
        Assert.True(skeleton.TriggerMove);
        Assert.True(skeleton.transform.position.y < 6.8f);
        Until(() => H.Info.Health == 1);
        // Frame of the first hit; the second hit must land 29 to 31 frames after it.
        int hit = Engine.Frame;
        Until(() => H.Info.Health == 0);
        Assert.InRange(Engine.Frame - hit, 29, 31);
    }

    [Fact]
    public void EnemyStopsHurtingOnceTheHeroLeavesItsReach()
    {
        Play.Start();
        Play.Level(1);
        // At (0, 6) the hero is hit once; moved to (0, -3) it is out of reach, so two more seconds
        // cost nothing and the attack trigger is off.
        Go(0, 6);
        Until(() => H.Info.Health == 1);
        Go(0, -3);
        Host.Wait(2);
        Assert.Equal(1, H.Info.Health);
        Assert.False(Play.Get<Enemy>("Skeleton1").TriggerAttack);
    }

    [Fact]
    public void InvisibleHeroIsNeitherNoticedNorHitUntilItShowsAgain()
    {
        Play.Start();
        Play.Level(1);
        // Invisible, the hero stands near the skeleton for 2 s unnoticed and unhurt; 1.5 s later
        // the potion has ended and the skeleton moves in and hits.
        Play.Run("click GreenButton");
        Go(0, 6.5f);
        Host.Wait(2);
        Enemy skeleton = Play.Get<Enemy>("Skeleton1");
        Assert.False(skeleton.TriggerMove || skeleton.TriggerAttack);
        Assert.Equal(2, H.Info.Health);
        Host.Wait(1.5f);
        Assert.True(skeleton.TriggerMove);
        Until(() => H.Info.Health < 2);
    }

    [Fact]
    public void EnemiesOfALevelLeftBehindDoNotKeepTheNextLevelsFromStopping()
    {
        Play.Start();
        // Level 1 is started over a running level 2; the green potion must still turn off the live
        // skeleton's chase, with no errors logged.
        Play.Level(2);
        Base.Instance.StartGame(1);
        Host.Wait(0.1f);
        Go(0, 4.5f);
        Enemy skeleton = Play.Get<Enemy>("Skeleton1");
        Assert.True(skeleton.TriggerMove);
        Play.Run("click GreenButton");
        Assert.False(skeleton.TriggerMove);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemyHitIsGuardedBrieflyAndItsDeathPaysItsKindsReward()
    {
        Play.Start();
        Play.Level(1);
        // The swing at (0, 6) kills Skeleton1, whose reward of 1 goes into the level purse rather
        // than the bank.
        Play.Put("Hero", 0, 6);
        Play.Run("click SwordButton");
        Assert.True(Play.Get<Enemy>("Skeleton1").isDead);
        Assert.Equal(1, H.Info.MoneyBuf);
        Enemy skeleton = Play.Get<Enemy>("Skeleton4");
        Assert.Equal(4, skeleton.Health);
        // Two hits in one frame cost a single point because the second falls inside the guard
        // window; the hit also starts the skeleton chasing.
        skeleton.ApplyDamage(1);
        skeleton.ApplyDamage(1);
        Assert.Equal(3, skeleton.Health);
        Assert.True(skeleton.TriggerMove);
        // After 0.2 s the guard is over and 3 damage kills it from 3; coins show 105 = 100 banked
        // + 1 for Skeleton1 + 4 for Skeleton4.
        Host.Wait(0.2f);
        skeleton.ApplyDamage(3);
        Assert.True(skeleton.isDead);
        Assert.Equal("105", Play.Text("Coins"));
        // The body stays about 10 s before it is removed from the scene.
        Host.Wait(10.1f);
        Assert.Null(Host.Find("Skeleton4"));
    }

    [Fact]
    public void Skeleton4ThrowsFansOfFiveKnivesThatHurtTheHero()
    {
        Play.Start();
        Play.Level(1);
        // Going near starts its attack; the hero then jumps to (-8, -8), straight below it, so the
        // fan is centred on straight down.
        Go(-8, 4.5f);
        Play.Put("Hero", -8, -8);
        string printed = Play.Printed(() => Until(() => Named("EnemyKunai(Clone)").Length > 0, 5));
        Assert.Contains("sound: kun", printed);
        // 0, ±45 and ±90 degrees about its way down to the hero, at 3 units a second
        var xs = Named("EnemyKunai(Clone)").Select(k => Math.Round(k.GetComponent<Rigidbody2D>().velocity.x, 2)).OrderBy(x => x);
        // At 3 units a second the x speeds are 3 · sin of each angle: 0, ±3 · sin 45° ≈ ±2.12 and
        // ±3.
        Assert.Equal(new[] { -3, -2.12, 0, 2.12, 3 }, xs);
        Until(() => H.Info.Health < 2, 5);
    }

    [Fact]
    public void AHitShowsOnTheBarWithARedFlashAndDeathCostsALifeWithAnAd()
    {
        Play.Start();
        Play.Level(1);
        // The first hit shows as 1/2 on the bar and, 0.2 s later, as a body with little green; the
        // second hit kills, playing the death sound and an interstitial, returning to Levels and
        // leaving 4 lives.
        Go(0, 4.5f);
        Until(() => H.Info.Health == 1);
        Assert.Equal("1/2", Play.Text("HealthValue"));
        Host.Wait(0.2f);
        Assert.True(Play.Get<SpriteRenderer>("Body").color.g < 0.3f);
        string printed = Play.Printed(() => Until(() => H.Info.Health == 0));
        Assert.Contains("sound: death", printed);
        Assert.Contains("ad: interstitial shown", printed);
        Assert.Equal("menus: Levels", Play.Menus);
        Assert.Equal("4", Play.Text("Life"));
        Enemy skeleton = Play.Get<Enemy>("Skeleton1");
        // Once the hero is dead, the skeleton stops chasing and attacking.
        Assert.False(skeleton.TriggerMove || skeleton.TriggerAttack);

        // With the last life gone, the day's free lives are offered instead, once.
        foreach (bool offered in new[] { true, false })
        {
            // Each pass starts level 1 with one life and deals lethal damage: the first pass gets
            // the free-lives video and 5 lives back, the second an interstitial and 0 lives.
            H.SetLives(1);
            Play.Run("click Level1Button", "wait 0.1");
            printed = Play.Printed(() => H.AddHealth(-2));
            Assert.Equal(offered, printed.Contains("ad: video lives5 Finished"));
            Assert.Equal(!offered, printed.Contains("ad: interstitial shown"));
            Assert.Equal(offered ? 5 : 0, H.Info.Lives);
        }
    }

    [Fact]
    public void DeathLosesThePurseAndGivesBackTheScrollTakenThisAttempt()
    {
        Play.Start();
        Play.Level(5);
        // The coin at (2, 0) puts 1 in the purse; with health cut to 1, taking the health scroll
        // at (0, -6) brings it back to 2.
        Go(2, 0);
        H.AddHealth(-1);
        string printed = Play.Printed(() => Go(0, -6));
        Assert.Contains("sound: takeScroll", printed);
        Assert.Equal(2, H.Info.Health);
        Assert.True(Scrolls.Health1);
        Assert.Equal("101", Play.Text("Coins"));
        // Death clears the purse, so coins fall back to 100, and gives the scroll back, so it is
        // in level 5 again when the level restarts.
        H.AddHealth(-2);
        Assert.Equal(0, H.Info.MoneyBuf);
        Assert.Equal("100", Play.Text("Coins"));
        Assert.False(Scrolls.Health1);
        Play.Run("click Level5Button", "wait 0.1");
        Assert.NotNull(Host.Find("ScrollHealth1"));
    }

    [Fact]
    public void WalkingRightPicksUpEverythingOnTheWayIntoTheLevelsPurse()
    {
        Play.Start();
        Play.Level(1);
        // A 4.3 s walk right collects pickups worth 1, 3 and 10; the purse is added to the coins
        // text (100 + 14 = 114) but not yet to Money.
        string printed = Play.Printed(() => Play.Run("stick 1 0", "wait 4.3", "stick 0 0"));
        Assert.Equal(1 + 3 + 10, H.Info.MoneyBuf);
        Assert.Equal(100, H.Info.Money);
        Assert.Equal("114", Play.Text("Coins"));
        string[] amounts = { "RedAmount", "GreenAmount", "BlueAmount", "SurAmount", "KunAmount" };
        Assert.Equal(new[] { "2", "2", "2", "4", "5" }, amounts.Select(Play.Text));
        // Picked-up objects are removed from the scene, while the chest is only deactivated.
        Assert.Empty(new[] { "Coin", "Gem", "PotionRed", "AmmoBox1" }.SelectMany(Named));
        Assert.False(Host.Find("Treasure_Coins").activeSelf);
        foreach (string sound in new[] { "coinsAdd1", "takePotion", "takeAmmo", "coinsAdd2" }) Assert.Contains("sound: " + sound, printed);
    }

    [Fact]
    public void ChestHoldsGoldUpToLevel15AndGemsAfterOnceAndTheSwordScrollIsTaken()
    {
        Play.Start();
        Base.ActiveLevels = 16;
        Play.Level(15);
        // Up to level 15 the chest holds coins; stepping off and back onto it at (8, 0) pays its
        // 10 only once.
        Assert.True(Host.Find("Treasure_Coins").activeSelf);
        Go(8, 0);
        Go(9.5f, 3);
        Go(8, 0);
        Assert.Equal(10, H.Info.MoneyBuf);
        // Level 16 starts without clearing the purse; its chest holds gems worth 20, bringing the
        // purse to 30, and its scroll is the sword scroll.
        Base.Instance.StartGame(16);
        Host.Wait(0.1f);
        Assert.True(Host.Find("Treasure_Gems").activeSelf);
        Assert.False(Host.Find("Treasure_Coins").activeSelf);
        Go(8, 0);
        Assert.Equal(30, H.Info.MoneyBuf);
        Assert.Contains("sound: takeScroll", Play.Printed(() => Go(0, -6)));
        Assert.True(Scrolls.SwordsSpeed1);
        Assert.Null(Host.Find("ScrollSwords1"));
    }

    [Fact]
    public void FinishBanksThePurseUnlocksAndLoadsTheNextLevelWithAnAd()
    {
        Play.Start();
        Base.ActiveLevels = 1;
        Play.Level(1);
        // The coin at (2, 0) puts 1 in the purse; the finish at (11, 0) banks it (100 to 101),
        // empties the purse, unlocks level 2, shows an interstitial and starts level 2 with the
        // hero at the origin and time running.
        Go(2, 0);
        string printed = Play.Printed(() => Go(11, 0));
        Assert.Equal(101, H.Info.Money);
        Assert.Equal(0, H.Info.MoneyBuf);
        Assert.Equal(2, Base.ActiveLevels);
        Assert.Contains("ad: interstitial shown", printed);
        Assert.Equal("Level 2: collect all the coins", Play.Text("Goal"));
        Assert.EndsWith("hero at (0.00, 0.00)", Host.Show());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksTheNextAndTheLastGoesHome()
    {
        Play.Start();
        // With 3 unlocked, finishing level 2 loads level 3 but unlocks nothing; finishing level 3,
        // the highest, raises the count to 4. Level 18 is the last: its finish goes Home and
        // leaves both values at 18.
        Base.ActiveLevels = 3;
        Play.Level(2);
        Go(11, 0);
        Assert.Equal(3, Base.ActiveLevels);
        Assert.Equal(3, Base.Instance.idLevel);
        Go(11, 0);
        Assert.Equal(4, Base.ActiveLevels);
        Base.ActiveLevels = 18;
        Base.Instance.StartGame(18);
        Host.Wait(0.1f);
        Go(11, 0);
        Assert.Equal("menus: Home", Play.Menus);
        Assert.Equal(18, Base.ActiveLevels);
        Assert.Equal(18, Base.Instance.idLevel);
    }

    [Fact]
    public void TheFinishSavesTheScrollsTakenSoTheyLastAndLeaveTheirLevel()
    {
        // The first run takes the scroll but restarts from the save without finishing, so it is
        // lost; the second run finishes level 5, so the scroll lasts, raising level 5's bar to
        // 3/3, and is gone from the level.
        string save = Play.Start();
        Play.Level(5);
        Go(0, -6);
        Play.Start(save);
        Assert.False(Scrolls.Health1);
        Play.Level(5);
        Go(0, -6);
        Go(11, 0);
        Play.Start(save);
        Assert.True(Scrolls.Health1);
        Play.Level(5);
        Assert.Equal("3/3", Play.Text("HealthValue"));
        Assert.Null(Host.Find("ScrollHealth1"));
    }

    [Fact]
    public void FinishToBoss1OpensTheBossLevelWhoseKnightRevealsTheTeleport()
    {
        Play.Start();
        Play.Level(18);
        // In level 18 the finish at (0, -9) loads the boss level instead of a next level, with no
        // Finish object, the hero back at the origin and time running.
        Go(0, -9);
        Assert.True(Base.isLoadedBossLevel);
        Assert.Null(Host.Find("Finish"));
        Assert.EndsWith("hero at (0.00, 0.00)", Host.Show());
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Get<SpriteRenderer>("Teleport").enabled);
        // Damage 5 lets one swing kill DarkKnight1, whose death shows the teleport and turns on
        // its collider.
        H.Damage = 5;
        Play.Put("Hero", 0, 6);
        Play.Run("click SwordButton");
        Assert.True(Play.Get<Enemy>("DarkKnight1").isDead);
        Assert.True(Play.Get<SpriteRenderer>("Teleport").enabled);
        Assert.True(Play.Get<BoxCollider2D>("Teleport").enabled);
    }

    [Fact]
    public void TeleportPadsCarryTheHeroAcrossAndNotStraightBack()
    {
        Play.Start();
        Play.Level(1);
        // The pad at (0, -3) carries the hero to (-6, -3), and half a second there does not send
        // it back; it must step off to (-8, -3) and onto the pad again to return to (0, -3).
        Go(0, -3);
        Host.Wait(0.5f);
        Assert.EndsWith("hero at (-6.00, -3.00)", Host.Show());
        Go(-8, -3);
        Go(-6, -3);
        Assert.EndsWith("hero at (0.00, -3.00)", Host.Show());
    }

    [Fact]
    public void CameraZoomsInAtLevelStartAndFollowsTheHeroInsideTheBounds()
    {
        Play.Start();
        Play.Level(1);
        Camera camera = Play.Get<Camera>("MainCamera");
        // The level starts zoomed out beyond 14 and settles at 7 within 7 s.
        Assert.True(camera.orthographicSize > 14);
        Host.Wait(7);
        Assert.Equal(7, camera.orthographicSize, 1);
        Go(3, 2);
        // Inside the bounds the camera sits right on the hero, at z = -10.
        Assert.Equal(new Vector3(3, 2, -10), camera.transform.position);
        // Far outside, the camera stops at the edge of bounds 52 wide and 30 high around the
        // origin: at size 7 its y is -(30 - 14) / 2 = -8, and its x is 26 less the half-width size
        // · aspect.
        Go(30, -20);
        float size = camera.orthographicSize;
        Assert.Equal((52 - 2 * size * camera.aspect) / 2, camera.transform.position.x, 3);
        Assert.Equal(-(30 - 2 * size) / 2, camera.transform.position.y, 3);
    }

    [Fact]
    public void ZoomTypesSetTheViewAndTypeZeroZoomsOutAtLevelStart()
    {
        Play.Start();
        Camera camera = Play.Get<Camera>("MainCamera");
        // Slider value 1 applies size 12 straight away; value 0 applies 14.5.
        Play.Run("click SettingsButton", "slide ZoomSlider 1", "click ApplyButton");
        Assert.Equal(12, camera.orthographicSize);
        Play.Run("slide ZoomSlider 0", "click ApplyButton", "click HomeButton");
        Assert.Equal(14.5f, camera.orthographicSize);
        // With zoom type 0 a level starts below 7 and widens to 14.5 within 8 s.
        Play.Level(1);
        Assert.True(camera.orthographicSize < 7);
        Host.Wait(8);
        Assert.Equal(14.5, camera.orthographicSize, 1);
    }

    [Fact]
    public void EyesBlinkNowAndThenOnlyWhileTimeRuns()
    {
        Play.Start();
        EyesBlink blink = Play.Get<EyesBlink>("Head");
        // Counts open-to-closed changes of the second eye over 720 frames, checking both eyes show
        // the same sprite every frame.
        Func<int> blinks = () =>
        {
            int count = 0;
            for (int i = 0; i < 720; i++)
            {
                Sprite before = blink.eyes[1].sprite;
                Host.Wait(Host.FrameTime);
                if (before == blink.OpenedEye && blink.eyes[1].sprite == blink.ClosedEye) count++;
                Assert.Same(blink.eyes[0].sprite, blink.eyes[1].sprite);
            }
            return count;
        };
        // Before a level starts no blink happens.
        Assert.Equal(0, blinks());
        Play.Level(1);
        // every 2 to 5 s, over 12 s
        Assert.InRange(blinks(), 2, 6);
    }

    [Fact]
    public void RedFlashFadesToRedAndBackAndIsNotRestartedMidway()
    {
        Play.Start();
        Play.Level(1);
        // Raising max health to 5 lets the hero take three hits without dying.
        H.Info.HealthMax = 5;
        H.SetHealth(5);
        SpriteRenderer body = Play.Get<SpriteRenderer>("Body");
        // 0.12 s after a hit the green channel is about halfway to red; a second hit then does not
        // restart the fade, so 0.15 s later it is fully red and 0.3 s after that back to white.
        H.AddHealth(-1);
        Host.Wait(0.12f);
        Assert.InRange(body.color.g, 0.4f, 0.6f);
        H.AddHealth(-1);
        Host.Wait(0.15f);
        Assert.True(body.color.g < 0.1f);
        Host.Wait(0.3f);
        Assert.Equal(Color.white, body.color);
        // Once a flash has ended, a new hit starts another.
        H.AddHealth(-1);
        Host.Wait(0.1f);
        Assert.True(body.color.g < 0.7f);
    }

    [Fact]
    public void TourButtonsMoveTheTourToTheirPlacesOverTwoAndAHalfSeconds()
    {
        Play.Start();
        Play.Level(1);
        GUI_Button tour = Play.Get<GUI_Button>("Tour");
        // At 1.25 s, half of the 2.5 s move, the tour's x is about half the forest spot's x.
        Play.Run("gui Forest", "wait 1.25");
        Assert.InRange(tour.transform.position.x / tour.PosForest.x, 0.45f, 0.55f);
        Play.Run("wait 1.3");
        Assert.Equal(tour.PosForest, tour.transform.position);
        // Every other button label brings the tour to its spot within 2.6 s.
        var places = new[] { ("Castle Interior", tour.PosCastle), ("Exterior Castle", tour.PosTower), ("Waterfall", tour.PosWaterfall), ("House", tour.PosHouse), ("Objects/Fences", tour.PosObjects) };
        foreach (var (label, place) in places)
        {
            Play.Run("gui " + label, "wait 2.6");
            Assert.Equal(place, tour.transform.position);
        }
    }

    [Fact]
    public void TourMovesOnlyWhileTimeRunsAndIgnoresPressesMidMove()
    {
        Play.Start();
        Play.Level(1);
        GUI_Button tour = Play.Get<GUI_Button>("Tour");
        // Pressed while paused, Forest moves nothing for 3 s; after continuing, the move runs, and
        // House pressed one second in is ignored, so the tour ends at the forest spot.
        Play.Run("key Escape", "gui Forest", "wait 3");
        Assert.Equal(Vector3.zero, tour.transform.position);
        Play.Run("click ContinueButton", "wait 1", "gui House", "wait 2");
        Assert.Equal(tour.PosForest, tour.transform.position);
    }
}
