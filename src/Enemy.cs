/*
 * Runs one enemy. Start scales speed by level and picks the enemy's type from its name. Update
 * moves it along a waypoint path toward the hero, ticks poison, flips the sprite and lets the
 * fourth type fire kunai fans. ApplyDamage handles hits, brief invulnerability, death and the
 * reward, and the static enemies list lets EnemiesStop halt every living enemy at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {

    // 0 - Knight1 (default)
    // 1 - Knight2
    // 2 - Knight3
    // 3 - Knight4
    [SerializeField]
    private byte idEnemy = 0;

    /// <summary>
    /// Shared list of every enemy for EnemiesStop. Entries are added in Awake and removed on death
    /// or when the enemy is destroyed, as a scene change does.
    /// </summary>
    private static List<Enemy> enemies = new List<Enemy>();

    private Animator animator;

    public float Pause;
    public float Speed = 1f;
    public int Health = 1;
    public int Cost = 1;
    public float timeToShotSkeleton4 = 0;
    public GameObject prefabEnemyKunai;

    /// <summary>
    /// Seconds of invulnerability left after a non-lethal hit; ApplyDamage ignores damage while
    /// this is above zero.
    /// </summary>
    private float defence;
    //для скелетона-4
    public bool isCanShootSur = false;
    public bool isCanShootKun = false;
    //для яда
    private bool isPoisoned = false;
    private int poisonDamage = 0;
    private float poisonInterval = 0;
    private float poisonDuration = 0;
    private float poisonTimeToDamage = 0;

    //Для поворота спрайта на 180 градусов
    private int xSteps = 0;
    public float deltaMovementX, deltaMovementY;
    public float latestMovementX, latestMovementY;

    public Transform pathingTarget;
    public int Damage;
    private List<Vector2> path;
    public bool TriggerMove = false;
    public bool TriggerAttack = false;
    public bool isDead = false;

    void Awake() {
        animator = GetComponent<Animator>();
        enemies.Add(this);
    }

    void OnDestroy() {
        enemies.Remove(this);
    }

    void Start() {
        // Example: Speed 1 on level 12 becomes 1.4; levels up to 5 keep the base speed.
        if (Base.Instance.idLevel >= 6 && Base.Instance.idLevel <= 10) Speed *= 1.2f;
        if (Base.Instance.idLevel >= 11 && Base.Instance.idLevel <= 15) Speed *= 1.4f;
        if (Base.Instance.idLevel >= 16 && Base.Instance.idLevel <= 20) Speed *= 1.6f;

        try {
            // The ninth character of the object name sets the type; for example, '3' gives idEnemy
            // 2 with 3 health. A name shorter than nine characters throws, the catch swallows the
            // exception, and the inspector values stay.
            switch(this.name.Substring(8, 1)) {
                case "2":
                    idEnemy = 1;
                    Health = 2;
                    break;
                case "3":
                    idEnemy = 2;
                    Health = 3;
                    break;
                case "4":
                    idEnemy = 3;
                    Health = 4;
                    isCanShootKun = true;
                    break;
                default:
                    idEnemy = 0;
                    break;
            }
        }
        catch {
            // ignored
        }

        // Until this delay passes, pathingTarget is null, so UpdatingPathToHero builds no path.
        StartCoroutine(InitializePathTarget(0.05f));
    }

    private IEnumerator InitializePathTarget(float time) {
        yield return new WaitForSeconds(time);
        pathingTarget = Hero.CurrentHero.transform;
    }

    void Update() {
        if (isDead || !TriggerMove) return;
        latestMovementX = this.transform.position.x;
        latestMovementY = this.transform.position.y;
        // The timer starts at 0, so the first fan fires on the first moving frame and then every
        // TIME_TO_SHOT_SKELETON_4 seconds.
        if (isCanShootKun) {
            timeToShotSkeleton4 -= Time.deltaTime;
            if (timeToShotSkeleton4 <= 0) {
                ShotKun();
                timeToShotSkeleton4 = Constants.TIME_TO_SHOT_SKELETON_4;
            }
        }

        if (path != null && path.Count != 0) {
            // Moves at 2·Speed units per second toward the first waypoint and drops that waypoint
            // once within 0.01 units, so the path is used up front to back.
            this.transform.position = Vector2.MoveTowards(this.transform.position, path[0], 2 * Speed * Time.deltaTime);
            if (Vector2.Distance(this.transform.position, path[0]) < 0.01f) {
                path.RemoveAt(0);
            }
        }

        // Example: duration 11 and interval 5 deal damage at 5 s and 10 s, then stop at 11 s.
        // Ticks run only while the enemy is moving, because of the early return at the top of
        // Update.
        if (this.poisonDuration > 0) {
            this.poisonDuration -= Time.deltaTime;
            this.poisonTimeToDamage -= Time.deltaTime;
            if (this.poisonTimeToDamage <= 0) {
                this.poisonTimeToDamage = this.poisonInterval;
                ApplyDamage(this.poisonDamage);
            }
        }

        // Frames without horizontal movement leave xSteps as it is. Example: six right-moving
        // frames take xSteps from 1 to 6, and the sixth sets the x scale to −1.
        if (this.transform.position.x > latestMovementX) {
            if (xSteps <= 0)
                xSteps = 1;
            else {
                xSteps++;
                if (xSteps >= Constants.DEFAULT_FRAMES_FOR_TURNING_ENEMY)
                    this.gameObject.transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        if (this.transform.position.x < latestMovementX) {
            if (xSteps >= 0)
                xSteps = -1;
            else {
                xSteps--;
                if (xSteps <= -Constants.DEFAULT_FRAMES_FOR_TURNING_ENEMY)
                    this.gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        deltaMovementX = this.transform.position.x - latestMovementX;
        deltaMovementY = this.transform.position.y - latestMovementY;
    }

    /// <summary>
    /// Pause counts down each frame; whenever it reaches zero, the path is rebuilt from NavMesh2D
    /// and Pause restarts at 1 s. The loop never ends by itself, so it runs until it is stopped or
    /// the object is destroyed.
    /// </summary>
    public IEnumerator UpdatingPathToHero() {
        while (true) {
            this.Pause -= Time.deltaTime;
            if (this.Pause <= 0f) {
                if (pathingTarget != null) {
                    this.path = NavMesh2D.GetSmoothedPath(this.transform.position, pathingTarget.position);
                }
                this.Pause = 1f;
            }
            yield return null;
        }
    }

    public void ApplyDamage(int damage) {
        if (defence > 0.0f) return;
        Health -= damage;
        if (this.Health <= 0) {
            // On death, deathType gets a random value from 0 to 1 for the animator and
            // REWARDS_ENEMIES[idEnemy] is paid. Colliders are switched off to stop further hits,
            // and the object is destroyed 10 s later.
            isDead = true;
            animator.SetFloat("deathType", Random.Range(0f, 1f));
            Hero.CurrentHero.AddMoneyBuf(Constants.REWARDS_ENEMIES[idEnemy], -1);
            animator.SetBool("death", true);
            this.GetComponent<Collider2D>().enabled = false;
            transform.Find("EnemyTrigger").GetComponent<EnemyTrigger>().enabled = false;
            if (this.name == "DarkKnight1") {
                GameObject.Find("Teleport").GetComponent<BoxCollider2D>().enabled = true;
                GameObject.Find("Teleport").GetComponent<SpriteRenderer>().enabled = true;
            }
            // Removing the enemy now keeps EnemiesStop off dead enemies; the later removal in
            // OnDestroy then finds nothing, which List.Remove allows.
            enemies.Remove(this);
            Destroy(this.gameObject, 10f);
        }
        else {
            animator.SetBool("hit", true);
            // A hit wakes the enemy: it starts moving and walking even if it was idle.
            TriggerMove = true;
            animator.SetBool("walk", true);
            defence = 0.15f;
            StartCoroutine(DefenceEnemy());
        }
    }

    private IEnumerator DefenceEnemy() {
        while (defence > 0.0f) {
            defence -= Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// A new poison replaces any running one rather than stacking, and its first tick comes one
    /// interval later.
    /// </summary>
    public void ToPoison(int Damage, float duration, float interval) {
        this.isPoisoned = true;
        this.poisonDamage = Damage;
        this.poisonTimeToDamage = this.poisonInterval = interval;
        this.poisonDuration = duration;
    }

    private void ShotKun() {
        // Normalises the last movement into a unit direction; an enemy that did not move gives
        // 0/0, which is NaN, and fires no shot.
        float cosAlpha = deltaMovementX / (float)System.Math.Sqrt(System.Math.Pow(deltaMovementX, 2) + System.Math.Pow(deltaMovementY, 2));
        float sinAlpha = deltaMovementY / (float)System.Math.Sqrt(System.Math.Pow(deltaMovementX, 2) + System.Math.Pow(deltaMovementY, 2));
        if(float.IsNaN(sinAlpha) || float.IsNaN(cosAlpha))
            return;
        for(int i = 0; i < 5; i++) {
            GameObject knife = Instantiate(prefabEnemyKunai, Vector3.zero, Quaternion.identity);
            float cos, sin;

            // Each kunai's direction is the movement direction rotated by (−1)^i·((i+1)/2)·45°,
            // with integer division, so i = 0 to 4 give 0°, −45°, +45°, −90° and +90°.
            cos = cosAlpha * Mathf.Cos((float)System.Math.Pow(-1, i) * ((i + 1) / 2) * Mathf.PI / 4) - sinAlpha * Mathf.Sin((float)System.Math.Pow(-1, i) * ((i + 1) / 2) * Mathf.PI / 4);
            sin = sinAlpha * Mathf.Cos((float)System.Math.Pow(-1, i) * ((i + 1) / 2) * Mathf.PI / 4) + cosAlpha * Mathf.Sin((float)System.Math.Pow(-1, i) * ((i + 1) / 2) * Mathf.PI / 4);
            // LookAt runs while the knife sits at the origin, so it faces along (cos, sin). Its x
            // euler angle then carries the direction's tilt, which is turned into a z rotation
            // below. For leftward shots 180° is added, because the tilt alone cannot tell left
            // from right.
            knife.transform.LookAt(new Vector3(cos, sin, 0));

            knife.transform.position = this.transform.position;

            float angle = knife.transform.rotation.eulerAngles.x;
            knife.transform.rotation = Quaternion.identity;

            if(cos > 0)
                knife.transform.Rotate(0, 0, -angle);
            else knife.transform.Rotate(0, 0, 180 + angle);

            knife.transform.position += new Vector3(Constants.RADIUS_SPAWN_KUNAI * cos, Constants.RADIUS_SPAWN_KUNAI * sin);
            knife.GetComponent<Rigidbody2D>().AddForce(new Vector2(cos, sin) * Constants.SPEED_KUN_ENEMY);
        }
        Music.Instance.KunSound();
    }

    /// <summary>
    /// Clears only the movement and attack flags and the walk animation; path-refresh coroutines
    /// keep running.
    /// </summary>
    public static void EnemiesStop() {
        foreach(var enemy in enemies) {
            enemy.TriggerMove = false;
            enemy.TriggerAttack = false;
            enemy.animator.SetBool("walk", false);
        }
    }
}
