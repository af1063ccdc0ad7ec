using UnityEngine;

/// <summary>
/// Scatters decoration prefabs ahead of this object as it moves forward.
/// </summary>
public class dicoracii : MonoBehaviour {
	Transform dicaracion;
	public Transform[] kamni;
	Vector3 pos = new Vector3(0,-4,15f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps spawning until the next spawn point is at least 200 units ahead.
		if(transform.position.z + 200f > pos.z){
		// The integer overload of Random.Range excludes its max, so the step is 15 to 74.
		pos.z=pos.z+Random.Range(15,75);
		// With the arguments reversed this gives an x from -69 to -50.
		pos.x=Random.Range(-50,-70);
		dicaracion = kamni[Random.Range(0,kamni.Length)];
		
		Instantiate(dicaracion,pos,Quaternion.identity);
		
	}
	}
}
