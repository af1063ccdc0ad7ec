/*
 * Enables the matching block script when a b1- or b2-tagged object enters this trigger, and
 * disables it when that object leaves.
 */
using UnityEngine;

public class Vkl_blizkie_objecti : MonoBehaviour {

	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "b1" )
			((rabota_bloka)other.transform.GetComponent("rabota_bloka")).enabled = true;
		if(other.tag == "b2" )
			((rabota_bloka_2)other.transform.GetComponent("rabota_bloka_2")).enabled = true;
		
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "b1" )
			((rabota_bloka)other.transform.GetComponent("rabota_bloka")).enabled = false;
		if(other.tag == "b2" )
			((rabota_bloka_2)other.transform.GetComponent("rabota_bloka_2")).enabled = false;

	}
}
