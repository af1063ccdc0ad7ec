/*
 * Button handlers for the menus. They resume from pause by restoring time and hiding the menu,
 * reload the current scene, load scene 0, 1 or 2, or open a store page.
 */
using UnityEngine;

public class knopki : MonoBehaviour {

	public GameObject menu;

	// Use this for initialization
	void Start () {
		
	}
	
	public void pauseDel()
	{
		Time.timeScale = 1;
		menu.SetActive(false);
	}
	
	public void resTart()
	{
		
		// Time scale is left as it is here; jump and polet set it in their own Start.
		Application.LoadLevel(Application.loadedLevel);
		
	}

	public void startGame()
	{
		Application.LoadLevel(1);
		
	}
	
	public void startGameLVL2()
	{
		Application.LoadLevel(2);
		
	}
	
	public void ocenKa()
	{
		
		
		
	}
	public void returnMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
		
	
	}
	
	public void ReclamVideo()
	{
		Application.OpenURL ("market://details?id=its.VellaLix.QuadSquad");
		
	}
}
