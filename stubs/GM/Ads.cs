// Stands in for the GM ad services (GMHZ_Show, MIBEVO_Show): showing an ad only logs it.
using System;
using UnityEngine;

public class GMHZ_Show
{
    public static GMHZ_Show Instance { get; } = new GMHZ_Show();

    /// <summary>Raised when a rewarded video has been watched to the end.</summary>
    public static event Action IncentivizedComplited;

    public void ShowNow()
    {
        Debug.Log("interstitial shown");
    }

    /// <summary>The stand-in "plays" the rewarded video at once and raises IncentivizedComplited.</summary>
    public void ShowIncentivized()
    {
        Debug.Log("rewarded video shown");
        if (IncentivizedComplited != null)
            IncentivizedComplited();
    }
}

public class MIBEVO_Show
{
    public static MIBEVO_Show Instance { get; } = new MIBEVO_Show();

    public void ShowNow()
    {
        Debug.Log("interstitial shown");
    }
}
