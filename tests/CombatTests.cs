/*
 * Checks combat and level starts by driving a game session through the Play and Host helpers. Each
 * fact first calls Play.Start, most then enter level 1, and each then runs scripted commands
 * (clicks, stick pushes, waits) and asserts on scene objects, printed sound lines and on-screen
 * texts. The shared helpers find the hero's transform, collect thrown kunai bodies by clone name,
 * count sword swings in printed output and feed raw pointer events to the joystick. Order inside a
 * fact matters: a stick push sets the facing before a throw, and waits let swings, reloads and
 * potion effects run out before the next action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Read afresh on each access, so it follows whichever hero the session holds at that moment.
    /// </summary>
    static Transform HeroAt => Hero.CurrentHero.transform;

    /// <summary>
    /// Finds thrown kunai by their clone name and returns their bodies, so tests can read each
    /// one's velocity direction.
    /// </summary>
    static List<Rigidbody2D> Kunai() =>
        Engine.SceneObjects().Where(go => go.name == "Kunai(Clone)").Select(go => go.GetComponent<Rigidbody2D>()).ToList();

    /// <summary>
    /// Counts only lines that are exactly "sound: sword" after trimming, so wall sounds such as
    /// "sound: swordWall2" are not counted as swings; an empty string gives 0.
    /// </summary>
    static int Swings(string printed) => printed.Split('\n').Count(line => line.Trim() == "sound: sword");

    /// <summary>
    /// Sends a pointer-down and then a single drag with no pointer-up, so the stick stays held;
    /// callers release it themselves with OnPointerUp.
    /// </summary>
    static void Touch(SimpleJoystick joystick, Vector2 down, Vector2 drag)
    {
        joystick.OnPointerDown(new PointerEventData { position = down });
        joystick.OnDrag(new PointerEventData { position = drag });
    }

    [Fact]
    public void StartingALevelPutsTheHeroAtStartShowsTheGoalAndRunsTime()
    {
        Play.Start();
        // The hero is moved away from the origin first, so the closing "hero at (0.00, 0.00)"
        // shows that starting the level puts it back at the start.
        Play.Put("Hero", 5, 5);
        Play.Level(3);
        string screen = Host.Show();
        Assert.StartsWith("menus: GUI\n", screen);
        Assert.Contains("\nGoal: Level 3: open the chest\n", screen);
        Assert.EndsWith("hero at (0.00, 0.00)", screen);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Base.startedGame);
    }

    [Fact]
    public void StartGameIsRefusedAboveTheUnlockedLevelsAndWithoutLives()
    {
        Play.Start();
        // Only levels 1 and 2 are unlocked, so Level3Button must leave the Levels menu on screen.
        Base.ActiveLevels = 2;
        Play.Run("click PlayButton", "click Level3Button", "wait 0.1");
        Assert.Equal("menus: Levels", Play.Menus);
        // With no lives, a level click brings up the free-lives video question instead of
        // starting; RightButton dismisses it.
        Hero.CurrentHero.SetLives(0);
        Play.Run("click Level1Button", "wait 0.1");
        Assert.Contains("Text: Do you want to watch a short video to restore your 5 lives", Host.Show());
        Assert.Equal("menus: Levels", Play.Menus);
        Play.Run("click RightButton");
        // Without the free-lives offer the click is refused silently: no question appears and the
        // Levels menu stays.
        Hero.CurrentHero.isFreeLives = false;
        Play.Run("click Level1Button", "wait 0.1");
        Assert.DoesNotContain("Do you want", Host.Show());
        Assert.Equal("menus: Levels", Play.Menus);
        // Unlimited lives let level 2 start even with zero lives, and level 2 is within the
        // unlocked range.
        Hero.CurrentHero.Info.livesUnlim = true;
        Play.Run("click Level2Button", "wait 0.1");
        Assert.Equal("menus: GUI", Play.Menus);
    }

    [Fact]
    public void TheStickMovesTheHeroInEachModeAndTheHeroFacesIt()
    {
        Play.Start();
        Play.Level(1);
        // One push per joystick mode (right, left, then down); each vector is both the stick input
        // and the expected displacement.
        var pushes = new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, -1) };
        for (int mode = 0; mode < 3; mode++)
        {
            Base.Instance.SetJoystick(mode);
            Vector2 from = HeroAt.position;
            // A unit push held for 0.5 s should move the hero about one unit, e.g. to within 0.1
            // of (1, 0) from the origin in mode 0, which puts walking speed near 2 units a second.
            Play.Run($"stick {pushes[mode].x} {pushes[mode].y}", "wait 0.5", "stick 0 0");
            Assert.InRange(Vector2.Distance((Vector2)HeroAt.position, from + pushes[mode]), 0, 0.1f);
            // Facing is the sign of localScale.x at size 0.5: a right push gives -0.5 and a left
            // push 0.5; the downward push of mode 2 has no horizontal part, so its facing is not
            // checked.
            if (mode < 2) Assert.Equal(-pushes[mode].x * 0.5f, HeroAt.localScale.x);
        }
    }

    [Fact]
    public void EachJoystickModeHandlesTheTouchAsItShould()
    {
        Play.Start();
        Play.Level(1);
        SimpleJoystick joystick = SimpleJoystick.Instance;
        // rest is where the base sits before any touch; right is one full MovementRange, the
        // offset that gives a full-scale axis.
        Vector2 rest = joystick.JoystickBase.position, right = new Vector2(joystick.MovementRange, 0);
        // Mode 2: the touch lands one range right of rest and drags to three ranges; the base
        // follows the finger and stays one range behind it, at rest + 2 ranges, with the axis at
        // 1.
        Base.Instance.SetJoystick(2);
        Touch(joystick, rest + right, rest + right * 3);
        Assert.Equal(rest.x + 2 * right.x, joystick.JoystickBase.position.x, 3);
        Assert.Equal(1, SimpleJoystick.HorizintalAxis.Value, 3);
        joystick.OnPointerUp(new PointerEventData { position = rest + right * 3 });
        // Mode 1: the base moves to the touch point, rest + 1 range, and stays there, so a drag
        // half a range further gives an axis of 0.5.
        Base.Instance.SetJoystick(1);
        Touch(joystick, rest + right, rest + right * 1.5f);
        Assert.Equal(rest.x + right.x, joystick.JoystickBase.position.x, 3);
        Assert.Equal(0.5f, SimpleJoystick.HorizintalAxis.Value, 3);
        joystick.OnPointerUp(new PointerEventData { position = rest });
        // Fixed: the base waits where it rests, and a push stays inside the unit circle.
        Base.Instance.SetJoystick(0);
        Play.Run("stick 0 0.5");
        Assert.Equal(0, SimpleJoystick.HorizintalAxis.Value, 3);
        Assert.Equal(0.5f, SimpleJoystick.VerticalAxis.Value, 3);
        // A diagonal unit push is held to the unit circle, so the vertical axis reads sqrt(0.5) ≈
        // 0.707 rather than 1.
        Play.Run("stick 1 1");
        Assert.Equal((float)Math.Sqrt(0.5), SimpleJoystick.VerticalAxis.Value, 3);
        // Releasing zeroes the axis, but the hero's stored movement delta keeps the x of the last
        // diagonal push, about 0.707.
        Play.Run("stick 0 0");
        Assert.Equal(0, SimpleJoystick.VerticalAxis.Value);
        Assert.Equal((float)Math.Sqrt(0.5), Hero.CurrentHero.Info.deltaMovement.x, 3);
    }

    [Fact]
    public void SwordSwingHurtsWhatItTouches()
    {
        Play.Start();
        Play.Level(1);
        // The skeleton is placed 0.9 units right of the hero at the origin, within reach of one
        // swing.
        Play.Put("Skeleton1", 0.9f, 0);
        Play.Run("click SwordButton", "wait 0.1");
        Assert.True(Hero.CurrentHero.Sword.activeSelf);
        // One swing kills Skeleton1 and its reward shows at once (coins 100 to 101), while
        // Skeleton4, out of reach, keeps its 4 health.
        Assert.True(Play.Get<Enemy>("Skeleton1").isDead);
        Assert.Equal("101", Play.Text("Coins"));
        Assert.Equal(4, Play.Get<Enemy>("Skeleton4").Health);
        // After a second the swing has ended and the sword object is hidden again.
        Play.Run("wait 1");
        Assert.False(Hero.CurrentHero.Sword.activeSelf);
        // The sword scroll speeds the swing up until it ends.
        Animator animator = Hero.CurrentHero.heroMovement.HeroAnimator;
        // Setting the scroll flag directly makes the next swing run the animator at the scroll
        // factor; half a second later, with the swing over, the speed is back to 1.
        Scrolls.SwordsSpeed1 = true;
        Play.Run("click SwordButton", "wait 0.5");
        Assert.Equal(Constants.SCROLL_SWORDS_FACTOR_SPEED, animator.speed);
        Play.Run("wait 0.5");
        Assert.Equal(1, animator.speed);
    }

    [Fact]
    public void SwordIsRefusedWhileFrozenInvisibleOrOutsideALevel()
    {
        Play.Start();
        // Outside a level, calling the swing method directly plays no sword sound and leaves the
        // sword hidden.
        Assert.Equal(0, Swings(Play.Printed(Hero.CurrentHero.heroMovement.SwordsAttack)));
        Assert.False(Hero.CurrentHero.Sword.activeSelf);
        Play.Level(1);
        // The second click comes 0.3 s into the first swing and is refused, so only one sword
        // sound prints.
        Assert.Equal(1, Swings(Play.Printed(() => Play.Run("click SwordButton", "wait 0.3", "click SwordButton"))));
        // The green potion makes the hero invisible and swings are refused; the 3.5 s wait
        // outlasts the potion, after which a swing works again.
        Play.Run("wait 1", "click GreenButton");
        Assert.Equal(0, Swings(Play.Printed(() => Play.Run("click SwordButton"))));
        Assert.False(Hero.CurrentHero.Sword.activeSelf);
        Play.Run("wait 3.5");
        Assert.Equal(1, Swings(Play.Printed(() => Play.Run("click SwordButton"))));
        Assert.True(Hero.CurrentHero.Sword.activeSelf);
    }

    [Fact]
    public void ShurikenCirclesTheHeroHurtsEnemiesAndUsesOne()
    {
        Play.Start();
        Play.Level(1);
        // The skeleton is put 1.8 units below the hero, where the circling star must reach it.
        Play.Put("Skeleton1", 0, -1.8f);
        Play.Run("click SurButton");
        Transform star = Host.Find("Shuriken(Clone)").transform;
        var seen = new List<Vector2>();
        // Seven samples 0.1 s apart; the wait runs in the loop increment, so the first sample is
        // taken straight after the throw.
        for (int i = 0; i < 7; i++, Play.Run("wait 0.1")) seen.Add(star.position);
        // Every sample stays 1.15 to 1.35 units from the origin where the hero stands, and the
        // samples pass beyond 1 on both sides of both axes, so the star goes round the hero
        // instead of flying off.
        Assert.All(seen, p => Assert.InRange(p.magnitude, 1.15f, 1.35f));
        Assert.True(seen.Min(p => p.x) < -1 && seen.Max(p => p.x) > 1 && seen.Min(p => p.y) < -1 && seen.Max(p => p.y) > 1);
        // Half a second later the star and its spawner are gone, the skeleton is dead and the
        // shuriken stock has dropped from 3 to 2.
        Play.Run("wait 0.5");
        Assert.Null(Host.Find("Shuriken(Clone)"));
        Assert.Null(Host.Find("SpawnSur(Clone)"));
        Assert.True(Play.Get<Enemy>("Skeleton1").isDead);
        Assert.Equal("2", Play.Text("SurAmount"));
    }

    [Fact]
    public void KunaiFlyInAFanOfFiveAlongTheFacing()
    {
        Play.Start();
        Play.Level(1);
        // A short right push turns the hero right before the throw, so the fan is centred on 0
        // degrees.
        Play.Run("stick 1 0", "wait 0.1", "stick 0 0", "click KunButton");
        // Each velocity becomes an angle in whole degrees, sorted, so the check does not depend on
        // the order the kunai were spawned.
        var angles = Kunai().Select(k => Math.Round(Math.Atan2(k.velocity.y, k.velocity.x) * 180 / Math.PI)).OrderBy(a => a);
        Assert.Equal(new double[] { -90, -45, 0, 45, 90 }, angles);
        Assert.Equal("2", Play.Text("KunAmount"));
    }

    [Fact]
    public void KunaiPoisonAndPierceOnlyWithTheirSkillsAndWallsStopThem()
    {
        Play.Start();
        Play.Level(1);
        // Both enemies are moved onto one line right of the hero, Skeleton4 at x = 5 in front of
        // Skeleton1 at x = 7.
        Enemy first = Play.Get<Enemy>("Skeleton4"), second = Play.Get<Enemy>("Skeleton1");
        Play.Put("Skeleton4", 5, 0.55f);
        Play.Put("Skeleton1", 7, 0.55f);
        // Without skills the kunai that hits the first enemy stops there: its health goes from 4
        // to 3 and the enemy behind it survives.
        Play.Run("stick 1 0", "wait 0.1", "stick 0 0", "click KunButton", "wait 6");
        Assert.Equal(3, first.Health);
        Assert.False(second.isDead);
        // With both skills on, the next throw takes the first enemy from 3 to 2 and goes on to
        // kill the second; poison then takes one more point within five seconds, leaving 1.
        Hero.CurrentHero.Info.kunPotion = Hero.CurrentHero.Info.kunDistance = true;
        Play.Run("click KunButton", "wait 1");
        Assert.Equal(2, first.Health);
        Assert.True(second.isDead);
        Play.Run("wait 5");
        Assert.Equal(1, first.Health);
        // Facing left from (-9, -3), the throw meets a wall: the wall sound prints and no kunai is
        // still flying left or found beyond x = -12.
        Play.Run("stick -1 0", "wait 0.1", "stick 0 0");
        Play.Put("Hero", -9, -3);
        string printed = Play.Printed(() => Play.Run("wait 0.1", "click KunButton", "wait 1"));
        Assert.Contains("sound: swordWall2", printed);
        Assert.DoesNotContain(Kunai(), k => k.velocity.x < -0.1f || k.transform.position.x < -12);
    }

    [Fact]
    public void PotionsHealHideAndSpeedUpTheHero()
    {
        Play.Start();
        Play.Level(1);
        // Health is set to 1 so the red potion's heal shows as a full 2/2 bar.
        Hero.CurrentHero.SetHealth(1);
        Play.Run("click RedButton", "wait 0.6");
        Assert.Equal("2/2", Play.Text("HealthValue"));
        SpriteRenderer body = Play.Get<SpriteRenderer>("Body");
        // While invisible the body is drawn at half alpha, and 3.5 s later it is opaque again.
        Play.Run("click GreenButton");
        Assert.Equal(0.5f, body.color.a);
        Play.Run("wait 3.5");
        Assert.Equal(1, body.color.a);
        // With the blue potion a one-second push up moves the hero 2.15 to 2.3 units, against
        // about 2 at normal speed.
        Play.Run("click BlueButton", "stick 0 1", "wait 1", "stick 0 0");
        Assert.InRange(HeroAt.position.y, 2.15f, 2.3f);
    }

    [Fact]
    public void PotionsNeverHealPastMaxKeepEnemiesBlindWhileUnseenAndNeverStack()
    {
        Play.Start();
        // Inventory slots 2 to 4 hold the red, green and blue potions (the index order shown in
        // the stock test below), each set to 2.
        for (int i = 2; i < 5; i++) Inventory.Instance[i].SetAmount(2);
        Play.Level(1);
        // The hero is already at its maximum of 2, so the red potion leaves health at 2.
        Play.Run("click RedButton", "wait 0.6");
        Assert.Equal(2, Hero.CurrentHero.Info.Health);
        // Green clicked while blue is active is refused, so its count stays at 2.
        Play.Run("click BlueButton", "wait 0.6", "click GreenButton");
        Assert.Equal("2", Play.Text("GreenAmount"));
        // Three seconds on, the blue effect has ended and the speed factor is back to 1.
        Play.Run("wait 3");
        Assert.Equal(1, Hero.CurrentHero.kSpeed);
        // Blue clicked while green is active is refused as well, staying at 1 from its first use,
        // and the skeleton 2.5 units above ignores the invisible hero until green wears off 2 s
        // later.
        Play.Put("Skeleton1", 0, 2.5f);
        Play.Run("click GreenButton", "wait 0.6", "click BlueButton", "wait 1");
        Assert.Equal("1", Play.Text("BlueAmount"));
        Assert.False(Play.Get<Enemy>("Skeleton1").TriggerMove);
        Play.Run("wait 2");
        Assert.True(Play.Get<Enemy>("Skeleton1").TriggerMove);
    }

    [Fact]
    public void UseItemIsRefusedWithoutStockWhileFrozenInItsReloadAndOutsideAGame()
    {
        Play.Start();
        // Before a level starts, both direct uses are refused and the stocks stay at 3.
        Hero.CurrentHero.UseItem(Item.Type.Sur);
        Hero.CurrentHero.UseItem(Item.Type.Kun);
        Assert.Equal("3 3", Play.Text("SurAmount") + " " + Play.Text("KunAmount"));
        Play.Level(1);
        // The first click throws; the second is immediate and the third 0.3 s later, both inside
        // the reload, so only one kunai is spent.
        Play.Run("click KunButton", "click KunButton", "wait 0.3", "click KunButton");
        Assert.Equal("2", Play.Text("KunAmount"));
        Play.Run("wait 0.6");
        // With FreezeMove set to 1 the shuriken is refused and its count stays at 3.
        Hero.CurrentHero.FreezeMove = 1;
        Play.Run("click SurButton");
        Assert.Equal("3", Play.Text("SurAmount"));
        Play.Run("wait 1.2");
        // With no stock the button stops being interactable, and a direct UseItem neither takes
        // the count below zero nor spawns a star.
        Inventory.Instance[Item.Type.Sur].SetAmount(0);
        Assert.Equal("SurButton is not interactable", Host.Run("click SurButton"));
        Hero.CurrentHero.UseItem(Item.Type.Sur);
        Assert.Equal(0, Inventory.Instance[Item.Type.Sur].Amount);
        Assert.Null(Host.Find("Shuriken(Clone)"));
    }

    [Fact]
    public void EachUseTakesOneFromItsOwnStockAndTheCountsAreSaved()
    {
        string save = Play.Start();
        // Stock by inventory index: Sur 5, Kun 7, Red 2, Green 4, Blue 6; each item is used once,
        // so every count drops by one.
        int[] stock = { 5, 7, 2, 4, 6 };
        for (int i = 0; i < 5; i++) Inventory.Instance[i].SetAmount(stock[i]);
        Play.Level(1);
        foreach (string item in new[] { "Sur", "Kun", "Red", "Green" }) Play.Run("click " + item + "Button", "wait 0.6");
        // The extra 3 s lets the green effect end, since blue is refused while another potion is
        // active.
        Play.Run("wait 3", "click BlueButton");
        Assert.Equal("4 6 1 3 5", string.Join(" ", new[] { "Sur", "Kun", "Red", "Green", "Blue" }.Select(n => Play.Text(n + "Amount"))));
        // Restarting with the save returned by the first Start reloads the new counts, index by
        // index, so the uses were written to it.
        Play.Start(save);
        Assert.Equal(new[] { 4, 6, 1, 3, 5 }, Enumerable.Range(0, 5).Select(i => Inventory.Instance[i].Amount));
    }

    [Fact]
    public void BreakableWallTakesKunaiAndSwordDamageAndCrumbles()
    {
        Play.Start();
        Play.Level(1);
        WallBreak wall = Play.Get<WallBreak>("WallBreak");
        // A short left push turns the hero toward the breakable wall before the throw.
        Play.Run("stick -1 0", "wait 0.1", "stick 0 0");
        string printed = Play.Printed(() => Play.Run("click KunButton", "wait 1"));
        // One kunai hit takes the wall to 2 and plays the broken-wall clip; swings from x = -2
        // then take it to 1 and make it crumble, removing the object.
        Assert.Equal(2, wall.Health);
        Assert.Contains("sound: swordWall\n", printed);
        Play.Put("Hero", -2, 0);
        Play.Run("click SwordButton", "wait 1");
        Assert.Equal(1, wall.Health);
        printed = Play.Printed(() => Play.Run("click SwordButton", "wait 1"));
        Assert.Contains("sound: wallCrash", printed);
        Assert.Null(Host.Find("WallBreak"));
    }
}
