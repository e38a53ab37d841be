// Stand-in for the analytics service: each event that would be uploaded is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsUpload
{
    public static readonly List<IDictionary<string, object>> uploaded = new List<IDictionary<string, object>>();

    public static void Upload(IDictionary<string, object> data)
    {
        uploaded.Add(data);
        Debug.Log("Analytics upload: " + string.Join(", ", data));
    }
}
