using UnityEngine;

/// <summary>
/// Camera follows on y and z with a fixed x.
/// </summary>
public class Cam_go : MonoBehaviour {
	public Transform cam;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		cam.position = new Vector3(13.386f, transform.position.y+2.27f, transform.position.z);
	}
}
