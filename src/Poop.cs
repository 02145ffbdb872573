using UnityEngine;

public class Poop : MonoBehaviour {
	
	private Transform t;
	
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Drifts right at 1 unit/s and falls at 2.98 units/s, independent of frame rate.
		t.Translate(1.0f * Time.deltaTime, -2.98f * Time.deltaTime, 0.0f);
	}
}
