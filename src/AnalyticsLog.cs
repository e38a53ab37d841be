/*
 * Shows each analytics payload raised by AnalyticsSender as "key : value" lines in a UI Text,
 * subscribing while enabled and unsubscribing when disabled.
 */
using Soccer;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class AnalyticsLog : MonoBehaviour {

	public Text AnalyticsText;

	private void Awake() {
		if (AnalyticsText == null)
			AnalyticsText = GetComponent<Text>();
	}

	void OnEnable () {
		AnalyticsSender.OnSendAnalyticsData += AnalyticsSender_OnSendAnalyticsData;
	}

	void AnalyticsSender_OnSendAnalyticsData(Dictionary<string, object> data)
    {
		Debug.Log("Get Analytics Data");
        StringBuilder builder = new StringBuilder(500);
        for (int i = 0; i < data.Count; i++)
        {
            // Keys and Values of a Dictionary enumerate in matching order, so index i pairs each
            // key with its value; two entries give "a : 1\nb : 2\n".
            builder.Append(data.Keys.ElementAt(i) + " : " + data.Values.ElementAt(i));
            builder.Append("\n");
        }
         AnalyticsText.text = builder.ToString(); 
    }
	
	void OnDisable () {
		AnalyticsSender.OnSendAnalyticsData -= AnalyticsSender_OnSendAnalyticsData;
	}
}
