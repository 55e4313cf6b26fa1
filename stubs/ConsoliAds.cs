// Stand-in for the ConsoliAds ad service: it shows no ad and only prints each request. The links
// and the support address are the service's settings, which the example sets.
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();
	public bool hideAds;
	public string moreFunURL;
	public string rateUsURL;
	public string supportEmail;

	public void ShowAd (int sceneIndex) { Engine.Print ("ConsoliAds: ShowAd " + sceneIndex); }
	public void ShowBanner () { Engine.Print ("ConsoliAds: ShowBanner"); }
	public void HideBanner () { Engine.Print ("ConsoliAds: HideBanner"); }
	public void LogScreen (string screen) { Engine.Print ("ConsoliAds: LogScreen " + screen); }
	public void LogEvent (string category, string action, string label, int value) { Engine.Print ("ConsoliAds: LogEvent " + category + " " + action + " " + label); }
	public string MoreFunURL () { return moreFunURL; }
	public string RateUsURL () { return rateUsURL; }
}
