/*
 * Drives a collectible pickup that spins in place and is collected when the bird comes near. While
 * isActive, Update animates the model, finds the bird once a game is running, and calls do_collect
 * on overlap. do_collect reports the pickup to PipeMaker according to its kind and parks it far
 * away. reset, called from basicPipe.reset, brings it back to its home local position as
 * uncollected.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	
	public Transform _model;
	
	private CamAI _camScript;
	public AudioClip _coin;
	
	public bool _collected;
	
	private PipeMaker _pm;
	private Transform _bird;
	
	private Transform _transform;
	
	public bool isDiamond;
	public bool isParakeet;
	public bool isTrophy;
	
	private float xdist;
	private float ydist;
	
	/// <summary>
	/// Local position used to park a collected pickup far from its home position.
	/// </summary>
	private Vector3 hiddenPos = new Vector3 (1000.0f, 1000.0f, 5.0f);
	private Vector3 pickUpOffset = new Vector3 (0.0f, 0.0f, 50.0f);
	
	private float push;
	
	private Vector3 homePos;
	
	public bool isActive;
	
	void Awake(){
		
		_transform = transform;
		homePos = _transform.localPosition;
		
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		gameObject.AddComponent<AudioSource>();
		
		_camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
	}
	
	public void reset(){
		_collected = false;
		_transform.localPosition = homePos;
	}
	
	void Update () {
		if (isActive) {
			// Without a model nothing runs, not even the spin or the pickup test.
			if (_model == null){
				return;
			}
			if (isParakeet || isTrophy) {
				_transform.Rotate(0.0f, -60.0f * Time.deltaTime, 0.0f);
			}
			else{
				// Pickups other than parakeets and trophies swing back and forth between about
				// -90.5 and 90.5 degrees instead of turning all the way round.
				push = Mathf.Sin(Time.time * 3.0f) * 90.5f;
				_model.rotation = Quaternion.Euler (0.0f, push, 0.0f);
			}
			
			if (_collected == false) {
				if (_bird != null)
				{
					xdist = Mathf.Abs (_transform.position.x - _bird.position.x);
					ydist = Mathf.Abs (_transform.position.y - _bird.position.y);
					
					// The pickup area is a 2.5 by 2.5 box tested on each axis separately; for
					// example, dx 1.0 with dy 1.2 collects, while dx 1.3 does not.
					if (xdist < 1.25f && ydist < 1.25f) {
						do_collect ();
					}
				}
	
				else {
					
					if (_pm.playingGame == true) {
						_bird = GameObject.FindGameObjectWithTag ("bird").transform;
					}
				}
			}
			}
		}

	private void do_collect() {
		
		// Set first so the test on the next frame cannot collect it again.
		_collected = true;
		_pm.pickUpFX (_transform.position + pickUpOffset);
		play_audio_sound ();
		
		// Kinds are checked in the order parakeet, diamond, trophy, and a pickup with none of
		// these flags counts as a ring.
		if (isParakeet){
			_pm._parakeetCollected = true;
			_transform.localPosition = hiddenPos;
			return;
		}
		
		if (isDiamond){
			_pm.increment_diamond_count ();
			_transform.localPosition = hiddenPos;
			return;
		}
		
		if (isTrophy){
			_pm._collectedTrophy = true;
			_transform.localPosition = hiddenPos;
			return;
		}
		
		_pm.increment_ring_count();
		_transform.localPosition = hiddenPos;
		
	}

	private void play_audio_sound(){
		
		if (_coin != null) {
			_camScript.play_sound (_coin);
		}
		return;
		}
}
