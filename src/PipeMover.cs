/*
 * Moves a pipe obstacle up and down on a sine wave and calls the bird's spiked method when the
 * bird passes above the top spike or below the bottom spike. Awake caches the PipeMaker, the
 * camera script, the bird and its controller. init must run before each use: it resets both spike
 * flags, picks a speed and a phase direction, and switches the motion on. PipeMoverSingle.init can
 * clear one of the two flags afterwards, and PipeMaker.playingGame gates the spike checks.
 */
using UnityEngine;

public class PipeMover : MonoBehaviour
{
	private Transform _transform;
	
	private bool goingDown;
	public float my_speed;
	private bool isActive;
	
	public AudioClip slice;
	public CamAI _camScript;
	
	public bool topSpikeActive = true;
	public bool bottomSpikeActive = true;
	
	private bool playingSound;
	
	private PipeMaker _pm;
	public BirdControlller _bc;
	private Transform _bird;
    private Vector3 _vector3 = new Vector3();
	
	
	private	float push;
 	
	void Awake () 
	{
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		// The flag is copied once from basicPipe and later changes there are not followed, so init
		// is what switches motion on.
		isActive = transform.GetComponent<basicPipe>().isActive;
		
		_camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
		_transform = transform;
		
		_bird = GameObject.FindGameObjectWithTag("bird").transform;
		_bc = _bird.GetComponent<BirdControlller>();
	}

	public void init()
	{
		topSpikeActive = true;
		bottomSpikeActive = true;
		
		_vector3 = _transform.position;
		_vector3.Set(_transform.position.x,  0.0f, _transform.position.z);
		// The float overload gives a speed between 1.5 and 2.5 radians per second of Time.time, so
		// one full swing takes about 2.5 to 4.2 seconds.
		my_speed = Random.Range(1.5f, 2.5f);
		
		// The int overload excludes 5, so drawing 0 or 1 from 0..4 gives goingDown a 2 in 5
		// chance.
		if (Random.Range(0,5) < 2)
		{ 
			goingDown = true;
		}
		else{
			goingDown = false;
		}
		
		isActive = true;
	}
	
	private void sliceSound()
	{
		// The sound plays only while the pipe is within 7 units of x = 0.
		if (Mathf.Abs(_transform.position.x) < 7) 
		{
			_camScript.play_sound(slice);
		}
	}
	
	void Update () 
	{
		
		if (isActive) {
			if (goingDown)
			{
				// Height is an absolute y between -2.5 and 2.5 taken from global time, not an
				// offset from the spawn height; for example, Time.time 1 and speed 2 give sin(2) *
				// 2.5, about 2.27.
				push = Mathf.Sin(Time.time * my_speed) * 2.5f;
				
				_vector3.Set(transform.position.x, push, transform.position.z);
				_transform.position = _vector3;
			}
			else{
				// The other phase mirrors the same wave, so neighbouring pipes can move against
				// each other.
				push = -Mathf.Sin(Time.time * my_speed) * 2.5f;
				
				_vector3 = transform.position;
				_vector3.Set(transform.position.x, push, transform.position.z);
				_transform.position = _vector3;
			}
			
			// Spike hits count only while PipeMaker reports a running game, so the pipes keep
			// moving without killing the bird otherwise.
			if (_pm.playingGame == true) {
				
				// check for spikes
				if (topSpikeActive == true){
					// compare diff in x
					if (Mathf.Abs(_transform.position.x - _bird.position.x) < 0.5f){
						// With the bird within half a unit in x, it is spiked when it is more than
						// 1.5 above the pipe centre; for example, pipe y 1.0 and bird y 2.6 gives
						// 2.6 > 2.5.
						if (_bird.position.y > _transform.position.y + 1.5f)
						{
							// spiked can be called on every frame while the bird stays inside this
							// zone.
							if (_bc != null){
								_bc.spiked();
							}
						}
					}
				}
				
				
				
				if (bottomSpikeActive == true){
					// compare diff in x
					if (Mathf.Abs(_transform.position.x - _bird.position.x) < 0.5f){
						// Mirror test for the bottom spike: the bird is more than 1.5 below the
						// pipe centre.
						if (_bird.position.y < _transform.position.y - 1.5f)
						{
							if (_bc != null){
								_bc.spiked();
							}
						}
					}
				}
			}
		}
		else{
			// playingSound is never set true here, so this branch only matters if
			// something else schedules sliceSound.
			if (playingSound){
				killSound();
			}
		}
	}
	
    private void killSound()
	{
		playingSound = false;
		// Stops any pending or repeating Invoke of sliceSound on this component.
		CancelInvoke("sliceSound");
	}
}
