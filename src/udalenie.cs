using UnityEngine;

/// <summary>
/// Self-destructs 15 s after spawning.
/// </summary>
public class udalenie : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 15f);
	}
}
