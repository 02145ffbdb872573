/*
 * Keeps references to PipeMaker and the object tagged bird, and plays one-shot sounds for other
 * scripts. shake snaps the camera to y 1, then tweens it elastically back to x and y zero over one
 * second.
 */
using UnityEngine;

public class CamAI : MonoBehaviour {
	
	public Transform _bird;
	
	private Vector3 _camPos;
	private float camX_offset;

	Transform _transform;

	PipeMaker _pm;
	
	// Use this for initialization
	void Start () {
		_pm = GameObject.Find("PipeMaker").GetComponent<PipeMaker>();
		_bird = GameObject.FindGameObjectWithTag("bird").transform;

		_transform =transform;
	}

	public void play_sound (AudioClip a)
	{
		audio.PlayOneShot (a);
	}

	Vector3 shakePos = Vector3.zero;

	public void shake()
	{
		shakePos.Set (_transform.position.x,1f,_transform.position.z);
		_transform.position = shakePos;
		LeanTween.move (gameObject, new Vector3 (0f, 0f, _transform.position.z), 1f).setEase (LeanTweenType.easeOutElastic);
	}
}
