// Stand-in for the device's taptic plug-in: each vibration is logged.
using UnityEngine;

public static class TapticEngine
{
    public static void TriggerLight()
    {
        Debug.Log("Taptic: light");
    }

    public static void TriggerMedium()
    {
        Debug.Log("Taptic: medium");
    }

    public static void TriggerHeavy()
    {
        Debug.Log("Taptic: heavy");
    }
}
