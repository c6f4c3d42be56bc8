/*
 * Holds the state of one owned armory item: its name, UI image and counter text, cost, an active
 * flag and the moment it deactivates. The constructor fills every field, and AmmoState and
 * SetStartTime overwrite the flag and the deactivation moment. Both readers compare DeactivateTime
 * with the local clock: GetTimeRemaining formats the remaining span as text, and GetPercentLeft
 * scales it against a 24-hour window.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class ArmoryItems
{
    //Each Owned Armory item will be created as a new class
    public string Name;
    public Image BackgroundImage;
    public Text Counter;

    public string CostInfo;
    public int Cost;
    public bool Active;
    /// <summary>
    /// This is the end moment, even though it is set through SetStartTime; both readers subtract
    /// DateTime.Now from it.
    /// </summary>
    public DateTime DeactivateTime;
    public float PercentageRemaining;

    public ArmoryItems(string iName,
                       bool iActive,
                       Image iBackgroundImage,
                       Text iCounter,
                       string iCostInfo,
                       DateTime iDeactivateTime,
                       float iPercentageRemaining,
                       int iCost)
    {

        Name = iName;
        Active = iActive;
        BackgroundImage = iBackgroundImage;
        Counter = iCounter;
        CostInfo = iCostInfo;
        DeactivateTime = iDeactivateTime;
        PercentageRemaining = iPercentageRemaining;
        Cost = iCost;
    }

    public void AmmoState(bool _active)
    {
        Active = _active;
    }

    public void SetStartTime(DateTime _startTime)
    {
        DeactivateTime = _startTime;
    }

    public string GetTimeRemaining()
    {
        string TimeToLastLeft = string.Empty;
        // The span is negative once the deadline has passed, and the method then returns an empty
        // string.
        TimeSpan t1 = DeactivateTime - DateTime.Now;
        if (t1.Ticks > 0)
        {
            //show time left greater than or equal to 1 hour
            if (t1.Hours > 0)
            {
                // Example: 1 h 5 min 9 s renders as "1 :5 :09"; the '#' placeholders print no
                // leading zero, while seconds always get two digits.
                TimeToLastLeft += t1.Hours.ToString("## ':'");
                TimeToLastLeft += t1.Minutes.ToString("## ':'");
                TimeToLastLeft += t1.Seconds.ToString("00");
            }
            //display time greater than 0 minutes
            else if (t1.Minutes > 0)
            {
                TimeToLastLeft += t1.Minutes.ToString("## ':'");
                TimeToLastLeft += t1.Seconds.ToString("00");
            }
            //last minute
            else
            {
                // Under a minute only seconds show: 7 s left gives "07 s".
                TimeToLastLeft += t1.Seconds.ToString("00' s");
            }

            return TimeToLastLeft;
        }
        return string.Empty;
    }

    public float GetPercentLeft()
    {
        float PercentageRemaning = 1F;
        // This is the fraction of a 24-hour window left: 6 hours remaining gives 0.25, and the
        // value turns negative after the deadline.
        PercentageRemaning = (DeactivateTime - DateTime.Now).Ticks / (float)TimeSpan.FromHours(24).Ticks;
        return PercentageRemaning;
    }  

}
