/*
 * Lets the player pick one of six characters on a rotating podium. The choice is kept in the
 * "podiumpos" preference, which is restored at start and saved on every change. Update turns the
 * podium toward the angle stored in pod, and PlusPodium steps the choice with wraparound. At
 * start, lock objects are hidden for characters whose saved best score passes its threshold. The
 * flame objects are shown only for slot 5.
 */
using UnityEngine;

public class menu_vibor_persa : MonoBehaviour
{
    public Transform podium;
    private int nompos;
    public Animator[] menuanim;

    public GameObject hipster_ochki;
    public GameObject bat_ochki;
    public GameObject super_ochki;
    public GameObject spider_ochki;
    public GameObject metall_ochki;
    public GameObject[] metall_ogon;

    /// <summary>
    /// Podium rotation angles, one for each slot 0–5. The chosen one is copied into pod's second
    /// Euler component.
    /// </summary>
    private float[] posYpodiuma = new float[6] { 247f, 306f, 367f, 426f, 486f, 547f };
    private Vector3 pod = new Vector3(270f, 247f, 0f);
    void Start()
    {
        Time.timeScale = 1;
        // Defaults to 0. The value must be 0–5, because it indexes both this table and menuanim.
        nompos = PlayerPrefs.GetInt("podiumpos");
        pod.y = posYpodiuma[nompos];
        menuanim[nompos].SetBool("New Bool", true);

        if (PlayerPrefs.GetInt("bestj") > 29)
        {
            hipster_ochki.SetActive(false);
        }
        if (PlayerPrefs.GetInt("best") > 29)
        {
            bat_ochki.SetActive(false);
        }
        if (PlayerPrefs.GetInt("bestr") > 29)
        {
            super_ochki.SetActive(false);
        }
        // This character's threshold is 14; the others use 29 or 19.
        if (PlayerPrefs.GetInt("bests") > 14)
        {
            spider_ochki.SetActive(false);
        }
        if (PlayerPrefs.GetInt("bestrek") > 19)
        {
            metall_ochki.SetActive(false);
        }

        if(nompos == 5)   ///Активация огня под металлом
        {
            metall_ogon[0].SetActive(true);
            metall_ogon[1].SetActive(true);
            metall_ogon[2].SetActive(true);
            metall_ogon[3].SetActive(true);
        }
    }

    void Update()
    {
        // Turns at most 100 degrees per second toward the chosen slot.
        podium.rotation = Quaternion.RotateTowards(podium.rotation, Quaternion.Euler(pod), 100f * Time.deltaTime);
    }

    /// <summary>
    /// Steps the slot forward or back with wraparound: forward from 5 goes to 0, and back from 0
    /// goes to 5. It then refreshes the flames, animators, angle and saved choice.
    /// </summary>
    public void PlusPodium(bool plusplus)
    {
        if(plusplus == true)   //Если вперёд
        {
            if(nompos<5)
            {
                nompos++;
            }
            else
            {
                if(nompos>4)
                {
                    nompos = 0;
                }
            }
        }
        else
        {
            if(nompos>0)
            {
                nompos--;
            }
            else
            {
                if(nompos<1)
                {
                    nompos = 5;
                }
            }
        }

        if(nompos == 5)   ///Активация огня под металлом
        {
            metall_ogon[0].SetActive(true);
            metall_ogon[1].SetActive(true);
            metall_ogon[2].SetActive(true);
            metall_ogon[3].SetActive(true);
        }
        else
        {
            metall_ogon[0].SetActive(false);
            metall_ogon[1].SetActive(false);
            metall_ogon[2].SetActive(false);
            metall_ogon[3].SetActive(false);
        }


        // Clears every animator's flag before setting the chosen one, so only one stays raised.
        for (int a = 0; a < menuanim.Length; a++)
        {
            menuanim[a].SetBool("New Bool", false);
        }
        menuanim[nompos].SetBool("New Bool", true);

        pod.y = posYpodiuma[nompos];
        // Saved at once so the game scene can read the choice at its start.
        PlayerPrefs.SetInt("podiumpos", nompos);
        PlayerPrefs.Save();
    }

}
