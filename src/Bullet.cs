using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Star projectile; it rides on a spinning pivot so it circles the spawn point while it lives.
/// </summary>
public class Bullet : MonoBehaviour {
	public int damage = 1;
	private float Radius;
	private GameObject SurFix;
	private int spinAngle;

    void Start() {
		// A clone of the "SpawnSur" object is used as the pivot; the star becomes its child, so
		// rotating the pivot swings the star around.
		SurFix = Instantiate(GameObject.Find ("SpawnSur"), GameObject.FindGameObjectWithTag("Player").transform.position, Quaternion.identity);
		SurFix.transform.parent = NinjaPoint.Instance.transform;
		SurFix.transform.position = GameObject.Find ("SpawnSur").transform.position;
		this.gameObject.transform.parent = SurFix.transform;
        // The 0.25 offset from the pivot is the orbit radius. At zero the star would only spin in
        // place.
        this.gameObject.transform.position = new Vector2(this.gameObject.transform.position.x +0.25f, this.gameObject.transform.position.y);
        // The lifetime doubles from 0.8 s to 1.6 s when the upgrade is owned. The pivot goes with
        // the star, its child.
        if(Hero.CurrentHero.Info.surDouble == true)
            Destroy (SurFix, Constants.SUR_LIFE_TIME_UPGRADE);
        else
            Destroy (SurFix, Constants.SUR_LIFE_TIME_DEFAULT);
	}

    void Update() {
        SurFix.transform.Rotate (new Vector3 (0, 0, 1), 500 * Time.deltaTime);
		// spinAngle grows by 30 degrees per frame, so the spin speed depends on frame rate.
		spinAngle += 30;
		Quaternion angle = Quaternion.Euler(0,0,spinAngle);
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, angle, Time.deltaTime*50);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Enemy")
			other.GetComponent<Collider2D>().gameObject.GetComponent<Enemy>().ApplyDamage(damage);

		// Layer 10 is treated as wall for the hit sound.
		if(other.gameObject.layer == 10)
			Music.Instance.WallSound();
	}
}
