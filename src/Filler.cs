using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One coloured part of a ProgressBar; its width is its value's share of the bar's range.
/// </summary>
public class Filler : MonoBehaviour
{
    public float value;
    public Image image;
    public RectTransform rect;
    public ProgressBar barParent;

    public void SetValue(float value)
    {
        this.value = value;
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, barParent.background.rect.width * value / (barParent.valueMax - barParent.valueMin));
        barParent.valueText.text = barParent.StringOutput;
    }
}
