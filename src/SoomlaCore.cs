using UnityEngine;
using Soomla.Store;

// The store's goods, and what buying them does.
public class SoomlaCore : MonoBehaviour {
	public static VirtualGood[] goods = { new VirtualGood ("remove_ads") };

	void Start () {
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
	}

	void OnMarketPurchase (VirtualGood good)
	{
		if (good == goods [0]) {
			Preferences.Instance.RemoveAds = 1;
		}
	}
}
