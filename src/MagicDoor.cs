/*
 * Stages a door that appears at a given pose, lets the bird out and vanishes. spawn plays the
 * entry effect and sound at the pose and stores it; 0.35 s later init moves the door there.
 * openDoor then swings it open, asks the UI for the bird at 0.2 s and closes at 0.55 s, and hideMe
 * follows 0.4 s after closing. Start must have run before spawn, since it caches the transform, UI
 * and camera references.
 */
using UnityEngine;

public class MagicDoor : MonoBehaviour {
    public Transform _door;
    Transform _transform;
    UI_Controller _uiScript;
    public GameObject _poof;
    public GameObject _enterFX;
    Vector3 spawnPos;
    Quaternion spawnRot;
    public AudioClip materialize;
    public AudioClip doorClose;
    public AudioClip doorOpen;
    CamAI _camScript;
	// Use this for initialization
	void Start () {
        _transform = transform;
        _uiScript = GameObject.Find("_UI").GetComponent<UI_Controller>();
        _camScript = GameObject.Find("tk2dCamera").GetComponent<CamAI>();
	}
    
    public void spawn(Vector3 pos, Quaternion rot)
    {
        spawnPos = pos; spawnRot = rot;
        GameObject fx = CFX_SpawnSystem.GetNextObject(_enterFX, true);
        _camScript.play_sound(materialize);
        fx.transform.position = pos;
        
        Invoke("init", 0.35f);
    }
    void init()
    {
       
        _transform.position = spawnPos;
        _transform.rotation = spawnRot;
        Invoke("openDoor", 0.25f);
    }
    public void openDoor()
    {
        _camScript.play_sound(doorOpen);
        LeanTween.rotateLocal(_door.gameObject, new Vector3(0, -100, 0), 0.05f).setEase(LeanTweenType.easeOutQuad);
        Invoke("get_bird",0.2f);
       Invoke("closeDoor",0.55f);
    }
    public void closeDoor()
    {
        _camScript.play_sound(doorClose);
        LeanTween.rotateLocal(_door.gameObject, Vector3.zero, 0.05f).setEase(LeanTweenType.easeInExpo);
        Invoke("hideMe", 0.4f);
    }

    void hideMe()
    {
        GameObject fx = CFX_SpawnSystem.GetNextObject(_poof, true);
        fx.transform.position = transform.position;
        // Moves the door far outside the scene; spawn can place it again.
        _transform.position = new Vector3(-1000, -1000, -1000);
    }
    void get_bird()
    {
        _uiScript.show_bird();
    }
}
