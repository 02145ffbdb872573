/*
 * An empty component with no members, so it adds no behavior.
 */
using UnityEngine;

public class FactoryGate : MonoBehaviour {

}
