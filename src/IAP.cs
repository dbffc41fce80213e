using UnityEngine;

public class IAP : MonoBehaviour
{
    public void BuyCoins100()
    {

    }

    public void BuyCoins500()
    {

    }
    
    public void BuyCoins1000()
    {

    }

    public void BuyAds()
    {
        
    }
}
