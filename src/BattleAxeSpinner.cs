/*
 * Spins this object about its local z axis at a random whole 90 to 129 degrees per second.
 */
using System;
using UnityEngine;

public class BattleAxeSpinner : MonoBehaviour
{
	private Transform _transform;
	private float spinSpeed;

	public GameObject topAxe;
	public GameObject bottomAxe;

	void Start()
	{
		spinSpeed = UnityEngine.Random.Range(90, 130);
		
		_transform = transform;
		
		// Range(0,5) gives 0 to 4, so two values in five reverse the spin.
		if (UnityEngine.Random.Range(0,5) < 2)
		{
			spinSpeed *= -1;
			_transform.Rotate(0,-180,0);
		}
	}

	void Update()
	{
		_transform.Rotate(0, 0, spinSpeed * Time.deltaTime);
	}
}
