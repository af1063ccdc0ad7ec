/*
 * Controls the spider: a tap casts a ray straight up from 3 units ahead and, on a hit, anchors a
 * line there. Holding the button then sets the rigidbody's velocity from a lift value, which
 * depends on the distance to the anchor, and from forwardSpeed. Releasing the button hides the
 * line and halves the vertical speed. An "end" trigger ends the run: it saves the best under
 * "bests", shows the explosion and the end menu, and destroys the spider. A "score" trigger counts
 * a point and recolours that segment's label. Time stays frozen until the first tap, and Escape
 * pauses.
 */
using UnityEngine;
using UnityEngine.UI;
public class Spider : MonoBehaviour
{


    public Rigidbody bob;
    public Transform poscam;
    public Transform rotcam;
    public Animator bobanim;
    public GameObject menu;
    public GameObject endmenu;
    public GameObject startmenu;
    public Text text_score_end;
    public Text text_score_end_best;
    public Text text_score_pause;
    public Text text_score_pause_best;
    public GameObject boom;
    public AudioClip zvukpoleta;
    public AudioClip zvukvzriva;
    public AudioClip zvukmonetki;
    public AudioSource audsourse;

    int scorint;
    Vector3 oldobj;
    Transform obj;

    bool beforeStart = true;
    bool konece = false;
    bool vzriv = true;
    Vector3 ceplalka;
    public GameObject centr_pautini;
    Transform pautine;
    [SerializeField] Transform pautinka_belaya;
    float dist;
    [SerializeField] Transform shtuka_dlya_napravlenia;
    Transform napr;
    Transform dhdh;

    Transform dhdh2;
    float sped;
    float oldpos;
    float liftForce;
    float forwardSpeed = 10;
    float ropeTime;
    bool prav;

    Transform mainCamera;
    public ParticleSystem ogon1;
    public ParticleSystem ogon2;
    int vipusk_ognya;
    bool metalYes;

    void Start()
    {
        mainCamera = GameObject.Find("Main Camera").transform;
        Time.timeScale = 0;

        if (PlayerPrefs.GetInt("podiumpos")==4 && PlayerPrefs.GetInt("bests")> 14)
        {
        }
        // metalYes turns on the alternating fire particles in Update.
        if (PlayerPrefs.GetInt("podiumpos") == 5 && PlayerPrefs.GetInt("bestrek") >19)
        {
            metalYes = true;
        }
    }

  
    void FixedUpdate()
    {
        //смотрения камеры в нужную сторону
        poscam.transform.position = Vector3.MoveTowards(poscam.transform.position,new Vector3(poscam.transform.position.x, poscam.transform.position.y, transform.position.z+5), 16* Time.deltaTime);

        sped = oldpos- transform.position.z;
        oldpos = transform.position.z;

        ropeTime += Time.deltaTime;
    }
    

    void Update()
    {
        if (metalYes)
        {
            // While rising faster than 1 unit/s, one particle is emitted each frame, on odd and
            // even counts alternating between the two systems.
            if (bob.velocity.y > 1)
            {
                vipusk_ognya++;
                if (vipusk_ognya%2==0)
                {
                    ogon1.Emit(1);
                }
                else
                {
                    ogon2.Emit(1);
                }
            }
        }
        // After a hazard is hit, konece stays true, and all input and movement here stop. While the
        // pause menu is up, a touch is on its buttons and is not read here either.
        if (!konece && !menu.activeSelf)
        {
            // The yaw is forced back to 90 degrees every frame, whatever the physics did to the
            // rotation.
            transform.eulerAngles = new Vector3(0, 90, 0);//чтобы голова паука была всегда в одном и том же положении

            Pauza();//вызов метода для паузы

            // forwardSpeed drops by 0.8 per second whenever play is on, whether or not the button
            // is held.
            forwardSpeed -= 0.8f * Time.deltaTime;//постоянное замедление

            //начинаем двигать если кликнули, начинаем бежать из стоячего положения если игра только запустилась
            if (Input.GetMouseButtonDown(0))
            {
                if (beforeStart)
                {
                    beforeStart=false;
                    Time.timeScale = 1;
                    startmenu.SetActive(false);
                    
                }
                RaycastHit hit1;//помещается точка где прицепилась паутинка
                // The ray starts 3 units ahead in z and reaches 20 units up. On a miss, ceplalka
                // keeps the previous anchor, which is the zero vector before the first hit, and
                // holding the button still pulls toward it.
                if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y, transform.position.z + 3), Vector3.up, out hit1, 20))
                {
                    if (hit1.collider!=null)
                    {

                        ceplalka = hit1.point;//точка куда ниточка прицепилась

                        pautinka_belaya.GetComponent<LineRenderer>().SetPosition(0, ceplalka);//расположение начала веревки
                        pautinka_belaya.GetComponent<LineRenderer>().SetPosition(1, transform.position);//расположение паука на старте прикрепления

                        //прицепка правой или левой лапой
                                              
                        if (prav)//скрипт переключения анимаций между прицепками правой или левой лапой
                        {
                            // Each hit sets the other hand's animator bool. Both bools are cleared
                            // again on release.
                            bobanim.SetBool("pra", true);
                            prav = false;
                        }
                        else
                        {
                            bobanim.SetBool("lev", true);
                            prav = true;
                        }
                        
                        ropeTime = 0;
                    }                    
                }
            }

            //если кликнут то играет звук выстреливания паутинки
            if(Input.GetMouseButtonDown(0))
            {
                   // The launch sound plays on every tap, whether or not the ray hit anything.
                   audsourse.PlayOneShot(zvukpoleta);
            }


            //тянет в полет и в высоту пока зажата кнопка мыши
            if (Input.GetMouseButton(0))
            {
                // The first tap sets beforeStart to false earlier in the same frame, so holding
                // from that tap already pulls.
                if (!beforeStart)
                {
                    // The lift goes up as the spider gets closer: below 3 it is 15, and each
                    // further unit lowers it by one, down to 10 below 8. At 8 or more, liftForce
                    // keeps its last value. For example, a distance of 4.5 gives 13.
                    dist = Vector3.Distance(ceplalka, transform.position);//расстояние от паука до центра куда прицепилась паутина
                                                                          //сила взлета   
                    if (dist < 3)
                    {
                        liftForce = 15;
                    }
                    else if (dist < 4)
                    {
                        liftForce = 14;
                    }
                    else if (dist < 5)
                    {
                        liftForce = 13;
                    }
                    else if (dist < 6)
                    {
                        liftForce = 12;
                    }
                    else if (dist < 7)
                    {
                        liftForce = 11;
                    }
                    else if (dist < 8)
                    {
                        liftForce = 10;
                    }

                    //если паук ниже точки куда прицепился то ускоряется еще больше, чтобы дополнительно преодолеть силу тяжести
                    if (transform.position.z < ceplalka.z)
                    {
                        // Before passing the anchor in z, forwardSpeed gains 10 per second; after
                        // passing it, it loses 20 per second, so the swing slows past the anchor.
                        forwardSpeed += 10 * Time.deltaTime;
                    }
                    else
                    {
                        forwardSpeed -= 20 * Time.deltaTime;
                    }
                    // Velocity is overwritten every frame while the button is held. A lift of 13
                    // and a forwardSpeed of 10 give (0, 5.2, 4).
                    bob.velocity = new Vector3(0, liftForce / 2.5f, forwardSpeed / 2.5f);

                    //рисует веревку при натяжке на паука
                    if (!prav)
                    {
                        // After an attach, prav is false exactly when the "pra" bool was set, so
                        // the rope end sits at x 0.4 for that hand and -0.4 for the other, half a
                        // unit above the spider.
                        pautinka_belaya.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0.4f, transform.position.y + 0.5f, transform.position.z));
                    }
                    else
                    {
                        pautinka_belaya.GetComponent<LineRenderer>().SetPosition(1, new Vector3(-0.4f, transform.position.y + 0.5f, transform.position.z));
                    }
                    

                }
            }
            else if (forwardSpeed < 0)
            {
                // Negative forwardSpeed is reset to 0 only while the button is up. While it is
                // held, the 20-per-second loss can push it below zero.
                forwardSpeed = 0;
            }

            //как только отпускаем кнопку мыши меняется на позицию за кадром запуск анимации стоя и удаление веревки
            if (Input.GetMouseButtonUp(0))
            {
                // Moving both ends to the same point at x -10 hides the line without disabling the
                // renderer.
                pautinka_belaya.GetComponent<LineRenderer>().SetPosition(0, new Vector3(-10, 0, 0));
                pautinka_belaya.GetComponent<LineRenderer>().SetPosition(1, new Vector3(-10, 0, 0));

                // Only the vertical speed is halved; the forward z speed is kept.
                bob.velocity = new Vector3(0, bob.velocity.y / 2, bob.velocity.z);
                bobanim.SetBool("pra", false);
                bobanim.SetBool("lev", false);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag =="end")
        {
            // Removing all constraints lets the body tumble freely.
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            pautinka_belaya.GetComponent<LineRenderer>().SetPosition(0, new Vector3(-10, 0, 0));
            pautinka_belaya.GetComponent<LineRenderer>().SetPosition(1, new Vector3(-10, 0, 0));
            // konece blocks every later input and movement in Update.
            konece = true;


            bobanim.SetTrigger("end");

            text_score_end.text = scorint.ToString();
            // vzriv makes the save, the sound, the ad and the end menu happen once, even if more
            // hazard triggers follow.
            if (vzriv)
            {
                SaveBest();
                audsourse.PlayOneShot(zvukvzriva);
                vzriv = false;

                // The int overload returns 0, 1 or 2, so one run in three delays the end menu by
                // 0.7 s and calls Reclama first.
                if (Random.Range(0,3)==1 )
                {
                    Invoke("VklMenuKonca", 0.7f);
                    Reclama();
                }
                else
                {
                    VklMenuKonca();
                }          
            }


            boom.SetActive(true);
            // The spider is removed 3 s after the hit, and further "end" triggers in that time
            // repeat only the steps outside the vzriv block.
            Destroy(this.gameObject, 3);
        }

        if (other.tag == "score")
        {
            // No live label shows the score; it is shown only on the pause and end screens.
            scorint += 1;
            audsourse.PlayOneShot(zvukmonetki);
            // The label found through the trigger's parent, then its first child and that child's
            // first child, gets one of three colours, each with chance one in three.
            int randomCvet = Random.Range(0, 3);
            if (randomCvet == 0)
            {
                // The Vector4 converts to Color, giving a red tint like the green and blue ones
                // below.
                other.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>().color = new Vector4(0.9f, 0.3f, 0.3f, 1f);
            }else if (randomCvet == 1)
            {
                other.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(0.3f, 0.9f, 0.3f, 1f);
            }
            else
            {
                other.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>().color = new Color(0.3f, 0.3f, 0.9f, 1f);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void Pauza()
    {
        //пауза
        if (Input.GetKeyDown(KeyCode.Escape) && endmenu.activeSelf==false && Time.timeScale!=0)
        {
            text_score_pause.text = scorint.ToString();
            Time.timeScale = 0;
            menu.SetActive(true);
            text_score_pause_best.text = PlayerPrefs.GetInt("bests").ToString();
        }
    }
    void SaveBest()//сохранение наибольшего счета
    {
        // The end screen shows the stored best before it is updated, which is 0 if none has been
        // saved yet.
        text_score_end_best.text = PlayerPrefs.GetInt("bests").ToString();

        if (!PlayerPrefs.HasKey("bests"))
        {
            PlayerPrefs.SetInt("bests", scorint);
        }
        else if (PlayerPrefs.GetInt("bests") < scorint)
        {
            PlayerPrefs.SetInt("bests", scorint);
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
