using UnityEngine;

public class BlackWallReplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Reading material makes a per-renderer copy, so only this wall turns opaque black.
        GetComponent<Renderer>().material.SetColor("_Color", Color.black);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
