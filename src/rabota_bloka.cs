/*
 * Turns on the first two children at start. After a random delay, it slides the two grandchildren
 * under child 0 toward world z -3 and +3, keeping their x and y.
 */
using UnityEngine;
using UnityEngine.UI;

public class rabota_bloka : MonoBehaviour
{
    float speed;
    float oldpos;
    float ojidanie;

    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        // The int overload excludes the upper bound, so speed is always 2 and ojidanie is 1 or 2.
        speed = Random.Range(2, 3);
        ojidanie = Random.Range(1, 3);
    }
   
    void Update()
    {
        //задержка на старте между разными блоками
        if (Time.timeScale == 1)
        {
            ojidanie -= Time.deltaTime;
        }       

        if (ojidanie < 0)
        {
            transform.GetChild(0).GetChild(0).position= Vector3.MoveTowards(transform.GetChild(0).GetChild(0).position, new Vector3(transform.GetChild(0).GetChild(0).position.x, transform.GetChild(0).GetChild(0).position.y, -3), speed * Time.deltaTime);
            transform.GetChild(0).GetChild(1).position = Vector3.MoveTowards(transform.GetChild(0).GetChild(1).position, new Vector3(transform.GetChild(0).GetChild(1).position.x, transform.GetChild(0).GetChild(1).position.y, 3), speed * Time.deltaTime);
        }    
    }
}
