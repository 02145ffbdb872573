/*
 * Shows a checkpoint number that lights up once the bird passes it. init sets the number in a
 * muted colour. The first time the bird's x exceeds the card's, Update reports the checkpoint to
 * PipeMaker and then lets the card fly up and fall back.
 */
using UnityEngine;

public class ScoreCardAI : MonoBehaviour {
	
	private tk2dTextMesh tm;
	private Color _mutedColor = new Color (0.3f, 0.3f, 0.0f, 1.0f);
	private bool madeIt;
	
	private PipeMaker _pm;
	private Transform _bird;
	private float dropSpeed;
    private Transform _transform;
	
	void Awake(){
        _transform = transform;
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		// The bird is read only here, so if PipeMaker has none yet, the card never reacts.
		_bird = _pm._bird;
        tm = _transform.GetChild(0).GetComponent<tk2dTextMesh>();
	}
	
	public void init(int tmVal)
	{
        tm.color = _mutedColor;
		tm.text = tmVal.ToString();
		tm.Commit();
		madeIt = false;
		dropSpeed = 8.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (_bird != null){
            if (_transform.position.x < _bird.position.x && !madeIt)
			{
				// call point scored
				_pm.updateLastCheckpointReached();
				tm.color = Color.yellow;
				tm.Commit();
				madeIt = true;
			}
		}
		
		if (madeIt){
            _transform.Translate(0.0f, dropSpeed * Time.deltaTime, 0.0f);
			// Speed starts at 8 and drops by 9 per second, so the card rises for about 0.9 s and
			// then falls faster and faster.
			dropSpeed -= 9.0f * Time.deltaTime;
		}
	}
}
