/*
 * Restores normal game speed when the tools menu closes, and reshows the tool indicator.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject toolIndicator;

	public void ToolsMenuClose()
	{
		Time.timeScale = 1;
	}

	public void ReactivateToolIndicator()
	{
		toolIndicator.SetActive (true);
	}
}
