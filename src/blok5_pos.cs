/*
 * Once at start, places its first child at z -2, -1, 0 or 1, because the integer Range excludes 2,
 * then disables itself.
 */
using UnityEngine;

public class blok5_pos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		transform.GetChild(0).position = new Vector3(transform.GetChild(0).position.x, transform.GetChild(0).position.y, Random.Range(-2,2));
		enabled = false;
	}
}
