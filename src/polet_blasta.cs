/*
 * Flies along local x at 3 units/s. It knocks loose the first block tagged b1 to b5 or bn that it
 * enters: the block gets a Rigidbody and a new "destr" tag, and both the block and this object are
 * destroyed after 5 s.
 */
using UnityEngine;

public class polet_blasta : MonoBehaviour
{
    float speed = 3;

    void Update()
    {
        transform.Translate(speed * Time.deltaTime, 0, 0);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag== "b1" || other.tag == "b2" || other.tag == "b3" || other.tag == "b4" || other.tag == "b5" || other.tag == "bn")
        {
            // After the retag, the block no longer matches the tag list, so later contacts with it
            // are ignored.
            other.tag = "destr";
            Destroy(other.gameObject, 5);
            other.gameObject.AddComponent<Rigidbody>();
            Destroy(this.gameObject, 5);
        }
    }
}
