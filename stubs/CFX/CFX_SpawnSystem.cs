// Stand-in for Cartoon FX's spawn system: hands out an instance of an effect prefab, reusing one
// that is no longer active, else making a new one.
using System.Collections.Generic;
using UnityEngine;

public class CFX_SpawnSystem
{
	internal static Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject GetNextObject(GameObject sourceObj, bool activateObject)
	{
		List<GameObject> made;
		if (!pool.TryGetValue(sourceObj, out made)) pool[sourceObj] = made = new List<GameObject>();
		made.RemoveAll(o => o == null);
		GameObject go = made.Find(o => !o.active);
		if (go == null) {
			go = (GameObject)UnityEngine.Object.Instantiate(sourceObj);
			made.Add(go);
		}
		go.SetActiveRecursively(activateObject);
		return go;
	}
}
