/*
 * Shows the car that matches the chosen level, records it in GameManager as a 1-based car number,
 * and moves to the next scene or back.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	public GameObject LoadingScreen;
	public GameObject Dialog;
	public GameObject[] car;
	public GameObject[] levelInstruction;
	// Use this for initialization
	void Start () {
		// Audio is unpaused on entry so the scene plays sound even if the listener was left
		// paused.
		AudioListener.pause = false;
		//Ads
		if(!Application.isEditor && Preferences.Instance.RemoveAds == 0)
		{
			ConsoliAds.Instance.ShowAd(1);
			ConsoliAds.Instance.LogScreen("CarSelection");
		}

		print ("GameManager.Instance.CurrentLevel = " + GameManager.Instance.CurrentLevel);

		AutoActivateCar ();
	}

	public void OnBackBtn()
	{
		Application.LoadLevel (2);
	}

	public void OnPlayBtn()
	{
		LoadingScreen.SetActive (true);
		Application.LoadLevel (4);
	}

	void AutoActivateCar()
	{
		// Levels come in pairs per car, so level 3 shows car[1] and stores 2. Levels outside 1–6
		// change neither the cars nor currentCar.
		switch (GameManager.Instance.CurrentLevel) {
		case 1:
		case 2:
			car [0].SetActive (true);
			car [1].SetActive (false);
			car [2].SetActive (false);
			GameManager.Instance.currentCar = 1;
			break;
		case 3:
		case 4:
			car [0].SetActive (false);
			car [1].SetActive (true);
			car [2].SetActive (false);
			GameManager.Instance.currentCar = 2;
			break;
		case 5:
		case 6:
			car [0].SetActive (false);
			car [1].SetActive (false);
			car [2].SetActive (true);
			GameManager.Instance.currentCar = 3;
			break;
		default: break;
		}
	}

	public void SelectCar(int car)
	{
		GameManager.Instance.currentCar = car;
	}
}
