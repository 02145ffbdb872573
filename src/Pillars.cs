/*
 * Turns each pillar half by a random whole-degree yaw of 0 to 179 at start.
 */
using UnityEngine;

public class Pillars : MonoBehaviour {
	public Transform pillarTop;
	public Transform pillarBottom;
	
	// Use this for initialization
	void Start () {
            pillarTop.Rotate(0, Random.Range(0,180), 0);
            pillarBottom.Rotate(0, Random.Range(0, 180), 0);
	}

}
