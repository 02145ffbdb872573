/*
 * Animates a stone figure that enters from below, from above or from the sky, and on one of these
 * paths opens to reveal a diamond. init picks the path at random and schedules the moves with
 * Invoke. The moves are LeanTween tweens of the pieces object, and reset undoes the rotation and
 * offsets a previous run left behind. Awake needs children named pieces, head and jaw, and records
 * home positions before the first reset.
 */
using UnityEngine;

public class StoneMan : MonoBehaviour {
	
	private Transform _head;
	private Transform _jaw;
	private Transform _pieces;
	
	public GameObject diamond;
	
	private BirdControlller _birdScript;
	
	private CamAI _camScript;
	public AudioClip stoneOpenSound;
	public AudioClip stoneLand;
	
	
	private Vector3 headHomePos;
	private Vector3 jawHomePos;
	private Vector3 homePos;
	
	private Vector3 _vector3 = new Vector3();
	
	private Vector3 hiddenPos = new Vector3(1000.0f, 1000.0f, 1000.0f);
	
	private float openSpeed = 3.5f;
	
	private float pos;
	
	void Awake(){
		
		_camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
		_pieces = transform.Find("pieces");
		homePos = diamond.transform.localPosition;
		// The diamond starts parked at hiddenPos and appears only when show_diamond restores
		// homePos.
		diamond.transform.localPosition = hiddenPos;
		
		_head = _pieces.Find ("head");
		_jaw = _pieces.Find ("jaw");
		
		headHomePos = _head.localPosition;
		jawHomePos = _jaw.localPosition;
		reset();
	}
	
	public void init(){
		reset();
		// With a 2 in 5 chance the figure starts 20 below, rises at 0.75 s and opens at 1.5 s;
		// this is the only path that shows the diamond.
		if (Random.Range(0,5) < 2){
			_pieces.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
			Invoke("init_normal", 0.75f);
			open_parts_randomly();
		}
		else
		{
			_pieces.localPosition = new Vector3(0.0f, 20.0f, 0.0f);
			// Of the remaining 3 in 5, a 2 in 5 share hangs flipped from the top (6 in 25
			// overall), and the rest drop from the sky (9 in 25 overall).
			if (Random.Range(0,5) < 2){
				
				Invoke ("init_from_top", 0.75f);
				_pieces.Rotate(0.0f, 0.0f, 180.0f);
			}
			else{
			Invoke ("init_sky_drop", 1.0f);
		}
	}
	}
	
	private void reset(){
		// Each path adds its rotation on top of the current one, so the rotation must go back to
		// identity before a new run.
		if (_pieces.rotation != Quaternion.identity)
        {
            _pieces.rotation = Quaternion.identity;
        }
		
		_head.localPosition = headHomePos;
		_jaw.localPosition = jawHomePos;
		diamond.transform.localPosition = hiddenPos;
	}
	private void play_landSound()
	{
		_camScript.play_sound(stoneLand);
        _camScript.shake();
	}
	
	private void open_parts_randomly(){
		
		Invoke ("open", 1.5f);	
	}
	
	private void init_sky_drop()
	{
		// The int Random.Range gives a whole-degree yaw from -30 to 29.
		_pieces.Rotate(0.0f, Random.Range(-30, 30), 0.0f);
		pos = Random.Range(-5.0f, -5.5f);
		
		// Falls over 0.5 s with easeInQuad, speeding up, and plays the landing sound and shakes
		// the camera only on arrival.
		LeanTween.moveLocalY (_pieces.gameObject, pos, 0.5f).setEase (LeanTweenType.easeInQuad).setOnComplete(play_landSound);
				
		_pieces.Rotate(0.0f, 0.0f, Random.Range(-5, 5));			 		
	}
	
	private void init_normal()
	{
		pos = -1.0f;
		// Rises to -1 over 1 s, from 0.75 s to 1.75 s after init; open is scheduled for 1.5 s, so
		// it starts while this rise is still finishing.
		LeanTween.moveLocalY (_pieces.gameObject, pos, 1.0f).setEase (LeanTweenType.easeInExpo);
		_pieces.Rotate(0.0f, 0.0f, Random.Range(-6, 6));	
	}
	
	private void init_from_top()
	{
		pos = Random.Range(6.0f, 6.5f);
		LeanTween.moveLocalY (_pieces.gameObject, pos, 1.0f).setEase (LeanTweenType.easeOutQuad);
		_pieces.Rotate(0.0f, 0.0f, Random.Range(-8, 8));	
	}
	
	private void show_diamond(){
		diamond.transform.localPosition = homePos;
	}
	
	void open () {
		
		// The diamond appears 0.7 s after opening starts, just after the 0.65 s head and jaw
		// tweens end.
		Invoke ("show_diamond", 0.7f);
		
		_camScript.play_sound(stoneOpenSound);
		
		// Head and jaw move to the fixed local heights 2.5 and -2.5, not by an offset from their
		// home positions.
		LeanTween.moveLocalY(_head.gameObject, 2.5f, 0.65f).setEase(LeanTweenType.easeInQuad);
		LeanTween.moveLocalY(_jaw.gameObject, -2.5f, 0.65f).setEase(LeanTweenType.easeInQuad);
	}
	
	void open_head () {
          // A relative move of 2 units up in local space over openSpeed, which is 3.5 s.
          iTween.MoveBy(_head.gameObject, iTween.Hash("y", 2f, "time", openSpeed, 
			"isLocal", true,
			"easetype", "easeInExpo"));
    }

    void open_jaw () {  
          iTween.MoveBy(_jaw.gameObject, iTween.Hash("y", -2f, "time", openSpeed, 
			"isLocal", true,
			"easetype", "easeInExpo"));
    }
}
