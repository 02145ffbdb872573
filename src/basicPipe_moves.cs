/*
 * Recycles a pipe or scenery object by its distance behind the bird. Each frame, while the object
 * is active and the game is playing, a non-foreground object that falls 30 units behind the bird
 * is deactivated. It is then destroyed if it is the start rock, or otherwise parked at that
 * cutoff. Foreground objects jump to 15 ahead of the bird instead. A layer 10 trigger calls
 * PipeMaker.factory, and reset re-arms the object.
 */
using UnityEngine;

public class basicPipe_moves : MonoBehaviour {
	
	public bool isActive;
	
	public bool isStartRock;
	public bool isForegroundElement;
	
	private PipeMaker _pm;
	private bool collided;
	
	public bool spawnedForeElement;
	
	public bool isBamboo;
	public bool notScoreCard = true;
	
	public GameObject pickup;
	
	private Transform _transform;
	private Transform _bird;
	
	// Use this for initialization
	void Start () {
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		
		_transform = transform;
		_bird = GameObject.FindGameObjectWithTag("bird").transform;
	}
	
	public void reset(){
		collided = false;
		spawnedForeElement = false;
		isActive = true;
		if (pickup != null){
			pickup.SetActiveRecursively(true);
			if (pickup.GetComponent<Ring>() != null){
				pickup.GetComponent<Ring>().reset();
			}
		}
	}
	
	void OnTriggerEnter(Collider col){

		// The collided flag limits factory to one call per activation until reset clears it.
		if (isActive && col.gameObject.layer == 10 && !collided && notScoreCard){
			if (!collided){
				_pm.factory();
				collided = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive && _pm.playingGame){
			if (!isForegroundElement){				
				if (_transform.position.x < _bird.position.x -30){
					
					isActive = false;
					if (isStartRock == true){
						Destroy(this.gameObject);
					}
					else{
						// Now inactive, Update skips it until reset is called.
						_transform.position = new Vector3(_bird.position.x -30,0,0);
					}
				}	
			}
			else{
				if (_transform.position.x < _bird.position.x -15){
					_transform.position = new Vector3(_bird.position.x + 15, 0,0);
					
					if (isBamboo){
						// Bamboo gets a random height from 0 to 3 instead of 0.
						_transform.position = new Vector3(_bird.position.x + 15, Random.Range(0f,3f), 0);
					}
				}
			}
		}
	}
}
