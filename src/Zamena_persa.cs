/*
 * Sets the character's look once at scene start from saved preferences. "podiumpos" picks a skin
 * slot, and each slot has its own saved best-score key and threshold. The body's material changes
 * only if that score passes the threshold; some slots also switch on extra objects. Slot 0, any
 * other value, or a score at or below the threshold leaves the body unchanged.
 */
using UnityEngine;

public class Zamena_persa : MonoBehaviour {
	public GameObject telo;
	public GameObject batplash;
	public GameObject superplash;
	public Material batmat;
	public Material supermat;
	public Material hulkmat;
	public Material spiderkmat;
	public Material metallmat;
	public GameObject ogni1;
	public GameObject ogni2;
	public GameObject ogni3;
	public GameObject ogni4;


	// Use this for initialization
	void Start () {
	
		if(PlayerPrefs.GetInt ("podiumpos") == 0){
			
		}
		else if(PlayerPrefs.GetInt ("podiumpos") == 1){
			// The test is strict: a "best" of 30 or more unlocks this skin, and 29 does not.
			if(PlayerPrefs.GetInt("best") > 29){
				telo.transform.GetComponent<SkinnedMeshRenderer>().material = batmat;
				batplash.SetActive(true);
			}
			
		}
		else if(PlayerPrefs.GetInt ("podiumpos") == 2){
			if(PlayerPrefs.GetInt("bestr") > 29){
				telo.transform.GetComponent<SkinnedMeshRenderer>().material = supermat;
				superplash.SetActive(true);
			}
		}
		else if(PlayerPrefs.GetInt ("podiumpos") == 3){
			if(PlayerPrefs.GetInt("bestj") > 29){
				// This slot changes only the material and shows no extra object.
				telo.transform.GetComponent<SkinnedMeshRenderer>().material = hulkmat;
			}
		}
		else if(PlayerPrefs.GetInt ("podiumpos") == 4){
			// This slot needs a "bests" score of 15 or more.
			if(PlayerPrefs.GetInt("bests") > 14){
				telo.transform.GetComponent<SkinnedMeshRenderer>().material = spiderkmat;

			}
		}
		else if(PlayerPrefs.GetInt ("podiumpos") == 5){
			// The metal skin needs a "bestrek" score of 20 or more. Each of the four optional
			// effect objects is switched on only if it is assigned.
			if(PlayerPrefs.GetInt("bestrek") > 19){
				telo.transform.GetComponent<SkinnedMeshRenderer>().material = metallmat;
				if(ogni1!=null){
				ogni1.SetActive(true);
				}
				if(ogni2!=null){
				ogni2.SetActive(true);
				}
				if(ogni3!=null){
				ogni3.SetActive(true);
				}
				if(ogni4!=null){
				ogni4.SetActive(true);
				}
				
			}
		}
	}
}
