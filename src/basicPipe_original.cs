/*
 * Moves the object each frame by PipeMaker.moveSpeed while it is active and the game is playing,
 * then recycles it at fixed world x positions. A non-foreground object past x -30 is deactivated,
 * and is then destroyed if it is the start rock or otherwise parked at x 15. Foreground objects
 * wrap from -15 to 15 and stay active. Trigger handling and reset re-arm it.
 */
using UnityEngine;

public class basicPipe_original : MonoBehaviour {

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
	
	// Use this for initialization
	void Start () {
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		
		_transform = transform;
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
			// Translate works in local space by default, so the direction follows the object's
			// rotation and the sign of moveSpeed.
			_transform.Translate(_pm.moveSpeed * Time.deltaTime,0,0);
			if(!isForegroundElement){
				if (_transform.position.x < -30){
					
					isActive = false;
					if (isStartRock == true){
						Destroy(this.gameObject);
					}
					else{
						// Parked inactive at x 15, it stays still until reset.
						_transform.position = new Vector3(15,0,0);
					}
				}	
			}
			else{
				if (_transform.position.x < -15){
					_transform.position = new Vector3(15, 0,0);
					
					if (isBamboo){
						_transform.position = new Vector3(15, Random.Range(0f,3f), 0);
					}
				}
			}
		}
	}
}
