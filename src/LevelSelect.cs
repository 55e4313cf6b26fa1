/*
 * Lets the player pick a level, locking buttons beyond the saved progress. It then loads the game
 * scene asynchronously while a slider shows load progress. Play stays disabled until a level
 * button has set GameManager's current level through PlayLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class LevelSelect : MonoBehaviour {

	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();
	public GameObject Load_Screen;
	public bool Locked;
	[SerializeField] private Button playbtn;
	private AsyncOperation async;
	public Slider FillBar;

	// Use this for initialization
	void Start () {
		playbtn.interactable = false;
		FillBar.value = 0;
		AudioListener.pause = false;
		LevelStatus ();

		//Ads
		if(!Application.isEditor && Preferences.Instance.RemoveAds == 0)
		{
			ConsoliAds.Instance.ShowAd(1);
			ConsoliAds.Instance.LogScreen("LevelSelection");
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) 
		{
			if(Input.GetKey (KeyCode.Escape))
			{
				Application.LoadLevel (1);
			}
		}

		// Unity reports load progress only up to 0.9 until the scene activates, so the bar is
		// snapped to full at that point.
		if(async!=null)
		{
			FillBar.value = async.progress;

			if(async.progress>=0.9f)
			{
				FillBar.value = 1;
			}
		}
	}

	void LevelStatus()
	{
		for (int i=0; i<LevelButtons.Count; i++) 
		{
			// With Locked set, buttons at index Level and above are disabled, so a Level of 2
			// leaves buttons 0 and 1 usable. Buttons are only ever disabled here, never enabled.
			if(i>=Preferences.Instance.Level && Locked)
			{
				LevelButtons[i].interactable = false;
			}
		}
	}

	public void PlayLevel(int level)
	{
		GameManager.Instance.CurrentLevel = level;
		print ("Level Selection GameManager.Instance.CurrentLevel = " + GameManager.Instance.CurrentLevel);
		GameManager.Instance.SessionStatus = 1;
		playbtn.interactable = true;
	}

	public void PlayBtn()
	{
		Load_Screen.SetActive (true);
		StartCoroutine (LevelStart());
	}

	IEnumerator LevelStart()
	{
		// Kept in the field so Update can read its progress each frame.
		async = Application.LoadLevelAsync (3);
		Load_Screen.SetActive (true);
		yield return async;
	}

	public void BackBtn()
	{
		Application.LoadLevel (1);
	}

	public void GameQuit()
	{
		Application.Quit ();
	}
}
