// Stand-in for the analytics service: each event is logged with its values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnalyticsManager
{
    public void levelEvent(string name) { Debug.Log("Analytics: " + name); }
    public void levelEvent(string name, int stars) { Debug.Log("Analytics: " + name + " stars=" + stars); }

    public void SendEventHit(string name, Dictionary<string, object> values)
    {
        Debug.Log("Analytics: " + name + " " + string.Join(" ", values.Select(v => v.Key + "=" + v.Value)));
    }
}
