/*
 * Enables the matching block script when a b3, b4 or b5 object enters this trigger. On exit it
 * disables only the b3 and b4 scripts, so a b5 script stays enabled after it leaves.
 */
using UnityEngine;

public class Vkl_dalekie_objecti : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "b3" )
			((rabota_bloka_3)other.transform.GetComponent("rabota_bloka_3")).enabled = true;
		if(other.tag == "b4" )
			((rabota_bloka_4)other.transform.GetComponent("rabota_bloka_4")).enabled = true;
		if(other.tag == "b5" )
			((rabota_bloka_5)other.transform.GetComponent("rabota_bloka_5")).enabled = true;
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "b3" )
			((rabota_bloka_3)other.transform.GetComponent("rabota_bloka_3")).enabled = false;
		if(other.tag == "b4" )
			((rabota_bloka_4)other.transform.GetComponent("rabota_bloka_4")).enabled = false;
		
	}
}
