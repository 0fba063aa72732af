using UnityEngine;

/// <summary>
/// Resource events for analytics; the analytics service is stood in by a log line.
/// </summary>
public class AnalyticsManager {

	public static readonly AnalyticsManager Instance = new AnalyticsManager();

	public void ResourceEvent(int amount, string currency, string itemType, string itemId) {
		Debug.Log(string.Format("Analytics resource event: {0} {1} ({2}, {3})", amount, currency, itemType, itemId));
	}
}
