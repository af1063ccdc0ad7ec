/*
 * Restores the time scale to 1, destroys the objects found by the names "0" to "499" and by five
 * fixed names, then loads scene 0.
 */
using UnityEngine;

public class Back_to_menu : MonoBehaviour {
	public void ReturnToMenu()
	{
		Time.timeScale = 1;
		for(int i = 0; i < 500; i ++){
			Destroy (GameObject.Find(i.ToString()));
		}
		Destroy (GameObject.Find("world2lvl"));
		Destroy (GameObject.Find("AdmobVNTISInterstitialObject"));
		Destroy (GameObject.Find("Analytics"));
		Destroy (GameObject.Find("bob"));
		Destroy (GameObject.Find("Canvas"));
		Application.LoadLevel(0);


	}
}
