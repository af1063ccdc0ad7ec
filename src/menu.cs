/*
 * Button handler that loads scene 1, the same as knopki.startGame.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public void Startlvl () {
		
		
		Application.LoadLevel(1);
	}
}
