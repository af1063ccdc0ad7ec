/*
 * Runs the hero in the jumping mode. It steers along z from the keyboard or device tilt, jumps on
 * a tap while grounded, counts score pickups and ends the run on an "end" trigger. Each frame,
 * Update handles fire effects, the pause check, steering, facing and animation. Trigger callbacks
 * handle pickups, death and riding "zahvat" platforms, and the transf flag hands steering to the
 * platform code. On death it saves the best under "bestj" and shows the end menu. On every second
 * death in the session, it first calls the advert component on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class jump : MonoBehaviour {
	/// <summary>
	/// Static, so the death count outlives scene reloads and keeps alternating across runs.
	/// </summary>
	public static int recl = 0;
	bool prig;
	int scorintjump;

	public Rigidbody bob;
	public GameObject startmenu;
	public GameObject menu;
	public GameObject endmenu;

	public Text text_score;
	public Animator prijki;
	/// <summary>
	/// True while inside a "zahvat" platform trigger, where Update's own steering is skipped.
	/// </summary>
	bool transf;

	float hodibaspeed;

	public Transform Bob_povorot;

	public Text text_score_end;
	public Text text_score_end_best;
	public Text text_score_pause;
	public Text text_score_pause_best;

	Transform mainCamera;
	public GameObject boom;
	public AudioClip zvukvzriva;
	public AudioClip zvukmonetki;
	public AudioClip zvukprijka;
	public AudioSource audsourse;
	/// <summary>
	/// Lets the death sequence run once, even when several "end" triggers fire before the object is
	/// destroyed.
	/// </summary>
	bool vzriv = true;
	/// <summary>
	/// Steering target kept between frames and written to the body's z every frame while not on a
	/// platform.
	/// </summary>
	float targetZ;

	public ParticleSystem ogon1;
	public ParticleSystem ogon2;
	public ParticleSystem ogon3;
	public ParticleSystem ogon4;
	/// <summary>
	/// Frame counter that alternates which pair of fire emitters emits.
	/// </summary>
	int vipusk_ognya;
	/// <summary>
	/// Set in Start when the metal skin is unlocked, and it gates the fire effects.
	/// </summary>
	bool metalYes;
	// Use this for initialization
	void Start () {
		// Cached so Reclama can reach the advert component on this camera.
		mainCamera = GameObject.Find("Main Camera").transform;
		// Time scale is global and survives scene loads, so this clears a pause left from the last
		// run.
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt ("podiumpos") == 4){
			if(PlayerPrefs.GetInt("bests") > 14){
				
			}
		}

		// Uses the same unlock rule as Zamena_persa's metal skin: slot 5 with a "bestrek" above
		// 19.
		if(PlayerPrefs.GetInt ("podiumpos") == 5){
			if(PlayerPrefs.GetInt("bestrek") > 19){
				metalYes = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(metalYes){
		// Emits only while rising faster than 1 unit per second, one particle on each of two
		// emitters per frame, swapping pairs every frame.
		if(bob.velocity.y > 1){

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

		Pauza();
		if(!transf){
			
			// Two rays, at heights 0.25 and 0.75, probe 0.4 units toward +z. A hit on either ray
			// blocks rightward steering.
			if (!Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.25f, transform.position.z), Vector3.forward, 0.4f)){
				if (!Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.75f, transform.position.z), Vector3.forward, 0.4f)){
						if(Input.GetAxis("Horizontal") > 0 || Input.acceleration.x > 0){
							// The keyboard adds axis/20 per frame and tilt adds x/4, clamped to
							// ±2.9. For example, z 2.8 with axis 1 gives 2.85.
							targetZ = Mathf.Clamp(bob.position.z+Input.GetAxis("Horizontal")/20f+Input.acceleration.x/4, -2.9f, 2.9f);
						}
					}
				}
			// Same wall check as above, but for the -z side and leftward input.
			if (!Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.25f, transform.position.z), -Vector3.forward, 0.4f))
				if (!Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.75f, transform.position.z), -Vector3.forward, 0.4f))
				if(Input.GetAxis("Horizontal") < 0 || Input.acceleration.x < 0)
					targetZ = Mathf.Clamp(bob.position.z+Input.GetAxis("Horizontal")/20f+Input.acceleration.x/4, -2.9f, 2.9f);

					// targetZ holds its last value when movement is blocked, so the position is
					// still set every frame.
					bob.position = new Vector3(bob.position.x, bob.position.y, targetZ);
		}

		// Turns the body to face 180° minus 90° per unit of keyboard axis and 130° per unit of
		// tilt, at no more than 1000° per second.
		Bob_povorot.rotation = Quaternion.RotateTowards(Bob_povorot.rotation, Quaternion.Euler(Bob_povorot.eulerAngles.x, 180-Input.GetAxis("Horizontal")*90-Input.acceleration.x*130, Bob_povorot.eulerAngles.z), 1000*Time.deltaTime);
				// Keeps the first child of the turning object on its pivot.
				Bob_povorot.GetChild(0).position = Bob_povorot.position;

		// Tilt times 5, clamped to ±1, so a tilt of 0.3 gives 1.
		hodibaspeed = Input.acceleration.x*5;

		if(hodibaspeed > 1){
			hodibaspeed = 1;
		}
		else if(hodibaspeed < -1){
			hodibaspeed = -1;		
		}

		// The animator speed is the absolute value of the keyboard axis plus clamped tilt; for
		// example, axis -0.5 with no tilt gives 0.5.
		if(Input.GetAxis("Horizontal")+hodibaspeed > 0){
			
			prijki.SetFloat("speed",Input.GetAxis("Horizontal")+hodibaspeed);
		}else{
			
			prijki.SetFloat("speed",-Input.GetAxis("Horizontal") - hodibaspeed);
		}
		// A tap on the pause menu's buttons is no jump.
		if (Input.GetMouseButtonDown(0) && !menu.activeSelf)
				if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.1f, transform.position.z+0.23f), Vector3.down, 0.2f) || Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.1f, transform.position.z-0.23f), Vector3.down, 0.2f))
				{
						// The hero counts as grounded when either of two rays hits within 0.2
						// units below. Both start 0.1 above the hero, one 0.23 ahead and one 0.23
						// behind along z.
						audsourse.PlayOneShot(zvukprijka);
						// Force mode called from Update adds 4200 × fixed time step ÷ mass to the
						// upward velocity at the next physics step.
						bob.AddForce(Vector3.up*4200f, ForceMode.Force);
						prijki.SetTrigger("jumped");
						prig = false;
				}
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "blok")
			prig = true;
		
		// Each pickup adds one point and is destroyed, so it counts only once.
		if(other.tag == "score"){
			scorintjump ++;
			text_score.text = scorintjump.ToString();
			audsourse.PlayOneShot(zvukmonetki);
			Destroy(other.gameObject);
			
		}
		
		if(other.tag == "end"){
			
			
			// Called outside the vzriv guard, so every "end" contact saves again; SaveBest only
			// ever raises the stored value.
			SaveBest();
			
			text_score_end.text = scorintjump.ToString();
			if(vzriv){
				audsourse.PlayOneShot(zvukvzriva);
				vzriv = false;
				boom.SetActive(true);
				// Detaching the first child keeps it from being destroyed with this object one
				// second later.
				gameObject.transform.GetChild(0).parent = null;
				Destroy(gameObject, 1f);
				recl++;
				// On even death counts, the advert runs at once and the end menu appears 0.7 s
				// later. On odd counts, the menu appears directly.
				if(recl % 2 == 0){
					Invoke("VklMenuKonca",0.7f);
					Reclama();
				}
				else{
					VklMenuKonca();
				}
				
			}
		}
		
	}

	void OnTriggerStay(Collider other)
	{
		// While inside a "zahvat" trigger, the hero is parented to it and rides along. Here it
		// steers at axis/10 per physics step, within ±2.9.
		if(other.name == "zahvat")
		{
			transform.parent = other.transform;
			float newZ = transform.position.z+Input.GetAxis("Horizontal")/10f+Input.acceleration.x/4;
			if(newZ > 2.9f){
				newZ = 2.9f;
			}
			else if(newZ < -2.9f){
				newZ = -2.9f;
			}
			
			transform.position = new Vector3(transform.position.x, transform.position.y, newZ);
			// Turns off Update's steering, which would otherwise reset z to the old targetZ.
			transf = true;
		}
	}

	
	void OnTriggerExit(Collider other)
	{
		if(other.name == "zahvat")
		{
			// Unparenting stops the hero from following the platform.
			transform.parent = null;
			transf = false;
			// Steering goes on from where the platform left the hero.
			targetZ = transform.position.z;
		}
	}
	
	void Pauza ()
	{
		
		// Pauses only on Escape, and only if the end menu is hidden and time is running.
		// knopki.pauseDel undoes both steps.
		if(Input.GetKeyDown(KeyCode.Escape) && !endmenu.activeSelf && Time.timeScale != 0){
			
			
			text_score_pause.text = scorintjump.ToString();
			Time.timeScale = 0;
			menu.SetActive(true);
			text_score_pause_best.text = PlayerPrefs.GetInt("bestj").ToString();
			
		}
		else{
			
			
			
		}
		
	}
	void SaveBest()
	{
		
		// Shows the best from before this run, or 0 if none is stored yet.
		text_score_end_best.text = PlayerPrefs.GetInt("bestj").ToString();
		
		if(!PlayerPrefs.HasKey("bestj"))
		{
			PlayerPrefs.SetInt("bestj",scorintjump);
		}else if(PlayerPrefs.GetInt("bestj")<scorintjump)
		{
			PlayerPrefs.SetInt("bestj",scorintjump);
		}
		// Writes the preferences to disk at once.
		PlayerPrefs.Save();
		
	}


	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "hodba")
			{
			
			}
		
		
	}

	void VklMenuKonca()
	{

		endmenu.SetActive(true);
	}

	void Reclama()
	{
		// Relies on a Reclamiruyu component on the main camera.
		mainCamera.GetComponent<Reclamiruyu>().Reklamiruiu();
		
	}
}
