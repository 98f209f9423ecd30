/*
 * Inspector-serialized references to the game-over window and its level and score labels.
 */
using UnityEngine;

[System.Serializable]
public class GameOver {
	public GameObject gameOverWindow;
	public UILabel txtlevel;
	public UILabel txtScore;
}
