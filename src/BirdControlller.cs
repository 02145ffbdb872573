/*
 * Drives the player bird from the title screen through launch to death, working with the
 * PipeMaker, UI_Controller and CamAI objects found by name in Awake. hit_play starts the sequence.
 * One second later getReady builds the model through setup_bird, and a second after that
 * start_playing sets PipeMaker's playingGame flag. While that flag is set, Update turns input into
 * speedY and steerSpeed, eases them toward gravity and their limits, and stores the result in
 * moveSpeed, which LateUpdate writes to the rigidbody. spiked or a collision ends the run through
 * PipeMaker.gameOver and saves the high score; when a ragdoll prefab is set, it also spawns the
 * ragdoll and moves the bird to x -1000.
 */
using UnityEngine;
using System;

public class BirdControlller : MonoBehaviour {

	public int MYBIRDTYPE;
	float speed;
	float speedY;
	public Animation anim;
	public PipeMaker _pm;	
	float boostSpeed;
	/// <summary>
	/// Update lerps speed toward max_speed + boostSpeed, then clamps it to between -max_speed and
	/// max_speed + boostSpeed.
	/// </summary>
	float max_speed = 2f;

	//fx
	public GameObject birdHitFX;
	public AudioClip deathHitSoundFX;
	public AudioClip flapSound;

	//start of game
	public bool onTitleScreen;
	public GameObject TapTitleSpinner;
	public tk2dTextMesh instructions;

	public GameObject ragdoll;
	CamAI _camScript;

	/// <summary>
	/// Time of the last mouse release on the title screen; a press within 0.3 s of it counts as the
	/// double tap that starts play.
	/// </summary>
	float _lastTap;

	public GameObject _diffSlider;
	public GameObject _playButton;

	public AudioClip coinSound;
	public bool replaying;

	public AudioClip GetReadySound;

	Transform _transform;

	/// <summary>
	/// GameObject.Find returns null when no object has that name, so each named object must exist
	/// in the scene or the GetComponent call throws.
	/// </summary>
	void Awake () {
		_uiScript = GameObject.Find ("_UI").GetComponent<UI_Controller> ();
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		_camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
	}
	// Use this for initialization
	void Start () {

		if(PlayerPrefs.HasKey("Bird Type"))
		{
			MYBIRDTYPE = PlayerPrefs.GetInt("Bird Type");

		}
		else
		{
			// On first run the key is written as 0, so the cardinal is the default and later reads
			// find the key.
			PlayerPrefs.SetInt("Bird Type",0);
			MYBIRDTYPE = PlayerPrefs.GetInt("Bird Type");
		}

		_lastTapTime = Time.time;

		_transform = transform;

		//basically a global timer
		_lastTap = Time.time;

		if (instructions != null) {
			instructions.text = string.Empty;
			instructions.Commit ();
		}

		// Title-screen taps are ignored until allowStart sets onTitleScreen 1.5 s after Start.
		Invoke("allowStart", 1.5f);
	}

	float _lastTapTime;

	//fx
	public GameObject curseWords;
	public AudioClip birdTalk1;
	public AudioClip birdTalk2;
	public AudioClip birdTalk3;
	public AudioClip birdTalk4;
	public AudioClip stoneLaughSound;
	public AudioClip birdLaunchSound;
	enum BIRDTYPE {CARDINAL,PARAKEET}
	public GameObject Cardinal_model;
	public GameObject Parakeet_model;
	public AudioClip CardinalFlapSound;
	public AudioClip ParakeetFlapSound;
	public GameObject Ragdoll_Cardinal;
	public GameObject Ragdoll_Parakeet;

	UI_Controller _uiScript;

	public int GAME_MODE;

	/// <summary>
	/// MBT 0 builds the cardinal and MBT 1 the parakeet, each with its own tuning. Any other value
	/// builds the cardinal model and sounds but leaves the tuning fields as they were.
	/// </summary>
	public void setup_bird(int MBT)
	{
		GAME_MODE =_pm.GAME_MODE;

		//not the best way to do this but I have to destroy before
		//re-instantiating bird
		if(transform.childCount >= 1)
		{
			// Only the first child is removed, and Destroy takes effect at the end of the frame.
			Destroy(transform.GetChild(0).gameObject);
		}

		GameObject _birdMade;

		switch (MBT)
		 {
		case 0:
			_birdMade = Instantiate(Cardinal_model,Vector3.zero,Quaternion.identity) as GameObject;
			flapSound = CardinalFlapSound;
			ragdoll = Ragdoll_Cardinal;
			SPEEDY_MAX = 9f;
			FLAP_POWER = 8f;
			FLAP_INC_RATE = .25f;
			FLAP_POWER_MIN = 5f;
			FLAP_POWER_MAX = 15f;
			_gravity = -14f;
			// Mode 0 pulls physics gravity along -x, and Update then applies speedY to x velocity,
			// so flight runs sideways with softer tuning.
			if(GAME_MODE == 0)
			{
				GRAVITY_CHANGE_RATE = 1.05f;
				FLAP_INC_RATE = .10f;
				FLAP_POWER_MIN = 2f;
				SPEEDY_MAX = 2.5f;				
				Physics.gravity = new Vector3(-30,0,0);
			}
			else
			{
				Physics.gravity = new Vector3(0,-30,0);
				GRAVITY_CHANGE_RATE = 1.75f;
			}

				break;
			//PARAKEET
		case 1:

			_birdMade = Instantiate(Parakeet_model,Vector3.zero,Quaternion.identity) as GameObject;
			FLAP_POWER = 1f;
			FLAP_POWER_MIN = 2f;
			FLAP_INC_RATE = .10f;
			FLAP_POWER_MAX = 2f;
			GRAVITY_CHANGE_RATE = 3f;
			_gravity = -10f;
			flapSound = ParakeetFlapSound;
			ragdoll = Ragdoll_Parakeet;
			SPEEDY_MAX = 8f;
			GetComponent<SphereCollider>().radius = .2f;
			GetComponent<SphereCollider>().center = new Vector3(0,.08f,0);
				break;
			default:
				_birdMade = Instantiate(Cardinal_model,Vector3.zero,Quaternion.identity) as GameObject;
				flapSound = CardinalFlapSound;
				ragdoll = Ragdoll_Cardinal;
				break;
			}

		_birdMade.transform.parent = transform;
		_birdMade.transform.localPosition = new Vector3(0,0,-22f);
		_birdMade.transform.localRotation = Quaternion.Euler(0,130.6f,0);

		anim = _birdMade.GetComponent<Animation>();
		_pm._bird = transform;
		_pm._birdScript = transform.GetComponent<BirdControlller>();

		//fix for ugly bird :(
		switch (GAME_MODE)
		{
		case 0:
			// In mode 0 the model is turned 90 degrees about z to face the sideways flight.
			_birdMade.transform.localRotation = Quaternion.Euler(0,180,90f);
			_birdMade.transform.localPosition = new Vector3(-.2f,.2f,-22f);
			break;
		default:
			break;
		}

		// These checks read MYBIRDTYPE, not MBT. Once playing, Update overwrites this speed every
		// frame with flapSpeed.
		if(MYBIRDTYPE==0)
		{
			anim["player_fly"].speed = 1f;
		}
		if(MYBIRDTYPE==1)
		{
			anim["player_fly"].speed = 1.7f;
		}
	}

	/// <summary>
	/// setup_bird overwrites these defaults for each bird type.
	/// </summary>
	public float FLAP_POWER = 8f;
	float FLAP_INC_RATE = 3.75f;
	float FLAP_POWER_MIN = 5f;
	float FLAP_POWER_MAX = 15f;
	float _gravity = -14f;

	float BIRD_SCALE = 1f;
	float GRAVITY_CHANGE_RATE = 1.65f;
	float SPEEDY_MAX = 7f;

	/// <summary>
	/// Each flap raises FLAP_POWER by FLAP_INC_RATE and adds the new power to speedY. For a
	/// cardinal outside mode 0, 8 becomes 8.25, and Update then clamps speedY to SPEEDY_MAX 9.
	/// flapSpeed 5 speeds up the wing animation.
	/// </summary>
	private void flap () {
		audio.Stop();
		audio.PlayOneShot(flapSound);	
		FLAP_POWER += FLAP_INC_RATE;
		speedY +=FLAP_POWER;
		flapSpeed = 5f;
	}

	void allowStart()
	{
		onTitleScreen = true;
	}

	public void play_sound(AudioClip a)
	{
		audio.PlayOneShot(a);
	}

	/// <summary>
	/// A parent, when present, must carry a basicPipe component.
	/// </summary>
	public void hit_play()
	{
		if (instructions != null) {
			instructions.text = "GET READY";
			instructions.Commit ();
		}

		onTitleScreen  = false;
		Invoke("getReady",1f);
		if (TapTitleSpinner!=null) {
			TapTitleSpinner.GetComponent<TapTapTitle>().hideME();
		}
		if (uiAvailable) {
			_uiScript.hide ();
		}
		if(_transform.parent !=null)
		{
			_transform.parent.GetComponent<basicPipe>().isActive = true;
		}
	}

	void Update () {

		//title screen
		if (onTitleScreen && !uiAvailable) {
			// The first tap's release plays the coin sound and records the time, and a second
			// press under 0.3 s later starts play.
			if (Input.GetMouseButtonDown (0) && Time.time - _lastTap < .3f) {
				hit_play();
				onTitleScreen = false;
			}
			if (Input.GetMouseButtonUp (0)) {
				_camScript.play_sound (coinSound);
				_lastTap = Time.time;
			}
		}
		//playing
		if (_pm.playingGame) {
			switch (MYBIRDTYPE)
			{
			case 0:
				handle_cardinal_input();
				break;
			case 1:
				handle_parakeet_input();
				break;
			}
			// Power built up by rapid flaps slowly bleeds back toward FLAP_POWER_MIN.
			FLAP_POWER = Mathf.Lerp (FLAP_POWER, FLAP_POWER_MIN, Time.deltaTime * .05f);
		
			speed = Mathf.Lerp (speed, max_speed + boostSpeed, Time.deltaTime * .5f);
			speed = Mathf.Clamp (speed, -max_speed, max_speed + boostSpeed);
			// The lower bound of -3000 leaves falling effectively unlimited; only the upward speed
			// is capped.
			speedY = Mathf.Clamp (speedY, -3000, SPEEDY_MAX);

			// speedY eases toward _gravity. For a cardinal outside mode 0 at 60 fps, the factor is
			// 1.75/60 ≈ 0.029, so 9 moves to about 9 - 23*0.029 ≈ 8.33 in one frame.
			speedY = Mathf.Lerp (speedY, _gravity, Time.deltaTime * GRAVITY_CHANGE_RATE);

			if (rigidbody) {
				switch (GAME_MODE) {
				case 0:
					// In mode 0, speedY drives x and steerSpeed drives y, and steerSpeed drifts
					// back toward zero.
					_vector3.Set(speedY,steerSpeed,rigidbody.velocity.z);
					steerSpeed = Mathf.Lerp(steerSpeed,0f, Time.deltaTime * .2f);
					break;
				default:
					_vector3.Set(0, speedY, rigidbody.velocity.z);
					break;
				}

				// Velocity is applied in LateUpdate, after every Update has run.
				moveSpeed = _vector3;
			}

			// flapSpeed decays from 5 toward 0, so the wings slow down between flaps.
			flapSpeed = Mathf.Lerp (flapSpeed, 0f, Time.deltaTime * 2.5f);
			anim["player_fly"].speed = flapSpeed;
		}
	}

	void handle_cardinal_input()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
			flap();
			if(GAME_MODE == 0)
			{
				// With a screen height of 1000, a tap at y 800 gives _diff -300, which exceeds
				// 250, so steerSpeed gains 2. A tap near the middle moves steerSpeed 0.55 toward
				// zero, though at exactly 0 it goes to -0.55.
				var _diff = Screen.height *.5f - Input.mousePosition.y;
				if(Mathf.Abs(_diff)>Screen.height *.25f)
				{
					if(_diff < 0)
					{
						steerSpeed +=2f;
					}
					else
					{
						steerSpeed -=2f;
					}
				}
				else
				{
					if(steerSpeed < 0)
					{
						steerSpeed += .55f;
					}
					else
					{
						steerSpeed -= .55f;						
					}
				}
				steerSpeed = Mathf.Clamp(steerSpeed,-3f,3f);
			}
		}
	}

	void handle_parakeet_input()
	{
		if (Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0)) {
			// Holding the input flaps at most once every 0.06 s, about 16 times a second.
			if(Time.time - _lastTapTime >.06f)
			{
				_lastTapTime = Time.time;
				flap();
			}
		}
	}
	
	//flapping speed
	float flapSpeed =1f;
	bool uiAvailable = true;

	void getReady()
	{
		// The model comes from the UI's current bird choice, not from MYBIRDTYPE.
		setup_bird (_uiScript._currentBird);

		anim.CrossFade("player_crouch");
		Invoke ("start_playing", 1f);

		if (rigidbody) {
			rigidbody.isKinematic = false;
		}
	}

	void start_playing()
	{
		if (instructions != null) {
			instructions.text = string.Empty;
			instructions.Commit ();
		}

		anim.Play ("player_fly", PlayMode.StopAll);
		// playingGame is set before the launch flap, so Update takes over from the next frame.
		_pm.playingGame = true;
		// A power of 20 gives the opening flap a strong launch, after which Update lets it decay.
		FLAP_POWER = 20f;
		flap ();
		// Turning off the trigger is what lets OnCollisionEnter fire during play.
		GetComponent<Collider>().isTrigger = false;
		_pm.factory ();
		_camScript.play_sound (birdLaunchSound);
	}

	private Vector3 moveSpeed = Vector3.zero;

	void LateUpdate () {
		if (_pm.playingGame) {
			if (rigidbody) {
				rigidbody.velocity = moveSpeed;
			}
		}
	}

		/// <summary>
		/// Death without a collision contact: the ragdoll is pushed from the bird's own position.
		/// </summary>
		public void spiked()
		{
		// The playingGame guard makes calls outside a run do nothing.
		if (_pm.playingGame) {
				audio.Stop();
				_camScript.play_sound (deathHitSoundFX);
				anim.Stop ();
				_pm.gameOver ();
			if (birdHitFX != null) {
				GameObject _newFX = CFX_SpawnSystem.GetNextObject (birdHitFX, true);
				_vector3 = _transform.position;
				_newFX.transform.position = _vector3;
			}
				if (rigidbody) {
					rigidbody.velocity = Vector3.zero;
					rigidbody.collider.isTrigger = true;
					// Becoming a trigger with free constraints stops the body from colliding again
					// after death.
					rigidbody.constraints = RigidbodyConstraints.None;
				}

			//save high score
			int _myhs = PlayerPrefs.GetInt("highscore");
			if(_pm.last_checkpoint_reached>_myhs)
			{
				PlayerPrefs.SetInt("highscore",_pm.last_checkpoint_reached);
			}

				if (ragdoll != null) {
					GameObject _ragdolllMade = (GameObject)Instantiate(ragdoll,_transform.position,Quaternion.identity);
					_ragdolllMade.GetComponent<Ragdoll>().hit (_transform.position);

					_pm._ragdoll = _ragdolllMade;

					GameObject _curse = Instantiate (curseWords, Vector3.zero, Quaternion.identity) as GameObject;
					Destroy (_curse, 1f);

					// The integer Range excludes its maximum, giving 0 to 3, one value for each
					// talk clip.
					var _talk = UnityEngine.Random.Range (0, 4);
					switch (_talk) {
					case 0:
						_camScript.play_sound (birdTalk1);
						break;
					case 1:
						_camScript.play_sound (birdTalk2);
						break;
					case 2:
						_camScript.play_sound (birdTalk3);
						break;
					default:
						_camScript.play_sound (birdTalk4);
						break;
					}

					_vector3 = _transform.position;
					// Set replaces all three components, placing the bird at x -1000, y 0 while
					// the ragdoll takes its place.
					_vector3.Set(-1000f, 0, _transform.position.z);
					_transform.position = _vector3;
				}
			}
		}

	void OnCollisionEnter (Collision col) {

		if (_pm.playingGame) {
			audio.Stop();
			anim.Stop ();
			_pm.gameOver ();
			
			if (birdHitFX != null) {
				GameObject _newFX = CFX_SpawnSystem.GetNextObject (birdHitFX, true);
				// The hit effect is placed at z 15 at the bird's x and y.
				_newFX.transform.position = new Vector3(_transform.position.x,_transform.position.y,15f);
			}
			if (rigidbody != null) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.collider.isTrigger = true;
				rigidbody.constraints = RigidbodyConstraints.None;
			}

			//save high score
			int _myhs = PlayerPrefs.GetInt("highscore");
			if(_pm.last_checkpoint_reached>_myhs)
			{
				PlayerPrefs.SetInt("highscore",_pm.last_checkpoint_reached);
			}

			if (ragdoll != null) {
				GameObject _ragdolllMade = (GameObject)Instantiate(ragdoll,_transform.position,Quaternion.identity);
				// The first contact point is where the ragdoll receives its push.
				Vector3 _bump = col.contacts[0].point;
				_pm._ragdoll = _ragdolllMade;
				_ragdolllMade.GetComponent<Ragdoll>().hit (_bump);

				GameObject _curse = Instantiate (curseWords, Vector3.zero, Quaternion.identity) as GameObject;
				Destroy (_curse, 1f);

				// Hitting an object tagged stoneman plays the laugh in place of the death hit
				// sound.
				if(col.transform.tag == "stoneman")
				{
					_camScript.play_sound(stoneLaughSound);
				}
				else
				{
					_camScript.play_sound(deathHitSoundFX);
				}

				var _talk = UnityEngine.Random.Range (0, 4);
				switch (_talk) {
				case 0:
					_camScript.play_sound (birdTalk1);
					break;
				case 1:
					_camScript.play_sound (birdTalk2);
					break;
				case 2:
					_camScript.play_sound (birdTalk3);
					break;
				default:
					_camScript.play_sound (birdTalk4);
					break;
				}

				_vector3 = _transform.position;
				_vector3.Set(-1000f, 0, _transform.position.z);
				_transform.position = _vector3;
			}
		}
	}

	/// <summary>
	/// Changed only in mode 0, through the screen-position taps.
	/// </summary>
	float steerSpeed;
	/// <summary>
	/// Scratch vector shared by Update and both death paths.
	/// </summary>
	Vector3 _vector3 = new Vector3();
}
