/*
 * Starts the game on Home, checks the splash logo's fade, and checks that an old lastEnterDate in
 * the save resets the free red potion on the next start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheSaveOnHomeFadesTheSplashAndANewDayResets()
    {
        string save = Play.Start();
        Assert.Equal("menus: Home", Play.Menus);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, Inventory.Instance[Item.Type.Sur].Amount);
        Assert.Equal("Welcome, ninja!", Play.Text("Title"));
        Image logo = Play.Get<Image>("SplashLogo");
        Host.Wait(0.3f);
        Assert.True(logo.color.a > 0.9f);
        Host.Wait(3);
        Assert.False(logo.gameObject.activeSelf);

        // A used free potion stays used across a restart on the same day; only the old date makes
        // the next start grant it again.
        Hero.CurrentHero.isFreeRedPotion = false;
        Files.SaveValueIni(Files.SaveField.isFreeRedPotion);
        Play.Start(save);
        Assert.False(Hero.CurrentHero.isFreeRedPotion);
        Base.Instance.currentDate = "2000-01-01";
        Files.SaveValueIni(Files.SaveField.lastEnterDate);
        Play.Start(save);
        Assert.True(Hero.CurrentHero.isFreeRedPotion);
    }
}
