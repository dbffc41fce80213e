using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts a new day when today's date differs from the day the game was last entered.
/// </summary>
public class Web : MonoBehaviour
{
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
