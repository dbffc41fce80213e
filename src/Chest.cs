/*
 * A chest shows coins on levels up to 15 and gems above that. When taken, it pays the matching
 * amount, plays the coin sound and becomes an empty chest with no collider.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
	public int type = 0;
	
	public void TakeChest() {
		switch (type) {
		case 1:
			Hero.CurrentHero.AddMoneyBuf(Constants.CHEST_GOLD, 2);
			break;
		case 2: 
			Hero.CurrentHero.AddMoneyBuf(Constants.CHEST_GEMS, 2);
			break;
		}

		Music.Instance.CoinsSound(2);

		// Resetting type, hiding both treasure models and disabling the collider leave the chest
		// empty, so it cannot be taken a second time.
		type = 0;
		this.transform.Find ("Model").gameObject.transform.Find ("Treasure_Gems").gameObject.SetActive(false);
		this.transform.Find ("Model").gameObject.transform.Find ("Treasure_Coins").gameObject.SetActive(false);
		this.GetComponent<Collider2D> ().enabled = false;
	}

    void Start() {
        // The level decides the reward: idLevel 15 gives coins (type 1), idLevel 16 gives gems
        // (type 2).
        if (Base.Instance.idLevel <= 15)
            type = 1;
        else
            type = 2;

        switch (type) {
            case 0:
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Gems").gameObject.SetActive(false);
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Coins").gameObject.SetActive(false);
                break;
            case 1:
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Gems").gameObject.SetActive(false);
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Coins").gameObject.SetActive(true);
                break;
            case 2:
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Gems").gameObject.SetActive(true);
                this.transform.Find("Model").gameObject.transform.Find("Treasure_Coins").gameObject.SetActive(false);
                break;
        }
    }
}
