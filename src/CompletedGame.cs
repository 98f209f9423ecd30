/*
 * Inspector-serialized references to the level-completed window, its labels and next button.
 */
using UnityEngine;

[System.Serializable]
public class CompletedGame {
	public GameObject completedWindow;
	public UILabel txtTitle;
	public UILabel txtScore;
	public UILabel txtDescription;
	public GameObject btnNext;
}
