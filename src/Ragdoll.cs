/*
 * Knocks a ragdoll around on a hit: every body in colliders gets an impulse pushing it away from
 * the hit point, and one body gets a random spin.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {
	
	
	public Rigidbody[] colliders;
	
	private float torqueAmount = 15.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void hit(Vector3 collisionPoint)
	{
		
			for (int i = 0; i < colliders.Length; i++){
				
				// Explosion force 2.25 with radius 5 and no upward modifier, applied as an instant
				// impulse.
				colliders[i].AddExplosionForce(2.25f, collisionPoint, 5.0f, 0, ForceMode.Impulse);
			}
			
			// The spin goes to the second body when there are at least two, otherwise to the
			// first; each axis gets a torque between -15 and 15.
			if (colliders.Length >= 2){
				colliders[1].AddTorque(Random.Range(-torqueAmount, torqueAmount),
                        				Random.Range(-torqueAmount, torqueAmount),
                        				Random.Range(-torqueAmount, torqueAmount));
			}
			else{
		       	colliders[0].AddTorque(Random.Range(-torqueAmount, torqueAmount),
                       				Random.Range(-torqueAmount, torqueAmount),
                       				Random.Range(-torqueAmount, torqueAmount));
			}
		}
}
