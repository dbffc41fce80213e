/*
 * Builds a segmented bar. Awake creates one Filler per entry in fillersColors and chains each
 * segment to the end of the previous one. Value and StringOutput sum the segments, and each filler
 * points back to this bar through barParent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public RectTransform background;
    /// <summary>
    /// Hidden in the Inspector because Awake resizes and fills it, so after Awake its length equals
    /// fillersColors.Length.
    /// </summary>
    [HideInInspector] public Filler[] fillers;
    public Color[] fillersColors;
    public Text valueText;
    public Sprite fillerSpriteDefault;
    public bool isMaxShowed, isFillersValuesShowed;
    public float valueMax, valueMin;
    public GameObject fillerPrefab;

    public float Value
    {
        get
        {
            var val = 0f;
            foreach (var t in fillers) val += t.value;
            return val;
        }
    }

    public string StringOutput
    {
        get
        {
            var val = 0f;
            foreach (var t in fillers) val += t.value;
            // With isMaxShowed set, a total of 30 and a valueMax of 100 give "30/100"; otherwise
            // the result is just "30".
            return isMaxShowed ? val + "/" + valueMax : val.ToString();
        }
    }

    public void SetValue(int id, float value)
    {
        fillers[id].SetValue(value);
    }

    private void Awake()
    {
        System.Array.Resize(ref fillers, fillersColors.Length);
        for (var i = 0; i < fillers.Length; i++)
        {
            var newFiller = Instantiate(fillerPrefab);
            fillers[i] = newFiller.GetComponent<Filler>();
            // The first segment is parented to the background and later ones to the previous
            // segment's rect, so each later segment moves when an earlier one resizes.
            if (i == 0)
                newFiller.transform.parent = background.transform;
            else
                newFiller.transform.parent = fillers[i - 1].rect.transform;
            newFiller.transform.localScale = Vector3.one;
            fillers[i].image = newFiller.GetComponent<Image>();
            fillers[i].rect = newFiller.GetComponent<RectTransform>();
            fillers[i].image.sprite = fillerSpriteDefault;
            fillers[i].image.color = fillersColors[i];
            fillers[i].image.type = Image.Type.Sliced;
            fillers[i].barParent = this;
            fillers[i].rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, background.rect.height);
            // The first segment is shifted left by half the background width with a left pivot.
            // Each later segment is anchored at its parent's right edge, so segments run from left
            // to right.
            if (i == 0)
            {
                fillers[i].rect.pivot = new Vector2(0, 0.5f);
                fillers[i].rect.anchoredPosition = new Vector2(-background.rect.width / 2, 0);
            }
            else
            {
                fillers[i].rect.pivot = new Vector2(0, 0.5f);
                fillers[i].rect.anchorMin = new Vector2(1, 0.5f);
                fillers[i].rect.anchorMax = new Vector2(1, 0.5f);
                fillers[i].rect.anchoredPosition = Vector2.zero;
            }
        }
    }
}
