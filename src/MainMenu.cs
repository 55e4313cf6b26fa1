/*
 * Sets up the main menu by resetting frame rate, time scale and audio. It decides from a visit
 * counter whether to show the rate prompt and shows or hides ads. Its buttons open store, mail and
 * rating links.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class MainMenu : MonoBehaviour {

	[Header("UI Panels")]
	public GameObject RateUs;
	public GameObject ExitDialog;
	
	void Start () 
	{
		Application.targetFrameRate =60;
		Time.timeScale = 1f;

		AudioListener.pause = false;

		// RateUs is incremented at the end of each Start, and at 0 the prompt stays hidden. While
		// isRate is not 1 it shows every time; once rating or mailing sets isRate to 1, it shows
		// only on multiples of 7, such as 14.
		if (Preferences.Instance.RateUs == 0) {
			RateUs.SetActive(false);
		} else if (Preferences.Instance.isRate == 1) {
			if (Preferences.Instance.RateUs % 7 == 0) {
				RateUs.SetActive (true);
			} else {
				RateUs.SetActive (false);
			}
		} else {
			RateUs.SetActive(true);
		}
		
		//Ads

		if(!Application.isEditor)
		{
			ConsoliAds.Instance.HideBanner ();
			ConsoliAds.Instance.hideAds = false;
			
			// The banner is hidden first, so it reappears only while ads have not been removed.
			if (Preferences.Instance.RemoveAds == 0) {
				ConsoliAds.Instance.hideAds = true;
				ConsoliAds.Instance.ShowBanner ();
				ConsoliAds.Instance.ShowAd (0);
				ConsoliAds.Instance.LogScreen ("MainMenu");
			}
		}

		Preferences.Instance.RateUs ++;
	}
	
	void Update () 
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			if(Input.GetKey (KeyCode.Escape))
			{
				ExitDialog.SetActive(true);
			}
		}
	}

	public void PlayBtn()
	{
		Application.LoadLevel (2);
	}

	public void Exit()
	{
		Application.Quit ();
	}

	public void MoreFunBtn()
	{
		Application.OpenURL (ConsoliAds.Instance.MoreFunURL());
	}

	public void SendMail()
	{
		Preferences.Instance.isRate = 1;

		string email = ConsoliAds.Instance.supportEmail;
		string subject = MyEscapeURL("Feeback");
		string body = MyEscapeURL("");
		Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL turns spaces into '+', which a mailto link does not read as spaces, so they
		// are rewritten as %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void RateUsBtn()
	{
		Preferences.Instance.isRate = 1;
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
	}

	public void RateLater()
	{
		Preferences.Instance.isRate = 0;
	}

	public void RemoveAdsUp()
	{
		StoreInventory.BuyItem (SoomlaCore.goods [0].ItemId);

		ConsoliAds.Instance.LogEvent ("ButtonClick", "MainMenu", "RemoveAdsBtn", 0);
	}

	public void RestorePurchases()
	{
		SoomlaStore.RestoreTransactions ();
	}
}
