/*
 * Moves child 0 back and forth between world z -2 and +2, starting toward a random side. It starts
 * after a delay of 4 or 5 seconds, counted only while timeScale is 1, and moves at 1 or 2 units/s.
 */
using UnityEngine;
using UnityEngine.UI;

public class rabota_bloka_3 : MonoBehaviour
{
    float speed;
    float ojidanie;
    bool levo = true;

    Vector3 newposL;
    Vector3 newposR;

    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        if (Random.Range(0, 2)==1)
        {
            levo = false;
        }

        // Int overloads exclude the upper bound: speed is 1 or 2, and the delay is 4 or 5.
        speed = Random.Range(1, 3);
        ojidanie = Random.Range(4, 6);
        // Both targets keep child 0's x and y from Start, so it moves only along z.
        newposL = new Vector3(transform.GetChild(0).position.x, transform.GetChild(0).position.y, -2);
        newposR = new Vector3(transform.GetChild(0).position.x, transform.GetChild(0).position.y, 2);
    }
   
    void Update()
    {
        if (Time.timeScale == 1)
        {
            ojidanie -= Time.deltaTime;
        }
        // The part stays where it is until its delay has run out.
        if (ojidanie >= 0)
        {
            return;
        }
        
        //жизнь
        if (levo)
        {

            transform.GetChild(0).position = Vector3.MoveTowards(transform.GetChild(0).position, newposL, speed * Time.deltaTime);
            // The direction flips at -1.9, just short of the -2 target, so the child never waits
            // at the end. It then heads for +2 and flips again past 1.9.
            if (transform.GetChild(0).position.z < -1.9f)
            {
                levo = false;
            }
        }
        else
        {
            transform.GetChild(0).position = Vector3.MoveTowards(transform.GetChild(0).position, newposR, speed * Time.deltaTime);
            if (transform.GetChild(0).position.z > 1.9f)
            {
                levo = true;
            }
        }



    }
}
