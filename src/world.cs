/*
 * Spawns obstacles ahead of this object as it moves. When it comes within 20 units of the last
 * spawn z, it places either an easy obstacle 10 units further at a random height or a 20-unit
 * obstacle. The first five spawns are always easy; after that each has a one in five chance of
 * being a 20-unit one.
 */
using UnityEngine;

public class world : MonoBehaviour {
	public Transform pregrada_easy;
	public Transform[] pregradi_20m;
	Vector3 pos = new Vector3(0,-3f,15f);

	float oldY = 0;

	int rand_vibora;
	int rand_vibora_old;
	
	int cube_col;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.z + 20f > pos.z){
			
			
			cube_col ++;
			if(cube_col > 5){
				
			
			rand_vibora = Random.Range(0,5);
			}
			else{
				rand_vibora = 2;
			}
			// A 20-unit obstacle leaves an extra 10-unit gap before the next spawn.
			if(rand_vibora_old == 0){
				pos.z = pos.z+10;
			}
			
			if(rand_vibora != 0){
				pos.z = pos.z+10;
				pos.y=Random.Range(-0.5f,-4.5f);
				// A new height within 1 of the previous one is rolled again, and one within 0.5 is
				// rolled once more. The last roll can still land close.
				if((pos.y < oldY + 1 && pos.y > oldY - 1))
				{
					pos.y=Random.Range(-0.5f,-4.5f);
				}
				if((pos.y < oldY + 0.5f && pos.y > oldY - 0.5f))
				{
					pos.y=Random.Range(-0.5f,-4.5f);
				}
				oldY = pos.y;
				Instantiate(pregrada_easy, pos, Quaternion.identity);
				
			}else{
				spawnPregrad20m();
				
				
				
				
			}
			rand_vibora_old = rand_vibora;
			
			
		}
	}
	
	
	
	
	void spawnPregrad20m(){
		pos.z = pos.z+20;
		pos.y=Random.Range(-2,-3);
		// Before the tenth spawn, only the first two 20-unit prefabs are used.
		if(cube_col < 10){
			Instantiate(pregradi_20m[Random.Range(0, 2)], pos, Quaternion.identity);
		}else{
			Instantiate(pregradi_20m[Random.Range(0, pregradi_20m.Length)], pos, Quaternion.identity);
			
		}

	}
	
	
}
