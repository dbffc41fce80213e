/*
 * Button handlers for in-app purchases. Each buys a product id through Store.Buy and, only when
 * that returns true, adds coins to the current hero's saved balance or hides the banner.
 */
using UnityEngine;
using Billing;

public class IAP : MonoBehaviour
{
    public void BuyCoins100()
    {
        if (Store.Buy("coins100")) Hero.CurrentHero.AddMoney(100);
    }

    public void BuyCoins500()
    {
        if (Store.Buy("coins500")) Hero.CurrentHero.AddMoney(500);
    }
    
    public void BuyCoins1000()
    {
        if (Store.Buy("coins1000")) Hero.CurrentHero.AddMoney(1000);
    }

    public void BuyAds()
    {
        if (Store.Buy("noads")) AdmobUnity.HideBanner();
    }
}
