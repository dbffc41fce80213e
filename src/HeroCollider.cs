/*
 * Reacts to the hero's trigger contacts by looking at the other object's tag or name. Pickups add
 * to the run's coin buffer or the inventory, scrolls set Scrolls flags, enemies are pointed at the
 * hero, and finish objects end the level. Pickups and the chest are handled before the
 * invisibility check, so an invisible hero still collects them. Enemy targeting, scrolls and
 * finishes are skipped while invisible.
 */
using UnityEngine;

public class HeroCollider : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Coin"){
            // Coins and gems go to MoneyBuf and become saved money only at the Finish.
            Hero.CurrentHero.AddMoneyBuf(1, 1);
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag == "Gem"){
            Hero.CurrentHero.AddMoneyBuf(Constants.GEM, 1);
            Destroy(other.gameObject);
        }
        
        if(other.gameObject.tag == "Potion"){
            // Reads the character at index 6 of the name, so potion names need at least seven
            // characters. Any other letter adds nothing, but the sound still plays and the object
            // is destroyed.
            switch(other.gameObject.name.Substring(6,1))
            {
                case "R":
                    Inventory.Instance[Item.Type.Red].AddAmount(1);
                    break;
                case "G":
                    Inventory.Instance[Item.Type.Green].AddAmount(1);
                    break;
                case "B":
                    Inventory.Instance[Item.Type.Blue].AddAmount(1);
                    break;
            }
            Music.Instance.TakePotionSound();
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag == "AmmoBox"){
            // The character at index 7 of the name picks the box size. Any other value still plays
            // the sound and destroys the box.
            if(other.name[7] == '1'){
                Inventory.Instance[Item.Type.Sur].AddAmount(Constants.AMMOBOX_1_SURS);
                Inventory.Instance[Item.Type.Kun].AddAmount(Constants.AMMOBOX_1_KUNS);
            }
            if(other.name[7] == '2'){
                Inventory.Instance[Item.Type.Sur].AddAmount(Constants.AMMOBOX_2_SURS);
                Inventory.Instance[Item.Type.Kun].AddAmount(Constants.AMMOBOX_2_KUNS);
            }
            Music.Instance.TakeAmmoSound();

            Destroy(other.gameObject);
        }

        if(other.gameObject.name == "Chest")
        {
            other.gameObject.GetComponent<Chest>().TakeChest();
        }

        if(Hero.CurrentHero.TimeInvisibleRemaining > 0) return;

        if(other.gameObject.tag == "Enemy")
        {
            Debug.Log("Иду на тебя!" + Hero.CurrentHero.Info.Money);
            // Makes the enemy path toward the hero.
            other.GetComponent<Enemy>().pathingTarget = Hero.CurrentHero.transform;
        }

        try{
            // Matches the name by prefix. A name shorter than the prefix throws in Substring, and
            // the empty catch skips it.
            if(other.gameObject.name.Substring(0, "ScrollHealth".Length) == "ScrollHealth") {
                switch(other.gameObject.name.Substring("ScrollHealth".Length, 1)){
                    case "1":
                        Scrolls.Health1 = true;
                        break;
                    case "2":
                        Scrolls.Health2 = true;
                        break;
                }
                // IsTaked marks a scroll as picked up on this level, so a death before the Finish
                // can take it back.
                Scrolls.IsTaked = true;
                Hero.CurrentHero.AddHealth(1);
                Music.Instance.TakeScrollSound();
                Destroy(other.gameObject);
            }
        }catch{}

        try{
            if(other.gameObject.name.Substring(0, "ScrollSwords".Length) == "ScrollSwords") {
                Scrolls.SwordsSpeed1 = true;
                Scrolls.IsTaked = true;
                Music.Instance.TakeScrollSound();
                Destroy(other.gameObject);
            }
        }catch{}

        // Disables both hero colliders, zeroes the joystick, pauses time and loads the boss scene.
        // MoneyBuf is left as it is.
        if(other.gameObject.name == "FinishToBoss1")
        {
            transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = false;
            Hero.CurrentHero.heroCollider.enabled = false;

            Music.Instance.StairsStepsSound();
            Base.Instance.Joystick.GetComponent<CnControls.SimpleJoystick>().AxisValuesToNull();
            Time.timeScale = 0;
            Base.isLoadedBossLevel = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelBoss1");
        }
        else if(other.gameObject.name == "Finish")
        {
            // Banks the run's coins before clearing the buffer. In the reverse order the coins
            // would be lost.
            Hero.CurrentHero.AddMoney(Hero.CurrentHero.Info.MoneyBuf);
            Hero.CurrentHero.SetMoneyBuf(0);

            transform.Find("Hip").GetComponent<CircleCollider2D>().enabled = false;
            Hero.CurrentHero.heroCollider.enabled = false;

            Music.Instance.StairsStepsSound();
            Time.timeScale = 0;
            // Saving the scroll flags makes scrolls from a finished level permanent. IsTaked is
            // cleared so a later death does not take them back.
            Files.SaveValueIni(Files.SaveField.scrollHealth1);
            Files.SaveValueIni(Files.SaveField.scrollHealth2);
            Files.SaveValueIni(Files.SaveField.scrollSwordsSpeed1);
            Scrolls.IsTaked = false;
            Base.Instance.Joystick.GetComponent<CnControls.SimpleJoystick>().AxisValuesToNull();

            // Below the last level, the next level unlocks if this was the highest open one, and
            // then starts at once. For example, finishing level 3 with ActiveLevels at 3 raises it
            // to 4. After the last level the home menu opens instead.
            if(Base.Instance.idLevel < Constants.LEVELS_COUNT) {
                if(Base.Instance.idLevel == Base.ActiveLevels) Base.ActiveLevels++;
                Base.Instance.StartGame(Base.Instance.idLevel + 1);

                AdmobUnity.ShowInterstitial();
            }
            else UI.Instance.ShowMenu(UI.Menu.Home);
        }
        
    }
}
