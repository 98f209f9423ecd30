/*
 * Serializable references to the paused window and its level and score labels.
 */
using UnityEngine;

[System.Serializable]
public class PauseGame {
	public GameObject pausedWindow;
	public UILabel txtlevel;
	public UILabel txtScore;
}
