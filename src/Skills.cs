/*
 * Sells one-time hero skills. BuySkill checks the price in Constants.SKILLS_COSTS, sets the
 * matching flag in the hero's info, saves it, deducts the money and calls RefreshSkills, which
 * disables the buttons of skills already owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skills : MonoBehaviour
{
    public Hero Hero;
    public GameObject[] SkillsButtons;

    public void BuySkill(int id)
    {
        // When the hero has too little money, the Extra menu opens instead of the purchase going
        // through.
        if (Constants.SKILLS_COSTS[id] > Hero.CurrentHero.Info.Money)
        {
            UI.Instance.ShowMenu(UI.Menu.Extra);
            return;
        }
        switch (id)
        {
            case 0:
                Hero.CurrentHero.Info.kunDistance = true;
                break;
            case 1:
                Hero.CurrentHero.Info.kunPotion = true;
                break;
            case 2:
                Hero.CurrentHero.Info.surDouble = true;
                break;
            case 3:
                Hero.CurrentHero.Info.livesUnlim = true;
                break;
        }
        // Cases 0 to 3 follow kunDistance, kunPotion, surDouble and livesUnlim in SaveField.
        Files.SaveValueIni(Files.SaveField.kunDistance + id);

        Hero.GetComponent<Hero>().AddMoney(-Constants.SKILLS_COSTS[id]);
        RefreshSkills();
    }

    /// <summary>
    /// Buttons are only disabled here and never re-enabled, and SkillsButtons indices must match
    /// the ids 0 to 3 used in BuySkill.
    /// </summary>
    public void RefreshSkills()
    {
        if (Hero.CurrentHero.Info.kunDistance)
        {
            SkillsButtons[0].GetComponent<Button>().interactable = false;
        }

        if (Hero.CurrentHero.Info.kunPotion)
        {
            SkillsButtons[1].GetComponent<Button>().interactable = false;
        }

        if (Hero.CurrentHero.Info.surDouble)
        {
            SkillsButtons[2].GetComponent<Button>().interactable = false;
        }

        if (Hero.CurrentHero.Info.livesUnlim)
        {
            SkillsButtons[3].GetComponent<Button>().interactable = false;
        }
    }
}
