/*
 * Serializable data for one inventory slot: prefab, sprite, cost, UI widgets and an encoded
 * amount. AddAmount changes the stock, saves this slot under its type number, enables the use
 * button only when stock is above zero, and rewrites every amount label. SetAmount goes through
 * AddAmount(0) to get the same effects.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Item
{
    public string name;
    public GameObject prefab;
    public Sprite sprite;

    [SerializeField]
    public Type type;
    public enum Type
    {
        Sur, Kun, Red, Green, Blue
    }
    public string desription;

    private int _amountEnc;
    public int cost;

    [SerializeField] private Button itemUseButton;
    [SerializeField] private Text[] itemValueTexts;

    public Color ColorText;
    public Text itemCostText;

    /// <summary>
    /// Setting Amount directly only encodes the value, with no save and no UI update, unlike
    /// AddAmount.
    /// </summary>
    public int Amount{
        get => Enc.Code(_amountEnc);
        set => _amountEnc = Enc.Code(value);
    }

    public bool IsActive {
        get => itemUseButton.interactable;
        set => itemUseButton.interactable = value;
    }

    public void AddAmount(int amountAdded)
    {
        Amount += amountAdded;
        Files.SaveInventoryIni((int)type);

        itemUseButton.interactable = Amount > 0;
        RefreshAmountOutput();
    }

    public void SetAmount(int amountSeted)
    {
        Amount = amountSeted;
        AddAmount(0);
    }

    void RefreshAmountOutput()
    {
        foreach(Text text in itemValueTexts)
            text.text = Amount.ToString();
    }
}
