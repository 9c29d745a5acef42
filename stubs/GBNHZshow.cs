// Stand-in for the ad service that GameManager calls on Win, Lose, pause and restart.
// It shows no ad and reaches no ad network: it only logs the placement it was asked for.
using UnityEngine;

/// <summary>
/// The ad service, reached through its single Instance.
/// </summary>
public class GBNHZshow
{
	public static GBNHZshow Instance { get; } = new GBNHZshow();

	public void Show(string placement)
	{
		Debug.Log("Ad placement " + placement + ": no ad shown (stand-in)");
	}
}
