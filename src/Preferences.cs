using UnityEngine;

// Saved in PlayerPrefs. Level is the count of open levels, RateUs the count of menu visits.
public class Preferences {
	public static Preferences Instance = new Preferences ();

	public int Level { get { return PlayerPrefs.GetInt ("Level", 1); } set { PlayerPrefs.SetInt ("Level", value); } }
	public int RateUs { get { return PlayerPrefs.GetInt ("RateUs"); } set { PlayerPrefs.SetInt ("RateUs", value); } }
	public int isRate { get { return PlayerPrefs.GetInt ("isRate"); } set { PlayerPrefs.SetInt ("isRate", value); } }
	public int RemoveAds { get { return PlayerPrefs.GetInt ("RemoveAds"); } set { PlayerPrefs.SetInt ("RemoveAds", value); } }
}
