// Stand-in for the Google Analytics plug-in (an analytics service): events are printed, not sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder) => Debug.Log($"Analytics event: {builder.category} / {builder.action}");
}

public class EventHitBuilder
{
    internal string category, action;

    public EventHitBuilder SetEventCategory(string category)
    {
        this.category = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        this.action = action;
        return this;
    }
}
