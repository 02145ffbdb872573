using UnityEngine;

public class skyDome : MonoBehaviour {

	private PipeMaker _pm;
	
	// Use this for initialization
	void Start () {
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
	}
	
	// Update is called once per frame
	void Update () {
		// Turns -15 degrees per second about z only while playing, one full turn every 24 seconds.
		if (_pm.playingGame){
			transform.Rotate(0,0, -15 * Time.deltaTime);
		}
	}
}
