/*
 * Runs one enemy. Start scales speed by level and sets type and health from a character of the
 * object's name. Once Trigger is set, Update re-plans a path to the hero every second and walks
 * it, ticks poison and the post-hit invulnerability window, and flips the sprite after sustained
 * horizontal motion. Type 3 also fires a kunai fan on a timer. ApplyDamage, called externally and
 * by poison ticks, sets Trigger, so a hit wakes the enemy. ShotKun aims along last frame's step
 * stored in deltaMovementX/Y.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyOld : MonoBehaviour
{
	private void Start()
	{
		Speed = 1f;
		pathingTarget = Hero.CurrentHero.transform;
		// The level ranges don't overlap, so at most one multiplier applies; levels below 6 or
		// above 20 keep speed 1.
		if (Base.Instance.idLevel >= 6 && Base.Instance.idLevel <= 10)
		{
			Speed *= 1.2f;
		}
		if (Base.Instance.idLevel >= 11 && Base.Instance.idLevel <= 15)
		{
			Speed *= 1.4f;
		}
		if (Base.Instance.idLevel >= 16 && Base.Instance.idLevel <= 20)
		{
			Speed *= 1.6f;
		}
		try
		{
			// Reads the ninth character of the name, so a name under nine characters throws; the
			// empty catch then leaves idEnemy and Health as serialized.
			switch (base.gameObject.name.Substring(8, 1))
			{
			case "2":
				this.idEnemy = 1;
				this.Health = 2;
				break;
			case "3":
				this.idEnemy = 2;
				this.Health = 3;
				break;
			case "4":
				this.idEnemy = 3;
				this.Health = 4;
				break;
			// Health is left unchanged here, only the type is reset.
			default:
				this.idEnemy = 0;
				break;
			}
		}
		catch
		{
		}
	}

	private void Update()
	{
		if (this.Dead)
		{
			return;
		}
		if (!this.Trigger)
		{
			return;
		}
		// The pre-move position is captured so the deltas computed at the end measure this frame's
		// step.
		this.latestMovementX = base.transform.position.x;
		this.latestMovementY = base.transform.position.y;
		if (this.idEnemy == 3)
		{
			this.timeToShotSkeleton4 -= Time.deltaTime;
			if (this.timeToShotSkeleton4 <= 0f)
			{
				this.ShotKun();
				this.timeToShotSkeleton4 = Constants.TIME_TO_SHOT_SKELETON_4;
			}
		}
		if (this.defence > 0f)
		{
			this.defence -= Time.deltaTime;
		}
		// Pause counts down and the path is recomputed when it reaches zero, then reset to one
		// second.
		this.Pause -= Time.deltaTime;
		if (this.Pause <= 0f)
		{
			this.path = NavMesh2D.GetSmoothedPath(base.transform.position, this.pathingTarget.position);
			this.Pause = 1f;
		}
		if (this.path != null && this.path.Count != 0)
		{
			base.transform.position = Vector2.MoveTowards(base.transform.position, this.path[0], 2f * this.Speed * Time.deltaTime);
			// A waypoint is dropped within 0.01 units, making the next one the target.
			if (Vector2.Distance(base.transform.position, this.path[0]) < 0.01f)
			{
				this.path.RemoveAt(0);
			}
		}
		if (this.poisonDuration > 0f)
		{
			this.poisonDuration -= Time.deltaTime;
			this.poisonTimeToDamage -= Time.deltaTime;
			if (this.poisonTimeToDamage <= 0f)
			{
				this.poisonTimeToDamage = this.poisonInterval;
				this.ApplyDamage(this.poisonDamage);
			}
		}
		// xSteps counts consecutive frames moving one way, positive right and negative left; a
		// reversal restarts it at ±1, and the flip happens only once it reaches the constant. A
		// frame with no x change leaves it untouched.
		if (base.transform.position.x > this.latestMovementX)
		{
			if (this.xSteps <= 0)
			{
				this.xSteps = 1;
			}
			else
			{
				this.xSteps++;
				if (this.xSteps >= Constants.DEFAULT_FRAMES_FOR_TURNING_ENEMY)
				{
					base.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
				}
			}
		}
		if (base.transform.position.x < this.latestMovementX)
		{
			if (this.xSteps >= 0)
			{
				this.xSteps = -1;
			}
			else
			{
				this.xSteps--;
				if (this.xSteps <= -Constants.DEFAULT_FRAMES_FOR_TURNING_ENEMY)
				{
					base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
		this.deltaMovementX = base.transform.position.x - this.latestMovementX;
		this.deltaMovementY = base.transform.position.y - this.latestMovementY;
	}

	public void ApplyDamage(int damage)
	{
		// defence is a 0.15 s window after a hit in which all damage, poison ticks included, is
		// ignored.
		if (this.defence > 0f)
		{
			return;
		}
		this.Health -= damage;
		if (this.Health <= 0)
		{
			this.Dead = true;
			base.GetComponent<Animator>().SetFloat("deathType", UnityEngine.Random.Range(0f, 1f));
			// The reward is indexed by idEnemy.
			Hero.CurrentHero.AddMoneyBuf(Constants.REWARDS_ENEMIES[this.idEnemy], -1);
			base.GetComponent<Animator>().SetBool("death", true);
			base.GetComponent<Collider2D>().enabled = false;
			if (base.name == "DarkKnight1")
			{
				GameObject.Find("Teleport").GetComponent<BoxCollider2D>().enabled = true;
				GameObject.Find("Teleport").GetComponent<SpriteRenderer>().enabled = true;
			}
			// Destruction is delayed ten seconds; Dead already stops Update.
			UnityEngine.Object.Destroy(base.gameObject, 10f);
			return;
		}
		base.GetComponent<Animator>().SetBool("hit", true);
		this.Trigger = true;
		base.GetComponent<Animator>().SetBool("walk", true);
		this.defence = 0.15f;
	}

	public void toPoison(int Damage, float duration, float interval)
	{
		this.isPoisoned = true;
		this.poisonDamage = Damage;
		// The first poison tick comes one full interval after poisoning.
		this.poisonTimeToDamage = (this.poisonInterval = interval);
		this.poisonDuration = duration;
	}

	private void ShotKun()
	{
		// If the enemy didn't move last frame, length is zero and 0/0 gives NaN, so no volley is
		// fired.
		float length = (float)Math.Sqrt(Math.Pow(this.deltaMovementX, 2.0) + Math.Pow(this.deltaMovementY, 2.0));
		float cosAlpha = this.deltaMovementX / length;
		float sinAlpha = this.deltaMovementY / length;
		if (float.IsNaN(sinAlpha) || float.IsNaN(cosAlpha))
		{
			return;
		}
		// Offsets by i: (i+1)/2 gives 0,1,1,2,2 and (-1)^i alternates sign, so i=0..4 yield 0°,
		// -45°, +45°, -90°, +90° around the movement direction.
		for (int i = 0; i < 5; i++)
		{
			GameObject knife = UnityEngine.Object.Instantiate<GameObject>(this.prefabEnemyKunai, Vector3.zero, Quaternion.identity);
			float cos = cosAlpha * Mathf.Cos((float)Math.Pow(-1.0, i) * ((i + 1) / 2) * Mathf.PI / 4f) - sinAlpha * Mathf.Sin((float)Math.Pow(-1.0, i) * ((i + 1) / 2) * Mathf.PI / 4f);
			float sin = sinAlpha * Mathf.Cos((float)Math.Pow(-1.0, i) * ((i + 1) / 2) * Mathf.PI / 4f) + cosAlpha * Mathf.Sin((float)Math.Pow(-1.0, i) * ((i + 1) / 2) * Mathf.PI / 4f);
			knife.transform.LookAt(new Vector3(cos, sin, 0f));
			knife.transform.position = base.transform.position;
			// LookAt's x Euler angle is reused as a z rotation, negated or offset by 180°
			// depending on whether the shot points right or left.
			float angle = knife.transform.rotation.eulerAngles.x;
			knife.transform.rotation = Quaternion.identity;
			if (cos > 0f)
			{
				knife.transform.Rotate(0f, 0f, -angle);
			}
			else
			{
				knife.transform.Rotate(0f, 0f, 180f + angle);
			}
			// Each kunai starts RADIUS_SPAWN_KUNAI along its direction and is pushed the same way.
			knife.transform.position += new Vector3(Constants.RADIUS_SPAWN_KUNAI * cos, Constants.RADIUS_SPAWN_KUNAI * sin);
			knife.GetComponent<Rigidbody2D>().AddForce(new Vector2(cos, sin) * Constants.SPEED_KUN_ENEMY);
		}
		Music.Instance.KunSound();
	}

	[SerializeField]
	private byte idEnemy;

	public float Speed = 1f;

	public int Health = 1;

	public int Cost = 1;

	public float Pause;

	public float timeToShotSkeleton4;

	public int Damage;

	public bool Trigger;

	public bool Dead;

	private float defence;

	private bool isPoisoned;

	private int poisonDamage;

	private float poisonInterval;

	private float poisonDuration;

	private float poisonTimeToDamage;

	private int xSteps;

	public float deltaMovementX;

	public float deltaMovementY;

	public float latestMovementX;

	public float latestMovementY;

	public GameObject prefabEnemyKunai;

	public Transform pathingTarget;

	private List<Vector2> path;
}
