/*
 * Controls the main menu and the options panel. Start restores saved settings from PlayerPrefs, or
 * writes defaults on a first run, and init then parks every menu item off to the sides. show and
 * show_replay slide play, quit and options back in. show_options brings in the difficulty slider
 * and the bird changer, and hide_options commits a changed bird choice and returns to the menu.
 * Difficulty goes to PipeMaker.setSpeedFromUIDIFF and places the factory gate, and magicDoor
 * spawns a door according to PipeMaker.GAME_MODE.
 */
using UnityEngine;

public class UI_Controller : MonoBehaviour {
	
	public GameObject _play;
	public GameObject _options;
	public GameObject _quit;
	
	public GameObject _diffSlider;
	public GameObject _diffDone;
	
	public GameObject _changeBird;
	
	public tk2dUIItem _playUIITEM;
	public tk2dTextMesh _playText;
	
	public tk2dUIScrollbar _diffScript;
	
	public Transform factoryGate;

	public GameObject _alert;
	public GameObject _alertText;

	public PipeMaker _pm;
	public GameObject _pmObject;
	
	public int _currentBird;
	private int _lastKnownBirdSelect;
	
	public GameObject _cardinal;
	public GameObject _parakeet;
	
	public GameObject _cardinalModel;
	public GameObject _parakettModel;
	
	public GameObject BirdContainer;
	
	public bool isReplay;
	
	public GameObject _magicDoor;
	// Use this for initialization
	void Start () {
		BirdContainer = GameObject.FindGameObjectWithTag("bird");
		_pmObject = GameObject.Find("PipeMaker");
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		
		// Without a saved value the slider starts in the middle at 0.5, and update_diff_value then
		// saves that value.
		if (PlayerPrefs.HasKey("Game Difficulty")) {
			_diffScript.Value = PlayerPrefs.GetFloat("Game Difficulty");
		}
		else{
			_diffScript.Value = 0.5f;
		}
		update_diff_value();
		
		// The New Install key marks a launch that has already run hard_reset; only then are the
		// alert flag and the parakeet unlock read back.
		if (PlayerPrefs.HasKey("New Install")) {
							
			if (PlayerPrefs.GetInt("show alert") == 1)
			{
				setAlert();
			}
									
			if (PlayerPrefs.GetInt ("Parakeet Collected") == 1)
			{
				_pm._parakeetCollected = true;
			}
		}
		
		else{
			hard_reset();
		}
		
		// Read after any hard_reset, so a first run starts on bird 0; _lastKnownBirdSelect is
		// later compared with _currentBird to detect a change.
		_lastKnownBirdSelect = PlayerPrefs.GetInt("Bird Type");
		_currentBird = _lastKnownBirdSelect;
		
		init();
	}
	
	public void setAlert()
	{
		_alert.GetComponent<AlertIcon>().show_alert();
		_alertText.GetComponent<AlertMessage>().show_message(PlayerPrefs.GetString("alert text"));
	}
	
	private void hard_reset()
	{
		// Writing New Install makes the next launch take the restore branch in Start.
		PlayerPrefs.SetString("New Install", "yes");
		PlayerPrefs.SetInt("Parakeet Collected", 0);
		PlayerPrefs.SetInt("show alert", 0);
		PlayerPrefs.SetString("alert text", "nothing");
		PlayerPrefs.SetInt("Bird Type", 0);
		_pm._parakeetCollected = false;
	}
	
	public void change_bird_toggle()
	{
		// Cycles through two birds: 0 goes to 1, and 1 goes to 2, which wraps to 0.
		_currentBird++;
		if (_currentBird >= 2){
			_currentBird = 0;
		}
		
		// Both birds are hidden first so that only the selected one stays active.
		hide_birds();
		
		switch(_currentBird){
		case 0:
			_cardinal.SetActiveRecursively(true);
			break;
		case 1:
			_parakeet.SetActiveRecursively(true);
			break;
		}
	}
	
	private void hide_birds(){
		_cardinal.SetActiveRecursively(false);
		_parakeet.SetActiveRecursively(false);
	}
	
	public void update_diff_value()
	{
		PlayerPrefs.SetFloat("Game Difficulty", _diffScript.Value);
		
		if (!_pm.WEB_VERSION){
			// Higher difficulty moves the gate left: a value of 0.5 gives x = 7.85 - 0.55 = 7.3
			// and passes the offset -4 - 0.575 = -4.575 to PipeMaker.
			factoryGate.position = new Vector3(7.85f - (_diffScript.Value * 1.10f), 0.0f, 0.0f);
			
			float uifactoryOffset =  -4.0f - (_diffScript.Value * 1.15f);
			_pm.setSpeedFromUIDIFF(uifactoryOffset);
		}
		else{
			// The web build only places the gate, from x 0 at value 0 up to 7.5 at value 1.
			factoryGate.position = new Vector3(_diffScript.Value * 7.5f, 0.0f, 0.0f);
		}
		
	}
	
	public void change_play_to_retry()
	{
		// The play button's release message now goes to the PipeMaker object and calls do_restart
		// there.
		_playUIITEM.sendMessageTarget = _pmObject;
		_playUIITEM.SendMessageOnReleaseMethodName = "do_restart";	
		_playText.text = "RETRY";
		// tk2d text meshes rebuild only on Commit, so the new label appears after this call.
		_playText.Commit();
	}
	
	public void quit_game()
	{
		Application.Quit();
	}
	
	private void reload_replay(){
		
		_pm.retry();
	}
	
	private void init()
	{
		// Parks play on the left, quit on the right and options below, keeping their other axes,
		// so the tweens in show slide them in from there.
		_play.transform.localPosition = new Vector3(-12.0f, _play.transform.localPosition.y, _play.transform.localPosition.z);
		_quit.transform.localPosition = new Vector3(12.0f, _quit.transform.localPosition.y, _quit.transform.localPosition.z);
		_options.transform.localPosition = new Vector3(_options.transform.localPosition.x, -15.0f, _options.transform.localPosition.z);
		_changeBird.transform.localPosition = new Vector3(-15.0f, -3.0f, _changeBird.transform.localPosition.z);
		
		_diffSlider.transform.localPosition = new Vector3(-17.25f, -2.965694f, 0.0f);
		_diffDone.transform.localPosition = new Vector3(12.0f, -2.5f, 0.0f);
		
		// Also re-applies the difficulty, so the gate and speed match the slider whenever the menu
		// is reset.
		update_diff_value();
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		hide_birds();
		
		// Only 0 and 1 are handled; any other stored bird type leaves both birds hidden.
		switch(_currentBird){
		case 0:
			_cardinal.SetActiveRecursively(true);
			break;
		case 1:
			_parakeet.SetActiveRecursively(true);
			break;
		}
		
		LeanTween.moveLocalX(_play, -2.5f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(_quit, 3.0f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalY(_options, -2.75f, 0.25f).setEase(LeanTweenType.easeOutQuad);
	}
	
	public void show_replay()
	{
		// Shifts both bird models a quarter unit left for the replay menu; the rest matches show.
		_cardinalModel.transform.localPosition = new Vector3(-0.25f, 0.0f, 0.0f);
		_parakettModel.transform.localPosition = new Vector3(-0.25f, 0.0f, 0.0f);
		isReplay = true;
		
		gameObject.SetActiveRecursively(true);
		hide_birds();
		switch(_currentBird){
		case 0:
			_cardinal.SetActiveRecursively(true);
			break;
		case 1:
			_parakeet.SetActiveRecursively(true);
			break;
		}
		
		LeanTween.moveLocalX(_play, -2.5f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(_quit, 3.0f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalY(_options, -2.75f, 0.25f).setEase(LeanTweenType.easeOutQuad);
	}
	
	public void hide()
	{
		// Positions are reset before deactivating so that the next show slides in from the parked
		// positions.
		init();
		gameObject.SetActiveRecursively(false);
	}
	
	public void show_options()
	{
		// init first sends the main buttons back out so that the options items can take their
		// place.
		init();
		LeanTween.moveLocalX(_diffSlider, -2.25f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocalX(_diffDone, 5.25f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		
		// The bird changer is offered only after the parakeet has been collected.
		if (_pm._parakeetCollected){
		LeanTween.moveLocalX(_changeBird, -6.75f, 0.25f).setEase(LeanTweenType.easeOutQuad);
		}
	}
	
	public void show_bird()
	{
		BirdContainer.transform.position = new Vector3(0.0f, -0.4f, 0.0f);
	}
	
	public void magicDoor()
	{
		// Mode 0 spawns the door rotated -90 degrees about z and turns the foreground off; mode 1
		// spawns it upright and spawns the foreground; any other mode does nothing.
		switch(_pm.GAME_MODE)
		{
		case 0:
			_magicDoor.GetComponent<MagicDoor>().spawn(new Vector3(0.0f, 0.0f, 20.0f), Quaternion.Euler (0,0, -90));
			_pm.deactivate_foreground();
			break;
			
		case 1:
			_magicDoor.GetComponent<MagicDoor>().spawn(new Vector3(0.0f, 0.0f, 20.0f), Quaternion.identity);
			_pm.spawnForeGround();
			break;
		
		}
		
	}
	
	public void hide_options(){
		

		_alert.GetComponent<AlertIcon>().hide();
		_alertText.GetComponent<AlertMessage>().hide();
		
		// The bird is saved and applied only when it changed since the last commit, both on the
		// bird controller and in PlayerPrefs.
		if (_currentBird != _lastKnownBirdSelect){
			_lastKnownBirdSelect = _currentBird;
			BirdContainer.GetComponent<BirdControlller>().MYBIRDTYPE = _currentBird;
			PlayerPrefs.SetInt("Bird Type", _lastKnownBirdSelect);
		}
		// init clears the options items before show brings the main buttons back.
		init ();
		show();
	}

}
