/*
 * Scrolls a reusable level piece each frame while a game is running, and recycles or removes it
 * once it passes x = -15. reset places the piece and turns it, its pickup and its renderers back
 * on; hide_renders turns it off. A piece flagged _usesFactoryGate also tells PipeMaker, once, when
 * it reaches the factory gate.
 */
using UnityEngine;

public class basicPipe : MonoBehaviour {

    
	private PipeMaker _pm;
	public bool collided;
	public bool isActive;
	public bool isStartRock;
	public bool isForegroundElement;
	public bool spawnedForeElement;
	
	public bool isBamboo;
	
	public GameObject pickup;
	private Ring _ringScript;
	

	private Transform _transform;
	public bool notScoreCard = true;
	public Vector3 _vector3 = new Vector3();
	
	public bool isExtraRing;
	
	public bool isParakeet;
	public bool isTrophy;
	
	private Transform _factoryGate;
	public bool _usesFactoryGate;
	
	public MeshRenderer[] _renders;
	 
	
    void Awake () {
		
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		_transform = transform;
        _vector3 = _transform.position;
		_factoryGate = GameObject.FindGameObjectWithTag("factoryGate").transform;
		
		if (pickup != null){
		_ringScript = pickup.GetComponent<Ring>();
		}
		
		// Pieces with renderers start hidden and inactive until reset is called.
		if (_renders.Length != 0){
			hide_renders();
		}
    }

    public void reset(Vector3 pos)
    {
        collided = false;
        _transform.position = pos;
		
		spawnedForeElement = false;
		isActive = true;
		if (pickup != null){
			_ringScript.isActive = true;
			_ringScript.reset();
		}
		// hide_renders disabled this component, so Update needs enabled set back to true.
		enabled = true;
		if (_renders.Length != 0){
			show_renders();
		}
    }
	
	void Update () {
		
		if (isActive){
			if (_pm.playingGame){
				
				
				if (!collided){
					if (_usesFactoryGate) {
					// Fires once per reset, when the piece is less than 1 unit right of the gate
					// or anywhere left of it; collided stops it from repeating.
					if (_transform.position.x - _factoryGate.position.x < 1){
						_pm.factory();
						collided = true;
					}
				}
				}
				// Translate uses local axes, so a rotated piece moves along its own rotated x.
				_transform.Translate(_pm.moveSpeed * Time.deltaTime, 0.0f, 0.0f);
				if (!isForegroundElement){
					
					if (_transform.position.x < -15){
						// Start rocks, parakeets and trophies are used once and destroyed; every
						// other piece is parked at x 15, y 0 until reset brings it back.
						if (isStartRock || isParakeet || isTrophy){
								// destroy it
								Destroy(gameObject);
						}
						else{
							_vector3.Set(15.0f, 0.0f, _transform.position.z);
		                	_transform.position = _vector3;
							
							if (pickup != null){
							// The pickup stops updating until the next reset switches it back on.
							_ringScript.isActive = false;
							}
						}
						isActive = false;
						if (_renders.Length != 0){
							hide_renders();
						}
					}
					
				}
				else{
					
					// Foreground pieces wrap straight to x 15 and keep scrolling without becoming
					// inactive.
					if (_transform.position.x < -15){
						_vector3.Set(15.0f, 0.0f, _transform.position.z);
	                	_transform.position = _vector3;
						
						if (isBamboo){
							// Bamboo wraps to a random height between 0 and 3.
							_vector3.Set(15.0f, Random.Range(0.0f, 3.0f), _transform.position.z);
							_transform.position = _vector3;
						}
					}
				}
			}
		}
		
		
	}
	
	public void hide_renders()
	{
		// Besides hiding the piece, this also stops Update and the scroll until reset;
		// show_renders does not undo that.
		isActive = false;
		enabled = false;
        for (int i = 0; i < _renders.Length; i++){
			_renders[i].enabled = false; 
		}
        
	}
	
	public void show_renders()
	{
        for (int i = 0; i < _renders.Length; i++){
			_renders[i].enabled = true; 
		}
		
		
	}
	
	
}
