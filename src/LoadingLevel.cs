/*
 * Fills a progress bar over totalTimeLoading seconds while a coroutine requests ads, then either
 * loads the next scene in start mode or asks GamePlay to create a new level and hides itself.
 */
using UnityEngine;
using System.Collections;

public class LoadingLevel : MonoBehaviour {
	
	public UISlider progressBar;
	public bool isLoadingStart = true;
	public float totalTimeLoading = 3;
	private float curTime = 0;

	// Use this for initialization
	void Start () {
		if (isLoadingStart) {
			StartCoroutine (LoadStartApp ());
		} else {
			StartCoroutine(LoadAdmob());
		}
	}
	
	IEnumerator LoadStartApp(){
		StartApp.StartAppWrapper.loadAd ();
		yield return new WaitForSeconds (totalTimeLoading);
		StartApp.StartAppWrapper.showAd ();
	}

	IEnumerator LoadAdmob(){
		GoogleMobileAdsScript.RequestInterstitial();
		GoogleMobileAdsScript.CreateBanner();
		yield return new WaitForSeconds (totalTimeLoading);
	}
	void Update () {
		if (curTime > totalTimeLoading) {
			progressBar.value = 1;
			if(!isLoadingStart){
				GamePlay.instance.CreateNewLevel();
				// Deactivating stops Update, so CreateNewLevel runs only once.
				gameObject.SetActive(false);
			}else{
				Application.LoadLevel(Application.loadedLevel+1);
			}
			
		} else {
			curTime += Time.deltaTime;
			// With totalTimeLoading 3, after 1.5 s the bar reads 0.5.
			progressBar.value = curTime/totalTimeLoading;
		}
	}
}
