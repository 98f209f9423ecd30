/*
 * Drives one board item: an accepted press shows its selection marker and passes its GameObject to
 * GamePlay.instance.SelectOneItem. Other code can store its grid position, play or blink it, or
 * replace it with an effect. Start must cache the sprite before Update can blink it.
 */
using UnityEngine;
using System.Collections;

public class ItemScript : MonoBehaviour {
	private const float TIMEBLINKMAX = 0.3f;
	public GameObject selectedObj;
	public GameObject effectPrefab;
	public TweenAlpha tAlpha;
	public TweenScale tScale;
	private Vector2 pos;
	private bool isBlink=false;
	private float timeBlink=0;
	private int countBlink =0;
	
	private UISprite sprite;
	private bool isPressed =false;

	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();
	}

	public void SetPos(Vector2 p){
		pos = p;
	}
	
	public Vector2 GetPos(){
		return pos;
	}
	
	/// <summary>
	/// isPressed ignores repeat presses until the release or OnClick clears it.
	/// </summary>
	void OnPress(bool isDown){
		if(!isDown)
			isPressed= false;
		if(isPressed || !isDown)
			return;
		isPressed= true;

		ToggleSelected (true);
		GamePlay.instance.SelectOneItem(this.gameObject);
	}

	void OnClick(){
		isPressed= false;
	}
	public void ToggleSelected(bool isShowSelected){
		selectedObj.SetActive (isShowSelected);
	}
	public void DestroyMe(){
		GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject;
		effect.transform.parent = transform.parent;
		// The effect sits at the item's local position moved one unit toward negative z; it lives
		// one second, while the item is destroyed at once.
		effect.transform.localPosition = transform.localPosition + new Vector3(0, 0, -1);
		Destroy(effect, 1.0f);
		Destroy(this.gameObject);
	}

	public void ShowEffects(){
		tAlpha.enabled = true;
		tAlpha.ResetToBeginning();
		tAlpha.PlayForward();
		
		tScale.enabled = true;
		tScale.ResetToBeginning();
		tScale.PlayForward();
		// After two seconds the coroutine disables both tweens, whether or not they have finished
		// playing.
		StartCoroutine (TurnOffEffects ());
	}
	
	IEnumerator TurnOffEffects(){
		yield return new WaitForSeconds (2);
		tAlpha.enabled = false;
		tScale.enabled = false;
	}

	public void StartBlink(){
		isBlink = true;
		timeBlink = 0;
		countBlink =0;
	}
	void Update(){
		if (isBlink) {
			timeBlink+= Time.deltaTime;
			// Each blink cycle lasts 0.6 s: hidden while timeBlink is under 0.3, shown up to 0.6,
			// then the timer resets and countBlink rises; after three cycles, about 1.8 s,
			// blinking stops with the sprite forced visible.
			if(timeBlink< TIMEBLINKMAX){
				sprite.enabled =false;
			}else if(timeBlink>TIMEBLINKMAX*2){
				timeBlink = 0;
				countBlink ++;
			}else{
				sprite.enabled =true;
			}
			if(countBlink >=3){
				isBlink = false;
				timeBlink =0;
				sprite.enabled = true;
				countBlink =0;
			}
		}
	}
}
