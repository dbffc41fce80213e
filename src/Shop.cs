/*
 * Runs the shop screen. ChooseItem shows an inventory item's sprite and description and remembers
 * its id, and BuyItem then buys one unit of that item. ShowAdForFree requests an ad, naming the
 * placement by button index 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    private const int ID_CENTER_BUTTON_SHOP = 2;

    public static Shop Instance { get; private set; }

    public Text descriptionText;
    [SerializeField]
    private Image itemImage;
    [SerializeField]
    private Image itemImageBackground;

    public GameObject buttonFreeRed;
    public GameObject buttonFreeChest;
    public GameObject buttonFreeLives;
    private int idCurrentItem;
    private Color colorItem;
    private Color colorNewItem;
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void ChooseItem(int idItem)
    {
        itemImage.sprite = Inventory.Instance[idItem].sprite;
        descriptionText.text = Inventory.Instance[idItem].desription;
        idCurrentItem = idItem;
    }

    /// <summary>
    /// Until ChooseItem is called, idCurrentItem is 0, so item 0 is bought. A purchase is refused
    /// when money is below cost or the stack already holds 99. With a cost of 20 and 25 money, one
    /// unit is added and money drops to 5.
    /// </summary>
    public void BuyItem()
    {
        var cost = Inventory.Instance[idCurrentItem].cost;
        if (Hero.CurrentHero.Info.Money < cost) return;
        if (Inventory.Instance[idCurrentItem].Amount >= 99) return;
        Inventory.Instance[idCurrentItem].AddAmount(1);
        Hero.CurrentHero.AddMoney(-cost);
    }

    public void ShowAdForFree(int item)
    {
        Debug.Log("ShowAdForeFree " + item);
        switch (item)
        {
            case 0:
                AdManager.ShowAd(item, "potionRed");
                break;
            case 1:
                AdManager.ShowAd(item, "gemChest");
                break;
            case 2:
                AdManager.ShowAd(item, "lives5");
                break;
        }
    }
}
