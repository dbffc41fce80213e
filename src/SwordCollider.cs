using UnityEngine;

/// <summary>
/// On the Sword object that HeroMovement turns on for each swing: hurts what the blade touches by
/// the hero's Damage.
/// </summary>
public class SwordCollider : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Enemy")
        {
            other.GetComponent<Enemy>().ApplyDamage((int)Hero.CurrentHero.Damage);
        }

        if(other.gameObject.tag == "WallBreak")
        {
            other.GetComponent<WallBreak>().ApplyDamage((int)Hero.CurrentHero.Damage);
        }
    }
}
