using UnityEngine;

/// <summary>
/// Spins 180 degrees per second about x.
/// </summary>
public class Krutilka : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (180*Time.deltaTime, 0, 0);
	}
}
