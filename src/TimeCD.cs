using System;
using UnityEngine;

/// <summary>
/// A cooldown counted in days, its end saved in PlayerPrefs "TimeCD"; while it runs the rating
/// prompt is not offered.
/// </summary>
public class TimeCD : MonoBehaviour
{
    public static TimeCD current;

    private void Awake()
    {
        current = this;
    }

    public void OpenTimeCD(int days)
    {
        PlayerPrefs.SetString("TimeCD", DateTime.Now.AddDays(days).Ticks.ToString());
    }

    public bool IsRunning
    {
        get { return DateTime.Now.Ticks < long.Parse(PlayerPrefs.GetString("TimeCD", "0")); }
    }
}
