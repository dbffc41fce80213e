/*
 * A thrown blade that destroys itself after ten seconds or on most hits. isEnemyOwner decides whom
 * it damages: hero kunai damage enemies, with poison and pass-through when the hero's upgrades are
 * on, and enemy kunai damage the hero. Breakable walls take damage from kunai of either owner.
 */
using UnityEngine;

public class Kunai : MonoBehaviour
{
    public bool isEnemyOwner = false;
    public int Damage = 1;

    void Start()
    {
        Destroy(gameObject, 10);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 10){ // Слой Ground
            Destroy(gameObject);
        }

        if(other.gameObject.tag == "Enemy" && !isEnemyOwner){
            other.GetComponent<Collider2D>().gameObject.GetComponent<Enemy>().ApplyDamage(Damage);
            if(Hero.CurrentHero.Info.kunPotion)
                other.gameObject.GetComponent<Enemy>().ToPoison(Constants.KUNAI_POISON_DAMAGE, Constants.KUNAI_POISON_DURATION, Constants.KUNAI_POISON_INTERVAL);
            // With the kunDistance upgrade, the kunai passes through and can hit further enemies.
            if(!Hero.CurrentHero.Info.kunDistance)
                Destroy(gameObject);
        }
        if(other.gameObject.tag == "Player" && isEnemyOwner){
            // Enemy kunai use the same damage field as a negative health change.
            Hero.CurrentHero.AddHealth(-Damage);

            Destroy(gameObject);
        }
        if(other.gameObject.tag == "WallBreak"){
            other.GetComponent<Collider2D>().gameObject.GetComponent<WallBreak>().ApplyDamage(Damage);

            Destroy(gameObject);
        }

        // Destroy takes effect at the end of the frame, so this sound still plays after the
        // earlier Destroy call.
        if(other.gameObject.layer == 10){ // Слой Ground
            Music.Instance.WallSound();
        }
    }

    
}
