/*
 * Holds the player character's runtime state and the actions that change it: saved money and the
 * per-run coin buffer, lives with a timed restore, health and damage, death handling, timed speed
 * and invisibility effects, and item use. Each hero adds itself to the static Instance array on
 * Awake, and the money, lives and health methods act on CurrentHero's Info, the entry picked by
 * currentHeroId. The timers (reload, speed, invisibility, and the movement freeze held by
 * HeroMovement) are plain floats counted down by coroutines, which the property setters start.
 * Health reaching zero takes a life, opens the level menu through Death and stops the enemies.
 */
using SmartLocalization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hero : MonoBehaviour
{
    private readonly float FREEZE_HIT = 0.67f;

    /// <summary>
    /// Written through TimeSpeedRemaining so the countdown starts. SpeedDec lowers this field
    /// directly, because writing the property would start the coroutine again.
    /// </summary>
    private float _timeSpeedRemaining;
    private float _timeInvisibleRemaining;
    /// <summary>
    /// Seconds until another item can be used. UseItem refuses while it is above zero, and
    /// DecreaseTimeReloadAttack counts it down.
    /// </summary>
    public float timeReloadAttack;
    /// <summary>
    /// Value of Base.Instance.secondsNow when lives reached zero, or -1 while lives are above zero.
    /// TimerToRestoreLives measures the restore delay from it.
    /// </summary>
    public float timeWhenLivesNull;

    /// <summary>
    /// Seconds left on the current sword swing. HeroMovement.SwordsAttack sets it and its
    /// SwordAttackAnimation counts it down.
    /// </summary>
    public float SwordActive;

    public bool Moved = false;

    public bool isFreeRedPotion;
    public bool isFreeGemChest;
    /// <summary>
    /// Read by Death to choose the free-lives ad over an interstitial when lives are exactly zero.
    /// </summary>
    public bool isFreeLives;

    public int onTeleport;
    /// <summary>
    /// Grows by one slot on each Awake, so the index order is the order in which heroes woke up.
    /// </summary>
    public static Hero[] Instance;
    public static int currentHeroId;
    public static int counterHero = 0;

    public bool isReding;

    public HeroMovement heroMovement;
    public GameObject Sword;
    public Transform SpawnSur;
    public CircleCollider2D heroCollider;
    public ProgressBar healthBar;
    public Animator HeroAnimator;

    public HeroInfo Info { get; private set; }
    /// <summary>
    /// Indexes Instance directly, so currentHeroId must be below counterHero.
    /// </summary>
    public static Hero CurrentHero { get => Instance[currentHeroId]; }

    /// <summary>
    /// Multiplier applied to movement speed by HeroMovement.Move. SetSpeed raises it, and SpeedDec
    /// sets it back to 1 when the effect ends.
    /// </summary>
    public float kSpeed = 1;
    public float Damage = 1;

    /// <summary>
    /// Proxies HeroMovement.freezeMove. While it is above zero, sword attacks and item use are
    /// refused. Setting it starts FreezeMoveDec, which counts it down.
    /// </summary>
    public float FreezeMove
    {
        get => heroMovement.freezeMove;
        set
        {
            heroMovement.freezeMove = value;

            StopCoroutine(heroMovement.FreezeMoveDec());
            StartCoroutine(heroMovement.FreezeMoveDec());
        }
    }

    public float TimeSpeedRemaining
    {
        get => _timeSpeedRemaining;
        set
        {
            _timeSpeedRemaining = value;

            StopCoroutine(SpeedDec());
            StartCoroutine(SpeedDec());
        }
    }
    public float TimeInvisibleRemaining
    {
        get => _timeInvisibleRemaining;
        set
        {
            _timeInvisibleRemaining = value;

            StopCoroutine(InvisibleDec());
            StartCoroutine(InvisibleDec());
        }
    }

    /// <summary>
    /// Subtracts the frame time each frame until the value is zero or less, so it can end slightly
    /// negative.
    /// </summary>
    private IEnumerator DecreaseTimeReloadAttack()
    {
        while(timeReloadAttack > 0)
        {
            timeReloadAttack -= Time.deltaTime;
            yield return null;
        }
    }

    void Awake()
    {
        // counterHero is static and only ever incremented here, so each hero that wakes takes the
        // next slot.
        counterHero++;

        Array.Resize(ref Instance, counterHero);
        Instance[counterHero - 1] = this;

        Info = new HeroInfo();
    }

    /// <summary>
    /// Adds to CurrentHero's saved balance, which is not necessarily this instance. It then writes
    /// the hero save, plays the coin sound chosen by idSound and refreshes the coin display.
    /// SetMoney passes 0 only to trigger the save and refresh.
    /// </summary>
    public void AddMoney(int AddedMoney, int idSound = -1)
    {
        Debug.Log(AddedMoney);

        CurrentHero.Info.Money += AddedMoney;
        Files.SaveHeroIni();

        Music.Instance.CoinsSound(idSound);
        GameUI.RefreshCoinsAmount();
    }
    /// <summary>
    /// The per-run buffer is not saved here. HeroCollider moves it into Money at the Finish, and
    /// death sets it to zero.
    /// </summary>
    public void AddMoneyBuf(int AddedmoneyBuf, int idSound = -1) {
        Music.Instance.CoinsSound(idSound);

        CurrentHero.Info.MoneyBuf += AddedmoneyBuf;
        GameUI.RefreshCoinsAmount();
        Debug.LogWarning("coins are not showing");
    }
    public void SetMoney(int SetedMoney)
    {
        CurrentHero.Info.Money = SetedMoney;
        AddMoney(0);
    }
    public void SetMoneyBuf(int SetedmoneyBuf)
    {
        CurrentHero.Info.MoneyBuf = SetedmoneyBuf;
        AddMoneyBuf(0);
    }

    /// <summary>
    /// Turns the restore timer UI on at zero or fewer lives and off otherwise. At zero or fewer it
    /// stamps the time, unless the stamp of an earlier zero is kept (one loaded from the save),
    /// and starts the restore coroutine. With lives above zero, -1 marks that no timer is running.
    /// The stamp is saved with the lives.
    /// </summary>
    public void AddLives(int AddedLives)
    {
        CurrentHero.Info.Lives += AddedLives;

        if(CurrentHero.Info.Lives > 0){
            Base.Instance.LivesTimer.SetActive(false);
            Base.Instance.LivesTimerMenu.SetActive(false);
        }

        if(CurrentHero.Info.Lives <= 0){
            Base.Instance.LivesTimer.SetActive(true);
            Base.Instance.LivesTimerMenu.SetActive(true);
            // A stamp that is already non-negative is kept, so the time already waited still
            // counts.
            if(timeWhenLivesNull < 0) timeWhenLivesNull = Base.Instance.secondsNow;
            StopCoroutine(TimerToRestoreLives());
            StartCoroutine(TimerToRestoreLives());
        }else{
            timeWhenLivesNull = -1;
        }

        Files.SaveValueIni(Files.SaveField.timeWhenLivesNull);
        Files.SaveHeroIni();
        GameUI.RefreshLivesAmount();
    }
    /// <summary>
    /// Waits until the restore delay has passed since lives hit zero, then resets lives to the
    /// default count once, unless they came back some other way meanwhile.
    /// </summary>
    private IEnumerator TimerToRestoreLives(){
        // With a restore delay of 600 and lives reaching zero at second 1000, the loop waits while
        // 1000 > secondsNow - 600, which means until secondsNow reaches 1600. It stops early if
        // lives rise above zero some other way.
        while(CurrentHero.Info.Lives <= 0 && timeWhenLivesNull > Base.Instance.secondsNow - Constants.TIME_TO_RESTORE_LIVES){
            yield return null;
        }
        // SetLives calls AddLives(0), which sees lives above zero, hides the timer UI and sets the
        // stamp back to -1.
        if(CurrentHero.Info.Lives <= 0) SetLives(Constants.DEFAULT_HERO_LIVES);
    }
    public void SetLives(int SetedLives)
    {
        CurrentHero.Info.Lives = SetedLives;
        AddLives(0);
    }

    /// <summary>
    /// Goes through AddHealth(0) so the clamp, the bar update and the zero-health check all run.
    /// Setting 0 therefore triggers death.
    /// </summary>
    public void SetHealth(float SetedHealth)
    {
        CurrentHero.Info.Health = SetedHealth;
        AddHealth(0);
    }
    public void AddHealth(float addedHealth)
    {
        Info.Health += addedHealth;

        // With HealthMax 3 and Health 2, adding 5 gives 7, which is clamped to 3. A large hit
        // stops at 0.
        Info.Health = Mathf.Clamp(Info.Health, 0, Info.HealthMax);
        Debug.Log("             " + Info.Health);

        healthBar.valueMax = Info.HealthMax;
        healthBar.SetValue(0, Info.Health);

        // At full health, every sprite under Hip except Hip itself is set back to white, which
        // clears any tint left by GetDamageAnimation.
        if(Info.Health == Info.HealthMax){
            foreach(Transform t in transform.Find("Hip").gameObject.GetComponentsInChildren<Transform>()){
                if(t.name == "Hip") continue;
                t.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }

        // Only a negative change counts as a hit. Healing and AddHealth(0) play no damage effects.
        if(addedHealth < 0){
            GetDamageAnimation();

            Music.Instance.GetDamageSound();
            HeroAnimator.SetBool("hit", true);
        }
        // This path runs on any call made while health is at or below zero, including
        // AddHealth(0).
        if(CurrentHero.Info.Health <= 0)
        {
            // Coins collected during the run are lost on death.
            SetMoneyBuf(0);

            // Clearing startedGame makes SwordsAttack and the Sur and Kun items refuse input.
            Base.startedGame = false;

            HeroAnimator.SetBool("attack", false);
            HeroAnimator.SetBool("hit", false);
            HeroAnimator.SetBool("walk", false);

            gameObject.GetComponent<Animator>().SetFloat("deathType", 0);
            HeroAnimator.SetBool("death", true);

            Music.Instance.DeathSound();
            // Blocks attacks and item use for three seconds.
            FreezeMove = 3;
            // AddLives(-1) may start the restore timer before Death reads Info.Lives to pick the
            // ad.
            AddLives(-1);
            Death();

            Moved = false;

            transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;

            // A scroll picked up on this level (IsTaked) is taken back, so scroll flags persist
            // only from a finished level, where HeroCollider saves them.
            if(Base.Instance.idLevel == Constants.SCROLL_HEALTH_1_LEVEL && Scrolls.IsTaked){
                Scrolls.Health1 = false;
            }
            if(Base.Instance.idLevel == Constants.SCROLL_HEALTH_2_LEVEL && Scrolls.IsTaked){
                Scrolls.Health2 = false;
            }
            if(Base.Instance.idLevel == Constants.SCROLL_SWORDS_1_LEVEL && Scrolls.IsTaked){
                Scrolls.SwordsSpeed1 = false;
            }
            Scrolls.IsTaked = false;

            Enemy.EnemiesStop();
        }

        Files.SaveHeroIni();
    }
    /// <summary>
    /// Opens the level menu and shows an ad. With exactly zero lives, while the day's free lives
    /// are not taken, it shows the free-reward ad; otherwise it shows an interstitial.
    /// </summary>
    void Death(){
        HeroAnimator.SetBool("death", true);

        // The block is skipped only when lives are negative and unlimited lives are on. For
        // example, lives -1 with livesUnlim true shows neither the menu nor an ad.
        if(Info.Lives >=0 ||!CurrentHero.Info.livesUnlim)
        {
            if(Info.Lives == 0 && isFreeLives){
                Shop.Instance.ShowAdForFree((int)AdManager.eFree.Lives);
            }else{
                AdmobUnity.ShowInterstitial();
            }
            UI.Instance.ShowMenu(UI.Menu.Levels);
            UI.Instance.HomeImage.GetComponent<Image>().color = new Color(1,1,1,0.2f);
            // Resets the time scale to normal speed while the menu is shown.
            Time.timeScale = 1;
            Base.Instance.SetZoom(0);
            HeroAnimator.SetBool("hit", true);
        }
      
    }

    /// <summary>
    /// Tints each sprite under Hip, except Hip itself, toward red. isReding blocks a new tint while
    /// one is running and is cleared by the callback passed to ChangeColor.
    /// </summary>
    void GetDamageAnimation()
    {
        SpriteRenderer[] sprites = transform.Find("Hip").GetComponentsInChildren<SpriteRenderer>();
        if(!isReding){
            isReding = true;
            foreach(SpriteRenderer sr in sprites)
            {
                if(sr.name == "Hip") continue;

                if(sr)
                {
                    Technical.ChangeColor(sr, sr.color, Color.red, 0.25f, true, 0, ()=>{isReding = false;});
                }
            }   
        }
    }

    /// <summary>
    /// Sets the multiplier and then restarts the countdown. When the time runs out, SpeedDec puts
    /// kSpeed back to 1.
    /// </summary>
    public void SetSpeed(float k, float sec){
        kSpeed = k;
        TimeSpeedRemaining = sec;
    }
    IEnumerator SpeedDec(){
        while(TimeSpeedRemaining > 0){
            _timeSpeedRemaining -= Time.deltaTime;
            yield return null;
        }
        kSpeed = 1;
    }

    public void SetInvisible(float sec){
        TimeInvisibleRemaining = sec;
    }
    /// <summary>
    /// Once the time is used up, restores full opacity and re-enables the Hip collider that blocks
    /// were not touching here.
    /// </summary>
    IEnumerator InvisibleDec(){
        while(TimeInvisibleRemaining > 0){
            _timeInvisibleRemaining -= Time.deltaTime;
            yield return null;
        }
        TransparentForChilds(transform, 1);
        transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// Recursively sets the sprites below the given transform to white with alpha k. A child
    /// without a SpriteRenderer throws inside the try, and the empty catch skips it.
    /// </summary>
    public void TransparentForChilds(Transform TransparentedObject, float k)
    {
        foreach(Transform Tran in TransparentedObject){
            foreach(Transform tran in TransparentedObject)
            {
                TransparentForChilds(tran, k);
            }

            try{
                Tran.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,k);
            }catch{}
        }
    }

    public void UseItem(Item.Type type)
    {
        UseItem((int)type);
    }

    /// <summary>
    /// id is cast to Item.Type, so it must be 0 to 4 and match the inventory order. Nothing is used
    /// with no stock, while frozen or while reloading. A case that returns early consumes nothing.
    /// </summary>
    public void UseItem(int id)
    {
        Item.Type type = (Item.Type)id;
        if (Inventory.Instance[type].Amount <= 0) return;
        if(FreezeMove > 0 || timeReloadAttack > 0) return;
        switch (type)
        {
            case Item.Type.Sur:
                // The thrown items add two checks: nothing can be thrown while invisible or before
                // the game has started.
                if(TimeInvisibleRemaining > 0 || FreezeMove > 0 || timeReloadAttack > 0 || !Base.startedGame) return;
                if (Inventory.Instance[Item.Type.Sur].Amount <= 0) return;

                // The star spawns one unit to the right of SpawnSur, whichever way the hero faces.
                Instantiate(Inventory.Instance[type].prefab, new Vector2(SpawnSur.position.x + 1, SpawnSur.position.y), Quaternion.identity);
                timeReloadAttack = Constants.TIME_RELOAD_ATTACK;

                Music.Instance.SurSound();
                break;
            case Item.Type.Kun:
                if(TimeInvisibleRemaining > 0 || FreezeMove > 0 || timeReloadAttack > 0 || !Base.startedGame) return;
                if (Inventory.Instance[Item.Type.Kun].Amount <= 0) return;

                // The aim follows the last movement direction, which starts at (0, 1).
                Vector2 v = new Vector2(CurrentHero.Info.deltaMovement.x, CurrentHero.Info.deltaMovement.y);
                v.Normalize();
                float x = v.x, y = v.y;

                // Five kunai fan out. For k from 0 to 4, the angle is (-1)^k * ((k + 1) / 2) * 45
                // degrees with integer division, which gives 0, -45, +45, -90 and +90 degrees.
                for(int k = 0; k < 5; k++){
                    GameObject Kun = Instantiate(Inventory.Instance[type].prefab, Vector3.zero, Quaternion.identity);
                    // Rotates (x, y) by that angle with the 2D rotation formula.
                    float xa = x * Mathf.Cos((float)Math.Pow(-1, k) * ((k + 1) / 2) * Mathf.PI / 4f) - y * Mathf.Sin((float)Math.Pow(-1, k) * ((k + 1) / 2) * Mathf.PI / 4f);
                    float ya = y * Mathf.Cos((float)Math.Pow(-1, k) * ((k + 1) / 2) * Mathf.PI / 4f) + x * Mathf.Sin((float)Math.Pow(-1, k) * ((k + 1) / 2) * Mathf.PI / 4f);

                    Debug.Log(Constants.RADIUS_SPAWN_KUNAI);

                    // LookAt turns toward the direction, its x Euler angle is read back, and that
                    // angle is reapplied as a z rotation. For leftward shots it is flipped by 180
                    // degrees.
                    Kun.transform.LookAt(new Vector3(xa, ya, 0));
                    Kun.transform.position = NinjaPoint.Instance.transform.position;
                    float angle = Kun.transform.rotation.eulerAngles.x;
                    Kun.transform.rotation = Quaternion.identity;

                    if(xa > 0) Kun.transform.Rotate(0, 0, -angle);
                    else Kun.transform.Rotate(0, 0, 180 + angle);

                    // Places the kunai RADIUS_SPAWN_KUNAI units out from NinjaPoint along its
                    // direction.
                    Kun.transform.position += new Vector3(Constants.RADIUS_SPAWN_KUNAI * xa, Constants.RADIUS_SPAWN_KUNAI * ya);

                    Kun.GetComponent<Rigidbody2D>().AddForce(new Vector2(xa, ya) * CurrentHero.Info.kunSpeed);
                }

                timeReloadAttack = Constants.TIME_RELOAD_ATTACK;

                Music.Instance.KunSound();
                break;
            case Item.Type.Red:
                // No extra check applies, and AddHealth clamps the gain to HealthMax.
                AddHealth(CurrentHero.Info.RedHp);
                Music.Instance.PotionSound();
                break;
            case Item.Type.Green:
                // Green and Blue are refused while either timed effect is running, so only one of
                // them can be active at a time.
                if(TimeInvisibleRemaining > 0 || TimeSpeedRemaining > 0) return;
                TransparentForChilds(transform, 0.5f);
                // The effect lasts 3 seconds plus BlueDuration.
                SetInvisible(3 + CurrentHero.Info.BlueDuration);
                Enemy.EnemiesStop();
                Music.Instance.PotionSound();
                break;
            case Item.Type.Blue:
                if(TimeInvisibleRemaining > 0 || TimeSpeedRemaining > 0) return;
                // For example, BlueFactor 2 and BlueDuration 1 give a factor of 1.1 + 2/20 = 1.2
                // for 4 seconds.
                SetSpeed(1.1f + CurrentHero.Info.BlueFactor / 20f, 3 + CurrentHero.Info.BlueDuration);
                Music.Instance.PotionSound();
                break;
        }
        // Each case that reaches this point takes one item from stock and starts the shared
        // reload, replacing any value the case set.
        Inventory.Instance[id].AddAmount(-1);
        timeReloadAttack = Constants.TIME_RELOAD_ATTACK;
        StartCoroutine(DecreaseTimeReloadAttack());
    }
}
