using UnityEngine;

/// <summary>
/// The first touch turns on the jump-mode scripts and hides the start menu.
/// </summary>
public class StartLvL2 : MonoBehaviour {
	public Transform telikk;
	public GameObject nachalnoe_menu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			((telik)telikk.GetComponent("telik")).enabled = true;
			((bloki)transform.GetComponent("bloki")).enabled = true;
			((jump)transform.GetComponent("jump")).enabled = true;
			nachalnoe_menu.SetActive(false);
		}
	}
}
