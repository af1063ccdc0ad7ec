/*
 * Once at start, moves its first child to a random z between -2.5 and 2.5, then disables itself.
 */
using UnityEngine;

public class blok3_pos : MonoBehaviour {

	// Use this for initialization
	void Start () {

			transform.GetChild(0).position = new Vector3(transform.GetChild(0).position.x, transform.GetChild(0).position.y, Random.Range(-2.5f,2.5f));
				enabled = false;
	}

}
