/*
 * Runs the zigzag runner: time stays frozen until the first tap, and after that each frame moves
 * the runner forward along its local x and pulls the camera behind it. Each tap flips the heading
 * between 0 and 90 degrees. Entering a "score" trigger adds a point. Escape pauses the game and
 * shows the pause menu. Falling below y 0.3 ends the run once: the best score is saved under
 * "bestz", the end menu is shown, and sometimes it is delayed and the camera's Reclamiruyu
 * component is called first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoZigzag : MonoBehaviour
{
    public Animator anim;
    bool beforeStart = true;
    float speed = 5.5f;
    float razvorot;
    bool pravo;
    public GameObject menu;
    public GameObject endmenu;
    public GameObject startmenu;

    public Transform cam;
    int scorint;
    public Text text;
    public Text text_score_end;
    public Text text_score_end_best;
    public Text text_score_pause;
    public Text text_score_pause_best;

    public AudioClip zvukmonetki;
    public AudioClip zvukmopadenia;
    public AudioClip zvukklika;
    public AudioSource audsourse;

    Transform mainCamera;
    bool raz= true;

    void Start()
    {
        mainCamera = GameObject.Find("Main Camera").transform;
        // With timeScale at 0, Time.deltaTime is 0, so the Translate and camera moves below do
        // nothing until the first tap sets it to 1.
        Time.timeScale = 0;
    }

    void Update()
    {
        Pauza();
        // raz lets the game-over block run only once, and disabling the component stops Update
        // from running again.
        if (transform.position.y<0.3f && raz)
        {
            raz = false;
            audsourse.PlayOneShot(zvukmopadenia);
            text_score_end.text = scorint.ToString();
            SaveBest();
            anim.SetBool("stoit", true);
            // The int overload returns 0, 1 or 2, so in one run out of three the end menu waits
            // 0.7 s and Reclama runs first.
            if (Random.Range(0,3)==1)
            {
                Invoke("VklMenuKonca", 0.7f);
                Reclama();
            }
            else
            {
                VklMenuKonca();
            }           
            this.enabled = false;
        }
        transform.Translate(-speed*Time.deltaTime,0 , 0);
        // The camera aims at a point 4.91 ahead in x and 1.23 behind in z at a fixed height of
        // 6.7.
        cam.position = Vector3.MoveTowards(cam.position, new Vector3(transform.position.x+4.91f,6.7f,transform.position.z-1.23f), speed-1 * Time.deltaTime);
        // The first tap starts the game. Every tap, including that first one, also turns the
        // runner; a tap on the pause menu's buttons does not.
        if (Input.GetMouseButtonDown(0) && !menu.activeSelf)
        {
            audsourse.PlayOneShot(zvukklika);
            if (beforeStart)
            {
                beforeStart = false;
                Time.timeScale = 1;
                startmenu.SetActive(false);
            }
            // pravo starts false, so the first tap gives 90 degrees, the second 0, and so on.
            pravo = !pravo;
            if (pravo)
            {
                razvorot = 90;
            }
            else
            {
                razvorot = 0;
            } 
            transform.eulerAngles = new Vector3(0, razvorot, 0);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "score")
        {
            scorint += 1;
            text.text = scorint.ToString();
            audsourse.PlayOneShot(zvukmonetki);
        }
    }
    void Pauza()
    {
        //пауза
        if (Input.GetKeyDown(KeyCode.Escape) && endmenu.activeSelf==false && Time.timeScale!=0)
        {
            text_score_pause.text = scorint.ToString();
            Time.timeScale = 0;
            menu.SetActive(true);
            text_score_pause_best.text = PlayerPrefs.GetInt("bestz").ToString();
        }
    }
    void SaveBest()//сохранение наибольшего счета
    {
        // The label shows the stored best before it is updated, so the end screen shows the
        // previous record; GetInt gives 0 when the key is missing. With a stored best of 12 and a
        // score of 15, it shows 12 and stores 15.
        text_score_end_best.text = PlayerPrefs.GetInt("bestz").ToString();

        if (!PlayerPrefs.HasKey("bestz"))
        {
            PlayerPrefs.SetInt("bestz", scorint);
        }
        else if (PlayerPrefs.GetInt("bestz") < scorint)
        {
            PlayerPrefs.SetInt("bestz", scorint);
        }

        PlayerPrefs.Save();
    }
    void VklMenuKonca()
    {
        endmenu.SetActive(true);
    }
    void Reclama()
    {
        // This uses the camera found in Start.
        mainCamera.GetComponent<Reclamiruyu>().Reklamiruiu();
    }
}
