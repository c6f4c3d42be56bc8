// Stand-in for the Unity Analytics service: custom events are logged with their values.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                values.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", values));
        }
    }
}
