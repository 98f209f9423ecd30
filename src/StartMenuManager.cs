/*
 * Runs the start menu and keeps its state in PlayerPrefs: PassLevel decides whether Continue
 * appears, LockSound (1 sound on, 0 muted) sets child AudioSource volumes and the mute marker, and
 * Mode stores the chosen play type. A new game erases saved progress keys before loading the next
 * scene; Continue loads it with them kept.
 */
using UnityEngine;
using StartApp;

public class StartMenuManager : MonoBehaviour {
	
	public GameObject btnContinue;
	public GameObject SoundLock;
	public GameObject gameWindow;
	public GameObject helpWindow;
	public HightScore highScore;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("PassLevel")) {
			btnContinue.SetActive(true);
		} else {
			btnContinue.SetActive(false);
		}
		// A first run defaults to sound on.
		if (!PlayerPrefs.HasKey("LockSound")) {
			PlayerPrefs.SetInt("LockSound", 1);
		}
		TurnOnOffSound ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			BtnClickExit();
		}
	}
	
	public void BtnClickPlay(GameObject typeObj){
		// The button's name must be an integer or int.Parse throws; zero selects mode 0, any other
		// number mode 1.
		int type = int.Parse (typeObj.name);
		if (type == 0) {
			PlayerPrefs.SetInt ("Mode", 0);
		} else {
			PlayerPrefs.SetInt ("Mode", 1);
		}
		DeleteKeyLatest ();
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	
	public void BtnClickContinue() {
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void BtnClickHelp(){
		gameWindow.SetActive (false);
		helpWindow.SetActive (true);
	}

	public void BtnClickHighScore(){
		gameWindow.SetActive (false);
		highScore.highScoreWindow.SetActive (true);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows Level:0 and
		// Score:0.
		highScore.lblLatestLevel.text = "Level:"+PlayerPrefs.GetInt("PassLevel");
		highScore.lblLatestScore.text = "Score:"+PlayerPrefs.GetInt("Score");
		highScore.lblBestLevel.text = "Level:"+PlayerPrefs.GetInt("BestPassLevel");
		highScore.lblBestScore.text = "Score:"+PlayerPrefs.GetInt("BestScore");
	}
	
	public void BtnCloseHelp(){
		gameWindow.SetActive (true);
		helpWindow.SetActive (false);
		// Also closes the high-score window, so this one handler serves both panels.
		highScore.highScoreWindow.SetActive(false);
	}
	
	public void BtnClickExit(){
		Application.Quit();
	}
	
	public void BtnClickSound(){
		int sound = PlayerPrefs.GetInt ("LockSound");
		// Any stored value other than 1 becomes 1, so the setting always ends as 0 or 1.
		if (sound == 1) {
			sound =0;
			SoundLock.SetActive(true);
		} else {
			sound = 1;
			SoundLock.SetActive(false);
		}
		PlayerPrefs.SetInt ("LockSound", sound);
		TurnOnOffSound ();
	}
	
	private void DeleteKeyLatest() {
		PlayerPrefs.DeleteKey ("PassLevel");
		PlayerPrefs.DeleteKey ("Score");
		PlayerPrefs.DeleteKey ("Search");
		PlayerPrefs.DeleteKey ("Swap");
		PlayerPrefs.DeleteKey ("DataMap");
		PlayerPrefs.DeleteKey ("CurTimeLevel");
	}
	
	private void TurnOnOffSound() {
		int sound = PlayerPrefs.GetInt ("LockSound");
		if (sound == 1) {
			TurnOnOrOffAudioSource(1);
			SoundLock.SetActive(false);
		} else {
			TurnOnOrOffAudioSource(0);
			SoundLock.SetActive(true);
		}
	}
	private void TurnOnOrOffAudioSource(float volum){
		// Covers AudioSources on this object and its active children; volume 0 mutes them without
		// stopping playback.
		AudioSource[] sounds = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource sound in sounds) {
			sound.volume =volum;
		}
	}
}
