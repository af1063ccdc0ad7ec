/*
 * Runs the hero in the flying mode. It moves forward at a fixed speed, gains lift on each tap and
 * ends on an "end" trigger. The scene stays frozen at time scale 0 until the first tap. The camera
 * rig follows along z in FixedUpdate, and Update eases the camera's look target. On death it saves
 * the best under "best", and on about one death in three it calls the advert before the end menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class polet : MonoBehaviour {
	public Rigidbody	goose;
	public Transform	poscam;
	/// <summary>
	/// True until death; it gates forward motion, camera follow and taps.
	/// </summary>
	bool		vpered = true;
	public Transform	rotcam;
	public Animator 	bobanim;

	public GameObject 	menu;
	public GameObject 	endmenu;
	public GameObject 	startmenu;
		
	
	public Text text;
	public Text text_score_end;
	public Text text_score_end_best;
	public Text text_score_pause;
	public Text text_score_pause_best;
	int scorint;
	/// <summary>
	/// Smoothed look target for the camera, which starts at the origin.
	/// </summary>
	Vector3 oldobj;
	Transform obj;
	/// <summary>
	/// Cleared by the first tap, which also unfreezes time.
	/// </summary>
	bool beforeStart = true;

	Transform mainCamera;
	public GameObject boom;
	public AudioClip zvukpoleta;
	public AudioClip zvukvzriva;
	public AudioClip zvukmonetki;
	public AudioSource audsourse;
	bool vzriv = true;


	public ParticleSystem ogon1;
	public ParticleSystem ogon2;
	public ParticleSystem ogon3;
	public ParticleSystem ogon4;
	int vipusk_ognya;
	bool metalYes;
	// Use this for initialization
	void Start () {

		mainCamera = GameObject.Find("Main Camera").transform;
		
		// Stronger than Unity's default 9.81. Physics.gravity is global, so this affects every
		// body.
		Physics.gravity = new Vector3(0, -12.81f, 0);
		// Holds the scene still until the first tap.
		Time.timeScale = 0;
		if(PlayerPrefs.GetInt ("podiumpos") == 4){
			if(PlayerPrefs.GetInt("bests") > 14){

			}
		}
		rotcam.transform.LookAt (transform);

		if(PlayerPrefs.GetInt ("podiumpos") == 5){
			if(PlayerPrefs.GetInt("bestrek") > 19){
				metalYes = true;
			}
		}
	}
	void FixedUpdate()
	{
		if (vpered) {
				
			// Keeps the camera position rig 3.1 units behind the hero along z.
			poscam.transform.position = new Vector3(poscam.transform.position.x,poscam.transform.position.y,transform.position.z-3.1f);
				// Time.deltaTime in FixedUpdate is the fixed step, so with the default 0.02 s the
				// forward speed is 7 units per second.
				goose.velocity = new Vector3(goose.velocity.x, goose.velocity.y, 350*Time.deltaTime);
			}
		if(metalYes){
			// Fire shows while rising at all, with one particle per emitter pair each physics
			// step.
			if(goose.velocity.y > 0){
				vipusk_ognya++;
				if(vipusk_ognya % 2 == 0){
					ogon1.Emit(1);
					ogon3.Emit(1);
					
				}else{
					ogon2.Emit(1);
					ogon4.Emit(1);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
		
		Pauza();
		// A tap on the pause menu's buttons is no lift.
		if(Input.GetMouseButtonDown(0) && !menu.activeSelf){
			// The first tap starts time and also gives lift.
			if(beforeStart){
				beforeStart = false;
				Time.timeScale = 1;
				startmenu.SetActive(false);
			}
			if(vpered){
										// Halving any downward speed first lets a tap lift the
										// hero even mid-fall.
										if(goose.velocity.y < 0){
					goose.velocity = new Vector3(goose.velocity.x, goose.velocity.y*0.5f, goose.velocity.z);
					}
			// Force mode called from Update takes effect at the next physics step.
			goose.AddForce(Vector3.up*4500, ForceMode.Force);
			audsourse.PlayOneShot(zvukpoleta);
			bobanim.SetTrigger("polet");
				
			}
			
		}

		// The look target moves at most 1 unit per frame toward a point at 55% of the hero's
		// height. This makes the camera look below the hero and trail sudden moves.
		oldobj = Vector3.MoveTowards(oldobj, new Vector3(transform.position.x, transform.position.y*0.55f, transform.position.z), 1f);
		
		rotcam.transform.LookAt (oldobj);
		

	}

	

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "end"){
			// Stops forward motion and ignores any further taps.
			vpered = false;
			bobanim.SetTrigger("end");
			text_score_end.text = scorint.ToString();


			// Guards against save, sound and menu repeating when several "end" triggers are hit.
			if(vzriv){
				SaveBest();
				audsourse.PlayOneShot(zvukvzriva);
				vzriv = false;

				// The integer Range(0,3) gives 0, 1 or 2, so the advert runs on about one death in
				// three.
				if(Random.Range(0,3) == 1){
					Invoke("VklMenuKonca",0.7f);
					Reclama();
				}
				else{
			VklMenuKonca();
		}

			}
			// Outside the guard, so this runs on every "end" contact, and each contact schedules
			// destruction 3 s later.
			boom.SetActive (true);

			Destroy(gameObject, 3f);
		}
		// Score pickups are counted but not destroyed here.
		if(other.tag == "score"){
			scorint ++;
			text.text = scorint.ToString();
			audsourse.PlayOneShot(zvukmonetki);
		}
	}
	void Pauza ()
	{
		
		// Same pause rule as in jump, but shows the flight best stored under "best".
		if(Input.GetKeyDown(KeyCode.Escape) && !endmenu.activeSelf && Time.timeScale != 0){
			
			
			text_score_pause.text = scorint.ToString();
			Time.timeScale = 0;
			menu.SetActive(true);
			text_score_pause_best.text = PlayerPrefs.GetInt("best").ToString();
			
		}
		else{
			
			
			
		}
		
	}

	void SaveBest()
	{
		
		text_score_end_best.text = PlayerPrefs.GetInt("best").ToString();
		
		// Stores the score if no best exists yet or if it beats the stored one.
		if(!PlayerPrefs.HasKey("best"))
		{
			PlayerPrefs.SetInt("best",scorint);
		}else if(PlayerPrefs.GetInt("best")<scorint)
		{
			PlayerPrefs.SetInt("best",scorint);
		}
		PlayerPrefs.Save();
		
	}

	void VklMenuKonca()
	{
			endmenu.SetActive(true);
	}


	void Reclama()
	{
		mainCamera.GetComponent<Reclamiruyu>().Reklamiruiu();
		
	}
}
