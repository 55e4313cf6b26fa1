using UnityEngine;

// The game's state across scenes: the level and car chosen, the tool in hand and the level's
// objectives left.
public class GameManager {
	public static GameManager Instance = new GameManager ();

	public int CurrentLevel;
	public int currentCar;
	public int currentTool;
	public int SessionStatus;
	public int Objectives;

	public void LevelCheck ()
	{
		// With no objectives left the level is won: the next level opens and the level selection
		// shows it. Level never goes down.
		if (Objectives == 0) {
			if (Preferences.Instance.Level < CurrentLevel + 1) {
				Preferences.Instance.Level = CurrentLevel + 1;
			}
			Application.LoadLevel (2);
		}
	}
}
