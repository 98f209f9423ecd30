/*
 * Serializable audio set: seven clips for game events plus two AudioSource fields, one for actions
 * and one for level sounds.
 */
using UnityEngine;

[System.Serializable]
public class SoundGame {
	public AudioClip clipSelection;
	public AudioClip clipCorrect;
	public AudioClip clipWrong;
	public AudioClip clipLevelCompleted;
	public AudioClip clipLevelLoaded;
	public AudioClip clipLevelSwap;
	public AudioClip clipTrue;
	public AudioSource actionSound;
	public AudioSource levelSound;
}
