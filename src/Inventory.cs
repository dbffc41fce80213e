/*
 * Holds the item slots as a singleton, indexed by number or by Item.Type, so the order of items
 * must match the enum. Awake keeps the first instance. Start selects the first item in the shop
 * and writes each item's cost into its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public Item[] items;

    public static Inventory Instance { get; private set; }
    public Item this [int id]{
        get => items[id];
        set => items[id] = value;
    }
    public Item this [Item.Type type]{
        get => items[(int)type];
        set => items[(int)type] = value;
    }

    void Awake()
    {
        if(!Instance)
            Instance = this;
    }

    void Start()
    {
        Shop.Instance.ChooseItem(0);

        foreach(Item item in items)
            item.itemCostText.text = item.cost.ToString();
    }
}
