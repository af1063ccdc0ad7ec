/*
 * Spawns blust at otkuda_strelyat when an object tagged b1 to b5 or bn enters this trigger. It
 * fires only if more than a second has passed since the previous such entry.
 */
using UnityEngine;

public class vistrel_pushki : MonoBehaviour
{ 
    public Transform otkuda_strelyat;
    public Transform blust;
    float tim;
    
    void Update()
    {
        tim += Time.deltaTime;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "b1" || other.tag == "b2" || other.tag == "b3" || other.tag == "b4" || other.tag == "b5" || other.tag == "bn")
        {
            if (tim > 1)
            {
               Instantiate(blust, otkuda_strelyat.position, Quaternion.identity);
            }
            // The timer is reset on every matching entry, even one that fired nothing. Entries
            // less than a second apart keep blocking the shot.
            tim = 0;
        }
    }
}
