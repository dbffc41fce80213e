using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Sets the day's clock and starts a new day when today's date differs from the day the game was
/// last entered.
/// </summary>
public class Web : MonoBehaviour
{
    /// <summary>
    /// Base's clock is the time of day, set before the save loads in Files.Start.
    /// </summary>
    void Awake()
    {
        GetComponent<Base>().secondsNow = GetComponent<Base>().TimeToSeconds(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// All of the work comes before the first yield, so Base can step it by hand.
    /// </summary>
    public IEnumerator Start()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (Base.Instance.currentDate != today)
        {
            Base.Instance.currentDate = today;
            Files.SaveValueIni(Files.SaveField.lastEnterDate);
            Base.Instance.ResetDay();
        }
        yield break;
    }
}
