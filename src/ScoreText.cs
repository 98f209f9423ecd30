/*
 * Shows a floating text popup: ShowEffect places and fills the label, reveals it and restarts its
 * tweens, and Update moves it up one unit per frame until timeLife seconds pass, then hides it.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
	public TweenAlpha tweenAl;
	public TweenScale tweenScale;
	private UILabel lblText;
	private float curTime = 0;
	public float timeLife =3;
	private Vector3 startLocation;
	// Use this for initialization
	void Start () {
		lblText = gameObject.GetComponent<UILabel>();
		gameObject.SetActive (false);
		tweenAl.duration = timeLife;
		tweenScale.duration = timeLife;
		startLocation = transform.localPosition;
	}
	
	public void ShowEffect(string score,Vector3 pos){
		// A zero vector means no position was given, so the popup returns to where it sat in
		// Start.
		if (pos.magnitude > 0) {
			transform.localPosition = pos;
		} else {
			transform.localPosition = startLocation;
		}
		lblText.text = score;
		// A positive curTime is the running flag Update checks; 0.01 starts it just above zero.
		curTime = 0.01f;
		gameObject.SetActive(true);
		tweenAl.ResetToBeginning();
		tweenAl.PlayForward();
		
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
	}
	
	void Update () {
		if (curTime > 0) {
			curTime += Time.deltaTime;
			transform.localPosition += new Vector3(0,1,0);
		}
		if (curTime > timeLife) {
			curTime = 0;
			gameObject.SetActive (false);
		}
	}
}
