/*
 * Destroys its own GameObject two seconds after it starts.
 */
using UnityEngine;

public class PreloaderScript : MonoBehaviour {
		
	void Start () {
		Invoke("die", 2.0f);
	}
	
	void die () {
		Destroy(this.gameObject);
	}
}
