/*
 * Static helpers fade a SpriteRenderer or UI Graphic between two colours over a duration, running
 * the coroutine on the shared Instance, which must exist before they are called. After the fade,
 * the coroutine waits out an optional pause. It can then fade back, and finally invokes a
 * callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Technical : MonoBehaviour 
{
    public delegate void AnimationEndEvent();

    public static Technical Instance { get; private set; }

    void Awake()
    {
        // A destroyed Instance tests false, so a later object can take its place.
        if (!Instance)
        {
            Instance = this;
        }
    }

    // Смена цвета sprite
    public static void ChangeColor(SpriteRenderer component, Color colorStart, Color colorFinish, float time = 1f, bool isReturnColor = false, float pause = 0f, AnimationEndEvent eventEnd = null)
    {
        // The graphic argument is null, so SmoothColor colours the sprite.
        Instance.StartCoroutine(Technical.SmoothColor<Image>(null, component, colorStart, colorFinish, time, isReturnColor, pause, eventEnd));
    }

    // Смена цвета имаге
    public static void ChangeColor<T>(T component, Color colorStart, Color colorFinish, float time = 1f, bool isReturnColor = false, float pause = 0f, AnimationEndEvent eventEnd = null) where T : Graphic
    {
        Instance.StartCoroutine(Technical.SmoothColor<T>(component, null, colorStart, colorFinish, time, isReturnColor, pause, eventEnd));
    }

    // Плавная смена цвета
    static IEnumerator SmoothColor<T>(T graphic, SpriteRenderer sprite, Color colorStart, Color colorFinish, float time, bool isReturnColor = false, float pause = 0f, AnimationEndEvent eventEnd = null) where T : Graphic
    {
        float rate = 0.0f;
        float currentTime = 0f;
        while (currentTime <= time)
        {
            currentTime += Time.deltaTime;
            // rate is the elapsed fraction of time: with time 1 and 0.02 s frames it grows by 0.02
            // per frame. The last step may pass 1, which Color.Lerp clamps to colorFinish.
            rate += Time.deltaTime / time;

            // A null or destroyed Graphic tests false, so the sprite is coloured instead; with
            // neither left alive, the timing still runs to the end callback.
            if (graphic)
                graphic.color = Color.Lerp(colorStart, colorFinish, rate);
            else if (sprite)
                sprite.color = Color.Lerp(colorStart, colorFinish, rate);
            yield return null;
        }
        while (pause > 0)
        {
            pause -= Time.deltaTime;
            yield return null;
        }
        // The return leg is a new coroutine with isReturnColor false and no pause, so eventEnd
        // fires once, after the colour is back at colorStart.
        if (isReturnColor)
            Technical.Instance.StartCoroutine(Technical.SmoothColor<T>(graphic, sprite, colorFinish, colorStart, time, false, 0f, eventEnd));
        else
            if (eventEnd != null)
                eventEnd();
    }
}
