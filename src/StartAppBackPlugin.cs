using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartApp.StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		// The back key goes to StartApp first; the app quits only if StartApp did not handle it.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (!StartApp.StartAppWrapper.onBackPressed (gameObject.name)) {
				exit ();
			}
		}
	}

	private void exit(){
		Application.Quit();
	}
}
