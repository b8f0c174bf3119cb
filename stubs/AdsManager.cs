/*
 * Stand-in for the ad service (an outside service, not rebuilt): each request writes one line to
 * the log and shows no ad.
 */
using UnityEngine;

public class AdsManager
{
	static readonly AdsManager instance = new AdsManager();
	public static AdsManager Instance { get { return instance; } }

	public void ShowHeyzapp () { Engine.Log("[ad] Heyzap ad asked for; no ad shown"); }
	public void ShowUnityadd () { Engine.Log("[ad] video ad asked for; no ad shown"); }
	public void ShowInterstitial () { Engine.Log("[ad] interstitial asked for; no ad shown"); }
}
