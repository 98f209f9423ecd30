/*
 * Serializable references to the high-score window and its latest and best level and score labels.
 */
using UnityEngine;

[System.Serializable]
public class HightScore{
	public GameObject highScoreWindow;
	public UILabel lblLatestLevel;
	public UILabel lblLatestScore;
	public UILabel lblBestLevel;
	public UILabel lblBestScore;
}
