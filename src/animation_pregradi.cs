using UnityEngine;

/// <summary>
/// Raises an obstacle at a fixed speed once its delay runs out.
/// </summary>
public class animation_pregradi : MonoBehaviour {
	public float speed = 1f;
	public float zaderjka = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		zaderjka -= Time.deltaTime;
		// The delay counts down in scaled time, so it stalls while the game is paused.
		if(zaderjka < 0){
			
			// Movement happens only while y is between -5 and -0.5, so the obstacle stops on
			// reaching -0.5.
			if(transform.position.y < -0.5f){
				if(transform.position.y > -5f){
				transform.Translate(0,speed*Time.deltaTime,0);
				}
			}
		}
	}
}
