/*
 * Keeps the camera's x on the target after each frame's updates, holding its own y and z.
 */
using UnityEngine;

public class BirdCam : MonoBehaviour
{
	public Transform target;
	private Transform _transform;

	void Start ()
	{
		_transform = transform;
	}
	
	void LateUpdate ()
	{
		_transform.position = new Vector3(target.position.x, _transform.position.y, _transform.position.z);
	}
}
