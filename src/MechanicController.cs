/*
 * Drives the mechanic in a repair level. While a task runs, a progress bar fills each frame; when
 * it is full, the animator, sounds and shutter are reset. One second later the car is changed for
 * the tool in use, the next instruction is shown, and the level may be checked for completion.
 * GameManager's CurrentLevel and currentTool choose which renderers, textures, lights and
 * instructions are touched.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

public class MechanicController : MonoBehaviour {

	private float x;
	private float y;
	private Animator anim;
	private CharacterController cc;

	public GameObject dialog;
	public Text dialogTxt;
	public GameObject[] actionToolButton;
	[HideInInspector]
	public bool joystickEnabled;
	
	public GameObject playerControls;

	public Texture[] carTexture;
	public MeshRenderer[] car1;
	public MeshRenderer[] car2;
	public MeshRenderer[] car3;
	public MeshRenderer[] car4;
	public MeshRenderer[] car5;
	public MeshRenderer[] car6;

	public AudioSource screwDriverSound;
	public AudioSource pipeSound;
	public AudioSource wrench;
	public AudioSource paint;

	/// <summary>
	/// Index of the next instruction for the level, reset only in Start and advanced once per
	/// finished task.
	/// </summary>
	private int taskCounter;
	public Animator shutter;
	public GameObject actionHolder;
	public GameObject tools;
	public LevelManager lManager;
	public GameObject toolDialog;
	public Text tDialogTxt;
	public GameObject vinyl;
	public TaskInstruction[] nextTask;
	public ParticleSystem paintParticle;
	public GameObject[] playerTools;
	public GameObject[] carLight;
	public AudioSource taskDone;
	public Image progressBar;
	/// <summary>
	/// Set through PerformingTask, and while it is true Update adds to the progress bar.
	/// </summary>
	bool  progressing;

	// Use this for initialization
	void Start () {
		taskCounter = 0;
		if (GameManager.Instance.CurrentLevel == 2)
		{
			// Level 2 starts with the same texture that tool 1 gives this car in Delay.
			car2[0].material.mainTexture = carTexture[0];
			car2[1].material.mainTexture = carTexture[0];
		}
		// Replaces the inspector value with the object tagged PlayerControls.
		playerControls = GameObject.FindGameObjectWithTag ("PlayerControls");
		joystickEnabled = true;
		anim = GetComponent<Animator> ();
		cc = GetComponent<CharacterController> ();
	}

	IEnumerator StopShutter()
	{
		shutter.SetBool ("shutter",true);
		yield return new WaitForSeconds (0.6f);
		shutter.SetBool ("shutter",false);
	}

	// Update is called once per frame
	void Update () 
	{
		if (progressing) {
			// The step is per frame, so a task takes about 200 frames, roughly 3.3 seconds at 60
			// fps.
			progressBar.fillAmount += 0.005f;
			if (progressBar.fillAmount >= 1) 
			{
				// Completion runs once because progressing is cleared and the bar is emptied, so
				// the next task starts from zero.
				AnimatorState();
				progressing=false;
				progressBar.fillAmount = 0;
				StartCoroutine(StopShutter());
				StopAction ("");
				actionHolder.SetActive (false);
			}
		}

		if (joystickEnabled) {
			x = CrossPlatformInputManager.GetAxis ("Horizontal");
			y = CrossPlatformInputManager.GetAxis ("Vertical");
			// Backward input is held at a fixed -0.3 whatever the stick depth, while forward input
			// keeps its full value.
			if(y < 0)
			{
				y= -0.3f;
			}
		} else {
			x = 0;
			y = 0;
		}
	}

	public void EnableJoystick()
	{
		// Expects a HeroCtrl on the same GameObject, and both joystick flags are turned back on
		// together.
		GetComponent<HeroCtrl> ().joystickEnabled = true;
		joystickEnabled = true;
	}

	public void StopAction(string action)
	{
		// The four completion flags are raised together and cleared by DelayTransition 0.3 seconds
		// later, so they act as a short pulse.
		anim.SetBool ("PaintComplete", true);
		anim.SetBool ("TyreComplete", true);
		anim.SetBool ("VinylComplete", true);
		anim.SetBool ("EngineComplete", true);
		StartCoroutine (DelayTransition ());
		DisableSound();
	}

	IEnumerator DelayTransition()
	{
		yield return new WaitForSeconds (0.3f);
		anim.SetBool ("PaintComplete", false);
		anim.SetBool ("TyreComplete", false);
		anim.SetBool ("VinylComplete", false);
		anim.SetBool ("EngineComplete", false);
	}

	public void PlayAudio(string sound)
	{
		switch (sound)
		{
		case "screw":
				// Each sound starts only if it is not already playing, so repeated calls do not
				// restart it, and unknown names do nothing.
				if(!screwDriverSound.isPlaying)
				{
					screwDriverSound.Play ();
				}
				break;
		case "wrench":
				if(!wrench.isPlaying)
				{
					wrench.Play ();
				}
				break;
		case "pipe": 
				if(!pipeSound.isPlaying)
				{
					pipeSound.Play ();
				}
				break;
		case "paint": 
				if(!paint.isPlaying)
				{
					paint.Play ();
				}
				break;
		}
	}

	public void CloseTools()
	{
		// A currentTool of 0 means no tool is chosen, so the menu stays open and the player is
		// prompted.
		if (GameManager.Instance.currentTool != 0) 
		{
			playerControls.SetActive (true);
			tools.SetActive (false);
			EnableJoystick ();
			lManager.ToolsMenuClose ();
			lManager.ReactivateToolIndicator ();
		} else {
			tDialogTxt.text = "Please select a tool.";
			toolDialog.SetActive(true);
		}
	}

	public void AnimatorState()
	{
			paintParticle.Stop();
			anim.SetTrigger ("PaintComplete");
			StartCoroutine (Delay ());
		// Tool buttons are hidden at once, and sounds are stopped now and again 3.5 seconds later
		// through ToggleButton.
		for(int i=0; i<actionToolButton.Length; i++)
		{
			actionToolButton[i].SetActive(false);
		}
		StartCoroutine(ToggleButton(false,true));
		StartCoroutine(ToggleButton(true,false));
	}

	public void SelectDelayedTool(int tool)
	{
		GameManager.Instance.currentTool = tool;
		// Tool numbers start at 1, so tool 1 shows playerTools[0] after 0.7 seconds.
		StartCoroutine(ToolDelay (tool - 1));
	}

	IEnumerator ToolDelay(int tool)
	{
		yield return new WaitForSeconds(0.7f);
		playerTools [tool].SetActive (true);
	}

	IEnumerator ToggleButton(bool enable, bool atOnce)
	{
		if (!atOnce) 
		{
			yield return new WaitForSeconds (3.5f);
		}
		DisableSound ();
	}

	public void DisableSound()
	{
		screwDriverSound.Stop ();
		wrench.Stop ();
		pipeSound.Stop ();
		paint.Stop ();
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds (1f);
		DisableSound();
		vinyl.SetActive (false);
		// Instructions are indexed by level and then by task, so the second finished task on level
		// 3 reads nextTask[2].instruction[1].
		dialogTxt.text = nextTask[GameManager.Instance.CurrentLevel-1].instruction[taskCounter++];
		dialog.SetActive (true);
		switch (GameManager.Instance.CurrentLevel) 
		{
		// Tools 1 and 4 each apply one texture of the level's pair: levels 1–2 use textures 0 and
		// 1, levels 3–4 use 2 and 3, and levels 5–6 use 4 and 5. Tool 3 lights the level's lamp,
		// for example carLight[3] on level 4.
		case 1:
			if(GameManager.Instance.currentTool == 1)
			{
				car1[0].material.mainTexture = carTexture[0];
				car1[1].material.mainTexture = carTexture[0];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car1[0].material.mainTexture = carTexture[1];
				car1[1].material.mainTexture = carTexture[1];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		case 2: 
			if(GameManager.Instance.currentTool == 1)
			{
				car2[0].material.mainTexture = carTexture[0];
				car2[1].material.mainTexture = carTexture[0];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car2[0].material.mainTexture = carTexture[1];
				car2[1].material.mainTexture = carTexture[1];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		case 3:
			if(GameManager.Instance.currentTool == 1)
			{
				car3[0].material.mainTexture = carTexture[2];
				car3[1].material.mainTexture = carTexture[2];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car3[0].material.mainTexture = carTexture[3];
				car3[1].material.mainTexture = carTexture[3];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		case 4: 
			if(GameManager.Instance.currentTool == 1)
			{
				car4[0].material.mainTexture = carTexture[2];
				car4[1].material.mainTexture = carTexture[2];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car4[0].material.mainTexture = carTexture[3];
				car4[1].material.mainTexture = carTexture[3];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		case 5:
			if(GameManager.Instance.currentTool == 1)
			{
				car5[0].material.mainTexture = carTexture[4];
				car5[1].material.mainTexture = carTexture[4];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car5[0].material.mainTexture = carTexture[5];
				car5[1].material.mainTexture = carTexture[5];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		case 6: 
			if(GameManager.Instance.currentTool == 1)
			{
				car6[0].material.mainTexture = carTexture[4];
				car6[1].material.mainTexture = carTexture[4];
			}
			else if(GameManager.Instance.currentTool == 4)
			{
				car6[0].material.mainTexture = carTexture[5];
				car6[1].material.mainTexture = carTexture[5];
			}
			else if(GameManager.Instance.currentTool == 3)
			{
				carLight[GameManager.Instance.CurrentLevel-1].SetActive(true);
			}
			break;
		}
		taskDone.Play ();
		playerControls.transform.localScale = new Vector3(1f,1f,1f);
		EnableJoystick ();
		Time.timeScale = 1;
		switch (GameManager.Instance.CurrentLevel) 
		{
		// Only the tool that ends each level triggers the check: tool 4 on level 1, tool 5 on
		// level 2 and tool 2 on levels 3 to 6.
		case 1: 
			if(GameManager.Instance.currentTool == 4)
			{
				LevelCheck();
			}
			break;
		case 2: 
			if(GameManager.Instance.currentTool == 5)
			{
				LevelCheck();
			}
			break;
		case 3: 
		case 4: 
		case 5: 
		case 6: 
			if(GameManager.Instance.currentTool == 2)
			{
				LevelCheck();
			}
			break;
		}
	}

	void LevelCheck()
	{
		// Objectives is zeroed before GameManager's own LevelCheck runs.
		GameManager.Instance.Objectives = 0;
		GameManager.Instance.LevelCheck ();
	}
	
	public void PerformingTask(bool  increase)
	{
		// Passing false pauses filling without clearing the bar, so a resumed task continues from
		// where it stopped.
		if (increase) 
		{
			progressing = true;
		}
		else
		{
			progressing = false;
		}
	}
}
