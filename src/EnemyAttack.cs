/*
 * Placed under an enemy, this trigger starts the parent's attack while the player stays in reach.
 * It then takes one hero health every TIME_ANIMATION_ENEMY_ATTACK seconds for as long as
 * TriggerAttack holds.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
    private bool isNeedToDamage = false;
    private float timeToDamage = 0;

    void Update() {
        if (transform.parent.GetComponent<Enemy>().isDead) return;
        timeToDamage -= Time.deltaTime;
        // Enemy.EnemiesStop can also clear TriggerAttack, which ends the damage here too.
        if (transform.parent.GetComponent<Enemy>().TriggerAttack && timeToDamage <= 0) {
            Hero.CurrentHero.AddHealth(-1);
            timeToDamage = Constants.TIME_ANIMATION_ENEMY_ATTACK;
        }
    }

    void OnTriggerStay2D(Collider2D other) {
        if (transform.parent.GetComponent<Enemy>().isDead) return;
        if (other.gameObject.tag == "Player") {
            if (Hero.CurrentHero.TimeInvisibleRemaining > 0) return;
            // Once the animator is in the attack state, the player staying in reach no longer
            // resets the timer; before that, each contact pushes the first hit back to 0.5 s away.
            if (Animator.StringToHash("Base Layer.attack") == transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash) return;
            timeToDamage = Constants.TIME_ANIMATION_ENEMY_ATTACK;
            transform.parent.GetComponent<Enemy>().TriggerAttack = true;
            transform.parent.GetComponent<Animator>().SetBool("walk", false);
            transform.parent.GetComponent<Animator>().SetBool("attack", true);
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        // Leaving the reach ends the attack: the reverse of what OnTriggerStay2D sets.
        if (transform.parent.GetComponent<Enemy>().isDead) return;
        if (other.gameObject.tag == "Player") {
            transform.parent.GetComponent<Enemy>().TriggerAttack = false;
            transform.parent.GetComponent<Animator>().SetBool("attack", false);
            transform.parent.GetComponent<Animator>().SetBool("walk", true);
        }
    }
}
