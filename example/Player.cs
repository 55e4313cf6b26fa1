// Stands in for the Unity player and the game's scene files. Each scene builder makes that scene's
// objects and sets their inspector fields as the scene would; the commands read from standard
// input are the player's taps, waits, back key and joystick, and one frame runs after each.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Scene builders by build index, as Engine.Open passes it: 0 splash, 1 menu, 2 level selection, 3
/// car selection, 4 garage; an index past 4 throws IndexOutOfRangeException.
/// </summary>
public static class Player
{
	static Action[] scenes = { Splash, Menu, Levels, Cars, Garage };

	static void Main ()
	{
		Open (0);
		string line;
		// Reads one command per line until input ends or Application.Quit has set Engine.quit, so
		// an exit tap ends the run.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	public static void Open (int scene)
	{
		// Set before every open so that later scene changes, which Engine.Frame makes through
		// Engine.Open, also build their objects here.
		Engine.BuildScene = index => scenes[index] ();
		Engine.Open (scene);
	}

	public static void Command (string line)
	{
		string[] word = line.Split (' ');
		// Every command runs one frame afterwards, except wait, which runs its seconds times 60:
		// "wait 0.7" gives 42 frames and "wait 0.03" rounds 1.8 up to 2.
		int frames = 1;
		switch (word[0]) {
		case "click":
			// Takes the first shown object of that name that has a Button, so a hidden object or a
			// plain object of the same name is passed over.
			GameObject o = Engine.objects.Find (g => g.activeSelf && g.name == word[1] && g.GetComponent<Button> () != null);
			if (o == null)
				Engine.Print ("no button " + word[1]);
			else if (!o.GetComponent<Button> ().interactable)
				Engine.Print (word[1] + " is not interactable");
			else
				o.GetComponent<Button> ().onClick.Invoke ();
			break;
		case "wait":
			// Parsed with the invariant culture so a dot marks the decimals whatever the machine's
			// locale.
			frames = (int)Math.Round (float.Parse (word[1], CultureInfo.InvariantCulture) * 60);
			break;
		case "key":
			// The key counts as held only during this command's frames, because it goes back to
			// None after them.
			Engine.key = (KeyCode)Enum.Parse (typeof (KeyCode), word[1]);
			break;
		case "axis":
			CrossPlatformInputManager.SetAxis (word[1], float.Parse (word[2], CultureInfo.InvariantCulture));
			break;
		case "show":
			foreach (GameObject g in Engine.objects)
				if (g.activeSelf)
					Engine.Print ("  " + Shows (g));
			break;
		default:
			Engine.Print ("commands: click NAME, wait SECONDS, key Escape, axis Horizontal|Vertical VALUE, show");
			break;
		}
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame ();
		Engine.key = KeyCode.None;
	}

	/// <summary>
	/// Builds one line for show from the name and only the states that tell something, e.g. a
	/// disabled button gives "Play not interactable" and a moved object adds " at (x, y, z)".
	/// </summary>
	static string Shows (GameObject g)
	{
		string s = g.name;
		Text text = g.GetComponent<Text> ();
		Slider slider = g.GetComponent<Slider> ();
		Image image = g.GetComponent<Image> ();
		Button button = g.GetComponent<Button> ();
		MeshRenderer renderer = g.GetComponent<MeshRenderer> ();
		AudioSource sound = g.GetComponent<AudioSource> ();
		if (text != null)
			s += " \"" + text.text + "\"";
		if (slider != null)
			s += " value " + slider.value;
		if (image != null)
			s += " fill " + image.fillAmount;
		if (button != null && !button.interactable)
			s += " not interactable";
		if (renderer != null && renderer.material.mainTexture != null)
			s += " texture " + renderer.material.mainTexture.name;
		if (sound != null && sound.isPlaying)
			s += " playing";
		if (!g.transform.position.Equals (new Vector3 ()))
			s += " at " + g.transform.position;
		return s;
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, so it belongs to the scene
	/// being built; shown false keeps it from click, Find and the frame's Start and Update.
	/// </summary>
	static GameObject Make (string name, bool shown = true)
	{
		GameObject o = new GameObject (name);
		o.SetActive (shown);
		return o;
	}

	static T Make<T> (string name, bool shown = true) where T : Component, new ()
	{
		return Make (name, shown).AddComponent<T> ();
	}

	static Button Button (string name, Action call)
	{
		Button b = Make<Button> (name);
		b.onClick.AddListener (call);
		return b;
	}

	static void Splash ()
	{
		// The ad service's settings.
		ConsoliAds.Instance.moreFunURL = "https://example.com/more-games";
		ConsoliAds.Instance.rateUsURL = "https://example.com/rate-us";
		ConsoliAds.Instance.supportEmail = "support@example.com";
		Make<TapToPlay> ("TapToPlay");
		// Tips starts 400 units left of the origin.
		Make<Bar_Movement> ("Tips").transform.position = new Vector3 (-400, 0, 0);
		Make<SoomlaCore> ("SoomlaCore");
	}

	static void Menu ()
	{
		MainMenu m = Make<MainMenu> ("MainMenu");
		m.RateUs = Make ("RateUsPanel");
		m.ExitDialog = Make ("ExitDialog", false);
		Button ("Play", m.PlayBtn);
		Button ("Exit", m.Exit);
		Button ("MoreFun", m.MoreFunBtn);
		Button ("Mail", m.SendMail);
		Button ("RateUs", m.RateUsBtn);
		Button ("RateLater", m.RateLater);
		Button ("RemoveAds", m.RemoveAdsUp);
		Button ("Restore", m.RestorePurchases);
	}

	static void Levels ()
	{
		LevelSelect s = Make<LevelSelect> ("LevelSelect");
		s.Locked = true;
		for (int i = 1; i <= 6; i++) {
			// Each closure gets its own copy, level; capturing i, which a for loop shares over all
			// iterations, would make every button play level 7.
			int level = i;
			s.LevelButtons.Add (Button ("Level" + i, () => s.PlayLevel (level)));
		}
		// playbtn is not public, so it is set by reflection; GetField gives null if no such
		// non-public instance field exists, and SetValue then throws.
		typeof (LevelSelect).GetField ("playbtn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (s, Button ("Play", s.PlayBtn));
		Button ("Back", s.BackBtn);
		Button ("Quit", s.GameQuit);
		s.Load_Screen = Make ("Load_Screen", false);
		s.FillBar = Make<Slider> ("FillBar");
	}

	static void Cars ()
	{
		CarController c = Make<CarController> ("CarController");
		// The first model is shown and the other two hidden, as the scene starts.
		c.car = new GameObject[] { Make ("CarModel1"), Make ("CarModel2", false), Make ("CarModel3", false) };
		c.LoadingScreen = Make ("LoadingScreen", false);
		c.Dialog = Make ("Dialog", false);
		for (int i = 1; i <= 3; i++) {
			int car = i;
			Button ("Car" + i, () => c.SelectCar (car));
		}
		Button ("Back", c.OnBackBtn);
		Button ("Play", c.OnPlayBtn);
	}

	static void Garage ()
	{
		GameObject mechanic = Make ("Mechanic");
		mechanic.AddComponent<Animator> ();
		mechanic.AddComponent<CharacterController> ();
		mechanic.AddComponent<HeroCtrl> ();
		MechanicController m = mechanic.AddComponent<MechanicController> ();
		m.dialog = Make ("Dialog", false);
		m.dialogTxt = m.dialog.AddComponent<Text> ();
		m.tools = Make ("ToolsPanel", false);
		m.actionHolder = Make ("ActionHolder");
		m.actionToolButton = new GameObject[] { Make ("Action") };
		m.playerControls = Make ("PlayerControls");
		// Tagged so that a FindGameObjectWithTag lookup finds it while it is shown.
		m.playerControls.tag = "PlayerControls";
		// Six entries each, one per level: index i belongs to level i + 1.
		m.carTexture = new Texture[6];
		m.nextTask = new TaskInstruction[6];
		m.carLight = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Blank placeholders for the art.
			m.carTexture[i] = new Texture { name = "CarTexture" + (i + 1) };
			// Fills the public fields car1 to car6, each with a body and a roof renderer; a field
			// name that does not exist makes GetField return null and SetValue throw.
			typeof (MechanicController).GetField ("car" + (i + 1)).SetValue (m, new MeshRenderer[] { Make<MeshRenderer> ("Car" + (i + 1) + "Body"), Make<MeshRenderer> ("Car" + (i + 1) + "Roof") });
			m.nextTask[i] = new TaskInstruction { instruction = new string[5] };
			for (int task = 0; task < 5; task++)
				m.nextTask[i].instruction[task] = "Level " + (i + 1) + ", task " + (task + 1) + " done: pick the next tool.";
			m.carLight[i] = Make ("CarLight" + (i + 1), false);
		}
		m.screwDriverSound = Make<AudioSource> ("ScrewSound");
		m.wrench = Make<AudioSource> ("WrenchSound");
		m.pipeSound = Make<AudioSource> ("PipeSound");
		m.paint = Make<AudioSource> ("PaintSound");
		m.taskDone = Make<AudioSource> ("TaskDone");
		m.shutter = Make<Animator> ("Shutter");
		m.lManager = Make<LevelManager> ("LevelManager");
		m.lManager.toolIndicator = Make ("ToolIndicator");
		m.toolDialog = Make ("ToolDialog", false);
		m.tDialogTxt = m.toolDialog.AddComponent<Text> ();
		m.vinyl = Make ("Vinyl");
		m.paintParticle = Make<ParticleSystem> ("PaintParticle");
		m.playerTools = new GameObject[5];
		for (int i = 0; i < 5; i++)
			m.playerTools[i] = Make ("PlayerTool" + (i + 1), false);
		m.progressBar = Make<Image> ("ProgressBar");
		// The Tools button's handler is written here: it shows the tools panel and hides the
		// controls and the tool indicator.
		Button ("Tools", () => {
			m.tools.SetActive (true);
			m.playerControls.SetActive (false);
			m.lManager.toolIndicator.SetActive (false);
		});
		for (int i = 1; i <= 5; i++) {
			int tool = i;
			Button ("Tool" + i, () => m.SelectDelayedTool (tool));
		}
		Button ("Close", m.CloseTools);
		Button ("Hold", () => m.PerformingTask (true));
		Button ("Release", () => m.PerformingTask (false));
		// A foreach variable is new for each iteration, so each button keeps its own name,
		// lowered: Screw calls PlayAudio("screw").
		foreach (string sound in new string[] { "Screw", "Wrench", "Pipe", "Paint" })
			Button (sound, () => m.PlayAudio (sound.ToLower ()));
	}
}
