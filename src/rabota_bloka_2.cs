/*
 * Turns on three children. After a delay of 1 or 2 seconds, it slides child 0 toward world z -2.35
 * and child 1 toward 2.35. Once child 0 is past z -3, the first child of each is also turned
 * toward -90 and +90 degrees about x at 50 degrees per second.
 */
using UnityEngine;

public class rabota_bloka_2 : MonoBehaviour
{
    float speed;
    float ojidanie;
    Transform leviy;
    Transform praviy;
    Transform leviy_pov;
    Transform praviy_pov;

    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        // The float overload gives any speed from 1.5 to 2.
        speed = Random.Range(1.5f, 2f);
        ojidanie = Random.Range(1, 3);
        leviy = transform.GetChild(0);
        praviy = transform.GetChild(1);
        leviy_pov = transform.GetChild(0).GetChild(0);
        praviy_pov = transform.GetChild(1).GetChild(0);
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
            leviy.position = Vector3.MoveTowards(leviy.position, new Vector3(leviy.position.x, leviy.position.y, -2.35f), speed * Time.deltaTime);
            praviy.position = Vector3.MoveTowards(praviy.position, new Vector3(praviy.position.x, praviy.position.y, 2.35f), speed * Time.deltaTime);
            // The timeScale check stops the rotation while paused, but the slide above goes on,
            // although with a zero step.
            if (leviy.position.z>-3 && Time.timeScale==1)
            {
                leviy_pov.rotation = Quaternion.RotateTowards(leviy_pov.rotation, Quaternion.Euler(-90, 0, 0), 50 * Time.deltaTime);
                praviy_pov.rotation = Quaternion.RotateTowards(praviy_pov.rotation, Quaternion.Euler(90, 0, 0), 50 * Time.deltaTime);
            }
        }       
    }
}
