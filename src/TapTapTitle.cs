/*
 * Runs the title screen. On a first showing it slides in, spins the _super part, pops four spikes
 * in one after another and brings up the menu; on a replay it switches off its front, back and
 * spinning parts instead. hideME slides the title away. When that tween completes, it detaches the
 * bird, starts the magic door through UI_Controller and deactivates the title.
 */
using UnityEngine;

public class TapTapTitle : MonoBehaviour {
	
	public Transform _front;
	public Transform _back;
	
	private Vector3 homePosFront;
	private Vector3 homePosBack;
	
	public GameObject cliff;
	
	public Transform bird;
	public Transform _super;
	
	public Transform factoryGate;
	
	public GUISkin _skin;
	
	public BirdControlller _birdScript;
	
	public	UI_Controller _uiScript;
	
	public bool replaying;
	
	public GameObject spike_37;
	public GameObject spike_41;
	public GameObject spike_33;
	public GameObject spike_43;
	
	public AudioClip slice;
	public AudioClip titleSweepSound;
	
	private bool uiAvailable = true;

	
	void Start () {
		
		// The spikes start at zero scale so that show_spikes can grow them from nothing.
		spike_33.transform.localScale = Vector3.zero ;
		spike_37.transform.localScale = Vector3.zero;
		spike_41.transform.localScale = Vector3.zero;
		spike_43.transform.localScale = Vector3.zero;
		
		if (uiAvailable){
			_uiScript = GameObject.Find("_UI").GetComponent<UI_Controller>();
		}
		
		_birdScript = bird.GetComponent<BirdControlller>();
		
		
		// Home positions are stored so that show can restart the front and back slide from the
		// same spot.
		homePosFront = _front.position;
		homePosBack = _back.position;
		
		// Timeline: sound at 0.3 s, move to z 13 from 0.3 s to 0.75 s, menu at 0.5 s, spikes from
		// 1.45 s.
		if (!replaying) {
			Invoke("titleSound", 0.3f);
			LeanTween.move(gameObject, new Vector3(0.0f, 0.0f, 13.0f), 0.45f).setDelay(0.3f).setEase(LeanTweenType.easeOutExpo);
			
			Invoke("show_spikes", 1.45f);
			
			if (uiAvailable){
				Invoke("show_UI", 0.5f);
			}
		}
		
		else{
			_front.gameObject.active = false;
			_back.gameObject.active = false;
			_super.gameObject.active = false;
		}
	}
	
	private void titleSound(){

		// audio refers to the AudioSource on this object, so this object needs one.
		audio.PlayOneShot(titleSweepSound);
	}
	
	private void show_spikes(){
		audio.PlayOneShot(slice);
		// Each spike grows over 0.5 s to a scale whose x and y match its field suffix, such as
		// 0.37 for spike_37; the other three follow 0.15 s apart.
		LeanTween.scale(spike_37, new Vector3(0.37f, 0.37f, 1.51f), 0.5f);
		Invoke("show_spike_41", 0.15f);
		Invoke("show_spike_33", 0.3f);
		Invoke ("show_spike_43", 0.45f);
		
	}
	
	private void show_spike_41(){
		
		audio.PlayOneShot(slice);
		LeanTween.scale(spike_41, new Vector3(0.41f, 0.41f, 0.44f), 0.5f);
		
	}
	
	private void show_spike_33(){
		audio.PlayOneShot(slice);
		LeanTween.scale(spike_33, new Vector3(0.33f, 0.33f, 1.32f), 0.5f);
		
	}
	
	private void show_spike_43(){
		audio.PlayOneShot(slice);
		LeanTween.scale(spike_43, new Vector3(0.43f, 0.43f, 0.94f), 0.5f);
	}
	
	private void show_UI(){
		_uiScript.show();
	}
	// Update is called once per frame
	void Update () {
		if (!replaying) {
			_super.Rotate(0.0f, 120.0f * Time.deltaTime, 0.0f);
		}
	}
	
	void show () {
		
		
		_front.position = homePosFront;
		_back.position = homePosBack;
		
        // Both halves move to world x -25 and 25 over 1.5 s at a constant speed.
        iTween.MoveTo(_front.gameObject, iTween.Hash("x", -25.0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "name", "front"));
        iTween.MoveTo(_back.gameObject, iTween.Hash("x", 25.0f, "time", 1.5f, "easetype", iTween.EaseType.linear, "name", "back"));
    }
	
	public void hideME()
	{
		// Cancels a pending Invoke of show so that it cannot start after the title begins leaving.
		CancelInvoke("show");
		LeanTween.moveX(gameObject, -25.0f, 0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete (destroy);
		
	}
	
	
	private void destroy()
	{
		// The bird is detached first because the title's whole hierarchy is deactivated two lines
		// later, and a child bird would be deactivated with it.
		bird.parent = null;
		_uiScript.magicDoor();
		gameObject.SetActiveRecursively(false);
	}
}
