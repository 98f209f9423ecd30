/*
 * Inspector-serialized references to the failed-game window and its title, score and description
 * labels.
 */
using UnityEngine;

[System.Serializable]
public class FailedGame {
	public GameObject failedWindow;
	public UILabel txtTitle;
	public UILabel txtScore;
	public UILabel txtDescription;
}
