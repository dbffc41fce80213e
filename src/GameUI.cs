using UnityEngine.UI;

/// <summary>
/// Writes the hero's coins and lives into the texts that show them.
/// </summary>
public static class GameUI
{
    /// <summary>
    /// The coins shown include those collected in the current level.
    /// </summary>
    public static void RefreshCoinsAmount()
    {
        Base.Instance.UICoins.GetComponent<Text>().text = (Hero.CurrentHero.Info.Money + Hero.CurrentHero.Info.MoneyBuf).ToString();
    }

    public static void RefreshLivesAmount()
    {
        string lives = Hero.CurrentHero.Info.Lives.ToString();
        Base.Instance.LivesMenu.GetComponent<Text>().text = lives;
        UI.Instance.menus[(int)UI.Menu.GUI].transform.Find("TopGUI").Find("Life").GetComponent<Text>().text = lives;
    }
}
