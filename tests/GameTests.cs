/*
 * Drives the game end to end through Player.Open and Player.Command on the stub engine, then
 * checks scene indices, object visibility, component fields, PlayerPrefs values and the console
 * lines that Engine.Print and the stubs write. Engine, PlayerPrefs, GameManager.Instance and the
 * store's paying flag are static, so the constructor resets them before each test and parallel
 * runs are turned off. Find here looks at hidden objects too, which Shown needs in order to report
 * false.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test opens its scene with the example's scene builders and plays it with the example's
// commands, from cleared PlayerPrefs and a fresh GameManager.
public class GameTests
{
	/// <summary>
	/// Each test gets its own writer, since xUnit builds a new instance per test; assertions search
	/// it for printed lines such as "sound TaskDone".
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		GameManager.Instance = new GameManager ();
		SoomlaStore.paying = false;
		// An earlier Exit or Quit test leaves quit true, which would stop Command from running any
		// frames.
		Engine.quit = false;
		Console.SetOut (output);
	}

	static void Play (params string[] commands)
	{
		foreach (string command in commands)
			Player.Command (command);
	}

	static GameObject Find (string name) { return Engine.objects.Find (o => o.name == name); }
	static T Get<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }
	static bool Shown (string name) { return Find (name).activeSelf; }

	// Picks the tool, holds the action until the bar is full and waits for the task's result.
	static void Task (int tool)
	{
		// wait 0.7 (42 frames) lets the delayed tool choice land before Close, and 4.5 s (270
		// frames) covers the hold and the task's result.
		Play ("click Tools", "click Tool" + tool, "wait 0.7", "click Close", "click Hold", "wait 4.5");
	}

	[Fact]
	public void SplashOpensTheMenuAfterSixSeconds ()
	{
		Player.Open (0);
		// 5.9 s is 354 frames, still the splash; 0.2 s more makes 366, past the 360 frames of six
		// seconds.
		Play ("wait 5.9");
		Assert.Equal (0, Engine.scene);
		Play ("wait 0.2");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void TipsBarSlidesToZeroAndLoops ()
	{
		Player.Open (0);
		Transform tips = Find ("Tips").transform;
		Play ("wait 0.5");
		// The bar moves from -400 to 0 in one second: -200 half way, 0 at the end, then the loop
		// restarts it and six more frames give -400 + 40 = -360.
		Assert.Equal (-200, tips.position.x, 1);
		Play ("wait 0.5");
		Assert.Equal (0, tips.position.x);
		Play ("wait 0.1");
		Assert.Equal (-360, tips.position.x, 1);
	}

	[Fact]
	public void MenuShowsRateUsByVisitsAndAsksForAdsUnlessRemoved ()
	{
		Player.Open (1);
		Assert.False (Shown ("RateUsPanel"));
		Assert.Contains ("ShowBanner", output.ToString ());
		Player.Open (1);
		Assert.True (Shown ("RateUsPanel"));
		Preferences.Instance.isRate = 1;
		Player.Open (1);
		Assert.False (Shown ("RateUsPanel"));
		Preferences.Instance.RateUs = 14;
		Player.Open (1);
		Assert.True (Shown ("RateUsPanel"));
		Preferences.Instance.RemoveAds = 1;
		output.GetStringBuilder ().Clear ();
		Player.Open (1);
		// "Show" matches both ShowBanner and ShowAd.
		Assert.DoesNotContain ("Show", output.ToString ());
	}

	[Fact]
	public void MenuPlaysExitsAndAsksOnTheBackKey ()
	{
		Player.Open (1);
		Play ("click Play");
		Assert.Equal (2, Engine.scene);
		Player.Open (1);
		Play ("key Escape");
		Assert.True (Shown ("ExitDialog"));
		Play ("click Exit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MenuOpensLinksAndMailAndKeepsRating ()
	{
		Player.Open (0);
		// Starting at the splash sets the ad service's links and support address that the menu
		// opens; 6.1 s passes the six-second splash.
		Play ("wait 6.1", "click MoreFun", "click Mail");
		Assert.Equal (1, Preferences.Instance.isRate);
		Play ("click RateLater");
		Assert.Equal (0, Preferences.Instance.isRate);
		Play ("click RateUs");
		Assert.Equal (1, Preferences.Instance.isRate);
		string opened = output.ToString ();
		Assert.Contains ("OpenURL https://example.com/more-games", opened);
		// The match ends at the line break Console.WriteLine adds, so the mail body must be empty.
		Assert.Contains ("OpenURL mailto:support@example.com?subject=Feeback&body=" + Environment.NewLine, opened);
		Assert.Contains ("OpenURL https://example.com/rate-us", opened);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidUntilTheStorePays ()
	{
		// The splash's SoomlaCore subscribes in Start, and the handler stays on the static
		// OnMarketPurchase after the scene change, so the paid purchase later still reaches it.
		Player.Open (0);
		Play ("wait 6.1", "click RemoveAds", "click Restore");
		Assert.Equal (0, Preferences.Instance.RemoveAds);
		SoomlaStore.paying = true;
		Play ("click RemoveAds");
		Assert.Equal (1, Preferences.Instance.RemoveAds);
	}

	[Fact]
	public void LevelSelectionLocksLoadsAndGoesBack ()
	{
		Preferences.Instance.Level = 3;
		Player.Open (2);
		for (int level = 1; level <= 6; level++)
			Assert.Equal (level <= 3, Get<Button> ("Level" + level).interactable);
		Play ("click Play");
		Assert.False (Shown ("Load_Screen"));
		Play ("click Level2", "click Play");
		Assert.True (Shown ("Load_Screen"));
		Assert.InRange (Get<Slider> ("FillBar").value, 0.1f, 0.5f);
		// Progress rises 0.3 a frame up to 0.9; wait 0.03 rounds to 2 frames, enough to reach 0.9,
		// and a later frame marks the load done and opens scene 3.
		Play ("wait 0.03");
		Assert.Equal (1, Get<Slider> ("FillBar").value);
		Play ("wait 0.1");
		Assert.Equal (3, Engine.scene);
		Assert.Equal (2, GameManager.Instance.CurrentLevel);
		Assert.Contains ("ShowAd 1", output.ToString ());
		// The back key and the Back button both return to the menu.
		foreach (string back in new[] { "key Escape", "click Back" }) {
			Player.Open (2);
			Play (back);
			Assert.Equal (1, Engine.scene);
		}
		Player.Open (2);
		Play ("click Quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void CarSelectionShowsTheLevelsCar ()
	{
		Player.Open (2);
		Play ("click Level1", "click Play", "wait 0.2", "click Car3");
		Assert.True (Shown ("CarModel1"));
		Assert.Equal (3, GameManager.Instance.currentCar);
		Play ("click Play");
		Assert.Equal (4, Engine.scene);
		Player.Open (3);
		Play ("click Back");
		Assert.Equal (2, Engine.scene);
		// The other pairs, and a level outside them that leaves the scene's car and currentCar.
		foreach (int level in new[] { 3, 5, 7 }) {
			// Levels 1–2 use car 1, 3–4 car 2, 5–6 car 3, so (level + 1) / 2 gives 2 for level 3
			// and 3 for level 5; for level 7 currentCar keeps the planted 9 and the scene's first
			// model stays shown.
			int car = level == 7 ? 1 : (level + 1) / 2;
			GameManager.Instance.CurrentLevel = level;
			GameManager.Instance.currentCar = 9;
			Player.Open (3);
			Assert.Equal (level == 7 ? 9 : car, GameManager.Instance.currentCar);
			for (int i = 1; i <= 3; i++)
				Assert.Equal (i == car, Shown ("CarModel" + i));
		}
	}

	[Fact]
	public void ToolsCloseOnlyWithAToolChosen ()
	{
		Player.Open (4);
		Play ("click Tools", "click Close");
		Assert.Equal ("Please select a tool.", Get<Text> ("ToolDialog").text);
		Assert.True (Shown ("ToolDialog"));
		Assert.True (Shown ("ToolsPanel"));
		Play ("click Tool2");
		Assert.False (Shown ("PlayerTool2"));
		Play ("wait 0.7", "click Close");
		Assert.True (Shown ("PlayerTool2"));
		Assert.Equal (2, GameManager.Instance.currentTool);
		Assert.False (Shown ("ToolsPanel"));
		Assert.True (Shown ("PlayerControls"));
		Assert.True (Shown ("ToolIndicator"));
	}

	[Fact]
	public void HoldingTheActionDoesTheTask ()
	{
		GameManager.Instance.CurrentLevel = 1;
		Player.Open (4);
		Play ("click Tools", "click Tool1", "wait 0.7", "click Close", "click Hold", "wait 3.3");
		float held = Get<Image> ("ProgressBar").fillAmount;
		// After 3.3 s of holding the bar is nearly but not quite full, and releasing keeps it
		// where it stopped.
		Assert.InRange (held, 0.9f, 0.999f);
		Play ("click Release", "wait 1");
		Assert.Equal (held, Get<Image> ("ProgressBar").fillAmount);
		Play ("click Hold", "wait 0.2");
		Assert.False (Shown ("ActionHolder"));
		Assert.False (Shown ("Dialog"));
		Play ("wait 1.1");
		Assert.Equal ("Level 1, task 1 done: pick the next tool.", Get<Text> ("Dialog").text);
		Assert.Equal ("CarTexture1", Get<MeshRenderer> ("Car1Roof").material.mainTexture.name);
		Assert.Contains ("sound TaskDone", output.ToString ());
		// Each group of levels: tools 1 and 4 repaint, tool 3 lights, another only instructs.
		foreach (var (level, tool, texture) in new[] { (2, 4, "CarTexture2"), (3, 1, "CarTexture3"), (6, 4, "CarTexture6"), (5, 3, null), (4, 5, null) }) {
			GameManager.Instance.CurrentLevel = level;
			Player.Open (4);
			Task (tool);
			Assert.Equal (texture, Get<MeshRenderer> ("Car" + level + "Body").material.mainTexture?.name);
			Assert.Equal (tool == 3, Shown ("CarLight" + level));
			Assert.True (Shown ("Dialog"));
		}
	}

	[Fact]
	public void OnlyTheFinalToolWinsTheLevel ()
	{
		GameManager.Instance.CurrentLevel = 1;
		Player.Open (4);
		Task (5);
		// Tool 5 on level 1 does not end it; tool 4 wins, opening level selection with level 2
		// unlocked and level 3 still locked.
		Assert.Equal (4, Engine.scene);
		Task (4);
		Assert.Equal (2, Preferences.Instance.Level);
		Assert.True (Get<Button> ("Level2").interactable);
		Assert.False (Get<Button> ("Level3").interactable);
		foreach (var (level, tool) in new[] { (2, 5), (3, 2) }) {
			// Level is already 5, so winning level 2 or 3 returns to level selection without
			// lowering it.
			Preferences.Instance.Level = 5;
			GameManager.Instance.CurrentLevel = level;
			Player.Open (4);
			Task (tool);
			Assert.Equal (2, Engine.scene);
			Assert.Equal (5, Preferences.Instance.Level);
		}
	}

	[Fact]
	public void JoystickMovesTheMechanicWhileEnabled ()
	{
		Player.Open (4);
		Transform mechanic = Find ("Mechanic").transform;
		Get<HeroCtrl> ("Mechanic").joystickEnabled = false;
		Play ("axis Horizontal 1", "axis Vertical 0.5", "wait 0.5");
		Assert.Equal (new Vector3 (), mechanic.position);
		// After Close the controls move again: about a second of input at speed 3 gives x near 3
		// and z near 1.5; the axes are zeroed because the stub keeps them in a static table across
		// tests.
		Play ("click Tools", "click Tool1", "wait 0.7", "click Close", "wait 1", "axis Horizontal 0", "axis Vertical 0");
		Assert.InRange (mechanic.position.x, 2.9f, 3.1f);
		Assert.InRange (mechanic.position.z, 1.4f, 1.6f);
	}

	[Fact]
	public void ToolSoundsPlayOneClipAtATime ()
	{
		GameManager.Instance.CurrentLevel = 1;
		Player.Open (4);
		Play ("click Screw", "click Screw", "click Pipe");
		// Splitting on the line into exactly two parts means ScrewSound printed once: a second
		// Screw tap while it plays does not replay it.
		Assert.Equal (2, output.ToString ().Split ("sound ScrewSound").Length);
		int said = output.ToString ().Length;
		Get<MechanicController> ("Mechanic").PlayAudio ("horn");
		// An unknown clip name prints nothing.
		Assert.Equal (said, output.ToString ().Length);
		Assert.True (Get<AudioSource> ("PipeSound").isPlaying);
		Task (1);
		// Finishing a task stops the tool sounds that were playing.
		Assert.False (Get<AudioSource> ("ScrewSound").isPlaying);
		Assert.False (Get<AudioSource> ("PipeSound").isPlaying);
	}
}
