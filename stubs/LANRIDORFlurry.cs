// Stand-in for the Flurry analytics service that GameManager reports events to.
// It sends nothing anywhere: it only logs the event.
using UnityEngine;

/// <summary>
/// The analytics service, reached through its single Instance.
/// </summary>
public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

	public void pSetEventStr(string eventName)
	{
		Debug.Log("Analytics event " + eventName + ": not sent (stand-in)");
	}
}
