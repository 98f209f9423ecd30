/*
 * Serializable HUD state: search and swap counters starting at five, score from zero, a mode
 * value, plus Inspector-assigned window, labels, time slider and ScoreText popups.
 */
using UnityEngine;

[System.Serializable]
public class HUDGame {
	public GameObject hudWindow;
	public int search = 5;
	public int swap = 5;
	public int score = 0;
	public int mode;
	
	public UILabel txtlevel;
	public UILabel txtsearch;
	public UILabel txtswap;
	public UILabel txtscore;
	public UISlider timeLine;
	public ScoreText lblNameItem;
	public ScoreText scoreText;
	public UILabel lblMode;
}
