/*
 * Builds a column of 329 obstacle blocks at start, one every 3 units upward from y = -1 at x =
 * 2.5. The first 4 to 6 blocks come only from blok4 and blok5, and later ones come from all five
 * prefabs.
 */
using UnityEngine;

public class bloki : MonoBehaviour {
	public Transform blok1;
	public Transform blok2;
	public Transform blok3;
	public Transform blok4;
	public Transform blok5;
	Transform pregr;
	int nachalo;
	float ygrik = -1f;
	// Use this for initialization
	void Start () {
		// The integer Range(4,7) gives 4, 5 or 6 easy blocks.
		nachalo = Random.Range(4,7);
		for(int i = 0; i < 329; i++){
			int a;
			if(nachalo > i){
				// Truncating a float from [0, 2.8] gives 0 or 1 about 36% of the time each and 2
				// about 29%, so blok5 gets about 64% of picks.
				a = (int)Random.Range(0f,2.8f);
				if(a == 0){
					pregr = Instantiate(blok4, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
				}
				else if(a == 1){
					pregr = Instantiate(blok5, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
				}
				else if(a == 2){
					pregr = Instantiate(blok5, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
				}
			}
			else{
			// Over [0, 5.8], the values 0 to 4 each come up about 17% of the time and 5 about 14%.
			// Since 4 and 5 both pick blok5, it comes up about 31%.
			a = (int)Random.Range(0f,5.8f);
			if(a == 0){
				pregr = Instantiate(blok1, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			else if(a == 1){
				pregr = Instantiate(blok2, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			else if(a == 2){
				pregr = Instantiate(blok3, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			else if(a == 3){
				pregr = Instantiate(blok4, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			else if(a == 4){
				pregr = Instantiate(blok5, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			else if(a == 5){
				pregr = Instantiate(blok5, new Vector3(2.5f, ygrik, 0), Quaternion.identity);
			}
			}
			// Naming each block by its index lets Back_to_menu find and destroy it by name.
			pregr.name = i.ToString();
			// Block i sits at y = -1 + 3i, so the last one, index 328, is at y = 983.
			ygrik = ygrik + 3;
			
		}
	}
}
