/*
 * Runs a wall-bounce jumping game. Start builds a column of 100 pillars and freezes time until the
 * first tap. Each later tap pushes the rigidbody upward and diagonally in the current pravo
 * direction. Trigger contacts decide what happens next: "blok" bounces flip the direction, "score"
 * coins add to scorint, and "end" finishes the run, saves the best score and shows the end menu,
 * sometimes after an ad. Update also moves the camera to follow the player's height and handles
 * Escape pausing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rekoshet : MonoBehaviour
{
    ///Игрок
    public Rigidbody goose;
    public Transform poscam;
    public Animator bobanim;
    public GameObject menu;
    public GameObject endmenu;
    public GameObject startmenu;
    public Text text;
    public Text text_score_end;
    public Text text_score_end_best;
    public Text text_score_pause;
    public Text text_score_pause_best;
    public GameObject boom;   ///ГГ взрывается при гибели
    public AudioClip zvukpoleta;
    public AudioClip zvukvzriva;
    public AudioClip zvukmonetki;
    public AudioSource audsourse;
    /// <summary>
    /// Cleared on the first "end" contact, so the end-of-run work runs once per run.
    /// </summary>
    bool vzriv = true;  ///ID вызова взрыва
    private int scorint;    ///Счётчик очков
    private Transform obj;
    /// <summary>
    /// The first tap unfreezes time and also counts as a jump.
    /// </summary>
    bool beforeStart = true;
    bool vpered = true; ///Движение вперёд
    /// <summary>
    /// Yaw in degrees. It gains 180 on every bounce, so it goes 90, 270, 450 and so on.
    /// </summary>
    private float povorotPersa = 90f;
    /// <summary>
    /// Cooldown for wall bounces. Update subtracts deltaTime each frame, and a bounce sets it to
    /// 0.3, so bounces are at least 0.3 s apart.
    /// </summary>
    private float otschet;  ///Времменная отсечка
    /// <summary>
    /// When true, jumps push toward +z; when false, toward -z.
    /// </summary>
    bool pravo = true;  ///Переменная для движения по диагонали
    /// <summary>
    /// Each pillar is placed 12 units above the previous one, so pillar a sits at y = -1 + 12a. For
    /// example, the tenth pillar (a = 9) is at y = 107.
    /// </summary>
    private float stolbYpos = -1f;  ///Начальная позиция столбов

    ///Столбы
    public Transform[] stolbs1;
    public Transform[] stolbs2;
    public Transform[] stolbs3;
    public Transform[] stolbs4;
    private Transform stolb;
    /// <summary>
    /// Cooldown for the bounce animation, counted down in OtskokAnim.
    /// </summary>
    private float ojid;


    ///Камера
    private Transform mainCamera;

    public ParticleSystem ogon1;
    public ParticleSystem ogon2;
    public ParticleSystem ogon3;
    public ParticleSystem ogon4;
    int vipusk_ognya;
    private bool metalYes;

	void Start ()   ///Запуск игры
    {
        // Looked up by name, and only used to reach the Reclamiruyu component for ads.
        mainCamera = GameObject.Find("Main Camera").transform;
        Time.timeScale = 0;
        SpavnStolbov();
        Physics.gravity = new Vector3(0f, -20f, 0f);
        // Flames are enabled only when the sixth character slot is selected and the saved best
        // exceeds 19. That is the same score that unhides the slot's lock in the selection menu.
        if (PlayerPrefs.GetInt("podiumpos") == 5 && PlayerPrefs.GetInt("bestrek") > 19)
        {
            metalYes = true;
        }
	}
	
	
	void Update () 
    {
        if (metalYes)
        {
            // While rising faster than 1 unit/s, each frame emits one particle from either
            // emitters 1 and 3 or emitters 2 and 4, alternating between the pairs.
            if (goose.velocity.y > 1)
            {
                vipusk_ognya++;
                if (vipusk_ognya % 2 == 0)
                {
                    ogon1.Emit(1);
                    ogon3.Emit(1);
                }
                else
                {
                    ogon2.Emit(1);
                    ogon4.Emit(1);
                }
            }
        }
        OtskokAnim();
        // A tap on the pause menu's buttons is no jump.
        if (Input.GetMouseButtonDown(0) && !menu.activeSelf)   ///Прыжок
        {
            if (beforeStart)
            {
                beforeStart = false;
                Time.timeScale = 1;
                startmenu.SetActive(false);
            }


            if(vpered == true)
            {

                // A falling body is stopped first, so the jump is not weakened by downward speed.
                // Upward speed is kept, so taps while rising stack up. Note that this zeroes x and
                // z as well.
                if (goose.velocity.y < 0)
                {
                    goose.velocity = Vector3.zero;
                }
            

                if (pravo == true)
                {
                    // The force is 6000 upward and 3000 along z; its sign follows pravo.
                    goose.AddForce(new Vector3(0, 1, 0.5f) * 6000);
                }
                else goose.AddForce(new Vector3(0, 1, -0.5f) * 6000);

                audsourse.PlayOneShot(zvukpoleta);
                bobanim.SetTrigger("polet");
            }
        }

            if(vpered == true)   ///Движение камеры вслед за ГГ
            {
                // Only the camera's y eases toward the player's height plus 2.47, at a rate of 2
                // per second. Following stops once vpered is false.
                poscam.transform.position = Vector3.Lerp(poscam.transform.position, new Vector3(poscam.transform.position.x, transform.position.y + 2.47f, poscam.transform.position.z), 2f * Time.deltaTime);
            }

        Pauza();
        otschet -= Time.deltaTime;
	}


    void OnTriggerEnter(Collider other) ///Столкновения
    {
        if(other.tag == "blok" && otschet < 0)
        {
            otschet = 0.3f;
            pravo = !pravo;
            povorotPersa += 180f;

            // Reflects the z speed and keeps 85% of it, so z = 4 becomes -3.4. Flipping pravo
            // above makes the next jump push away from this wall.
            goose.velocity = new Vector3(goose.velocity.x, goose.velocity.y, -goose.velocity.z*0.85f);
            transform.eulerAngles = new Vector3(0f, povorotPersa, 0f);

            
        }

        // This can fire again from other "end" triggers, but vzriv makes sure the save, sound, ad
        // and menu only happen once.
        if (other.tag == "end")
        {
            // Stops further jumps and camera following.
            vpered = false;
            bobanim.SetTrigger("end");

            text_score_end.text = scorint.ToString();

            if (vzriv == true)   ///Конец игры
            {
                SaveBest();
                audsourse.PlayOneShot(zvukvzriva);
                vzriv = false;
                // The int overload returns 0, 1 or 2, so one run in three shows an ad. The menu
                // then waits 0.7 s, just after the ad's own 0.65 s delay.
                if (Random.Range(0, 3) == 1)
                {
                    Invoke("VklMenuKonca", 0.7f);
                    Reclama();
                }
                else
                {
                    VklMenuKonca();
                }
                
            }
            boom.SetActive(true);   ///Взрыв Гуся
            // The player object, and with it this script, is removed 3 s later.
            Destroy(gameObject, 3f);
        }

        if (other.tag == "score")   ///Подбор монеток
        {
            // Disabling the collider stops the same coin from scoring twice.
            other.GetComponent<BoxCollider>().enabled = false;
            scorint++;
            audsourse.PlayOneShot(zvukmonetki);
            // Picks one of three tints for the coin's label text, found two levels down in its
            // hierarchy.
            int randomCvet = Random.Range(0, 3);
            if(randomCvet == 0)
            {
                other.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(0.9f, 0.3f, 0.3f);
            }
            else
            {
                if (randomCvet == 1)
                {
                    other.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(0.3f, 0.9f, 0.3f);
                }
                else
                {
                    other.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(0.3f, 0.3f, 0.9f);
                }
            }
            
        }
    }


    /// <summary>
    /// Builds 100 pillars going upward. The first five come from stolbs1, the next five from
    /// stolbs2, the next five from stolbs3 and the remaining 85 from stolbs4. Each of these arrays
    /// must be non-empty. Every pillar's label, three levels down, shows its 1-based number.
    /// </summary>
    void SpavnStolbov()
    {
        for(int a =0; a<100;a++)
        {

            if (a < 5)
            {
                stolb = Instantiate(stolbs1[Random.Range(0, stolbs1.Length)], new Vector3(-1.5f, stolbYpos, 0), Quaternion.identity);
            }
            else
            {
                if(a < 10)
                {
                    stolb = Instantiate(stolbs2[Random.Range(0, stolbs2.Length)], new Vector3(-1.5f, stolbYpos, 0), Quaternion.identity);
                }
                else
                {
                    if(a<15)
                    {
                        stolb = Instantiate(stolbs3[Random.Range(0, stolbs3.Length)], new Vector3(-1.5f, stolbYpos, 0), Quaternion.identity);
                    }
                    else
                    {
                        stolb = Instantiate(stolbs4[Random.Range(0, stolbs4.Length)], new Vector3(-1.5f, stolbYpos, 0), Quaternion.identity);
                    }
                }
            }
            stolbYpos += 12f;
            stolb.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = (a+1).ToString();
        }
    }

    void OtskokAnim()
    {
        ojid -= Time.deltaTime;
        // Casts short rays forward and backward from half a unit above the player to detect a
        // nearby wall.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z), Vector3.forward, 0.9f) || 
            Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), -Vector3.forward, 0.9f))
        {
            if(ojid < 0)
            {
                // Truncation maps 0 to 2.99 onto the values 0, 1 and 2, choosing one of three
                // triggers.
                int otskoki = (int)Random.Range(0f, 2.99f);
                if (otskoki == 0)
                {
                    bobanim.SetTrigger("ostkok1");
                }
                if (otskoki == 1)
                {
                    bobanim.SetTrigger("ostkok2");
                }
                if (otskoki == 2)
                {
                    bobanim.SetTrigger("ostkok3");
                }
            }
            

            // Reset on every frame near a wall, so the animation plays once per contact and only
            // after 0.5 s clear of walls.
            ojid = 0.5f;
        }
    }

    void Pauza()
    {
        // Ignored while the end menu shows or time is frozen, which also blocks pausing before the
        // first tap.
        if(Input.GetKeyDown(KeyCode.Escape) && endmenu.activeSelf == false && Time.timeScale != 0)
        {
            text_score_pause.text = scorint.ToString();
            Time.timeScale = 0;
            menu.SetActive(true);
            text_score_pause_best.text = PlayerPrefs.GetInt("bestrek").ToString();
        }
    }
    void SaveBest()
    {
        // The stored best is read before it is updated, so the end screen shows the previous
        // record. A missing key reads as 0.
        text_score_end_best.text = PlayerPrefs.GetInt("bestrek").ToString();
        if (!PlayerPrefs.HasKey("bestrek"))
        {
            PlayerPrefs.SetInt("bestrek", scorint);
        }
        else
        {
            if (PlayerPrefs.GetInt("bestrek") < scorint)
            {
                PlayerPrefs.SetInt("bestrek", scorint);
            }
        }
        PlayerPrefs.Save();
    }
    void VklMenuKonca()
    {
        endmenu.SetActive(true);
    }
    void Reclama()
    {
        // Requires a Reclamiruyu component on the main camera.
        mainCamera.GetComponent<Reclamiruyu>().Reklamiruiu();
    }
}
