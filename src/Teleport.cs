/*
 * Moves the player between the objects named Teleport1 and Teleport2 when it enters either
 * trigger. The hero's onTeleport value acts as a lock: 0 allows a jump and nonzero blocks it.
 * After a jump it is left at 1, and leaving a trigger resets it to 0.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Landing inside the other teleport fires its trigger too, and this nonzero check
            // stops an immediate jump back.
            if (Hero.CurrentHero.onTeleport != 0)
            {
                return;
            }
            Hero.CurrentHero.onTeleport = 2;
            Hero.CurrentHero.heroCollider.enabled = false;
            if (this.gameObject.name == "Teleport1")
            {
                Hero.CurrentHero.transform.position = GameObject.Find("Teleport2").transform.position;
            }
            else if (this.gameObject.name == "Teleport2")
            {
                Hero.CurrentHero.transform.position = GameObject.Find("Teleport1").transform.position;
            }
            Hero.CurrentHero.heroCollider.enabled = true;
            Hero.CurrentHero.onTeleport = 1;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (Hero.CurrentHero.onTeleport == 1)
            {
                Hero.CurrentHero.onTeleport = 0;
            }
        }
    }
}
