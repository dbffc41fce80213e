/*
 * Wakes the parent Enemy while the player stays inside this child trigger, unless the hero is
 * invisible. It sets TriggerMove once, starts the path-update coroutine, and starts walking unless
 * the attack state is playing.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
	private void OnTriggerStay2D(Collider2D other)
	{
		if (!base.transform.parent.GetComponent<Enemy>().TriggerMove && other.gameObject.tag == "Player")
		{
			if (Hero.CurrentHero.TimeInvisibleRemaining > 0f)
			{
				return;
			}
			base.transform.parent.GetComponent<Enemy>().TriggerMove = true;
			base.transform.parent.GetComponent<Enemy>().StartCoroutine(base.transform.parent.GetComponent<Enemy>().UpdatingPathToHero());
			if (Animator.StringToHash("Base Layer.attack") != base.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash)
			{
				base.transform.parent.GetComponent<Animator>().SetBool("walk", true);
			}
		}
	}
}
