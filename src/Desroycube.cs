/*
 * Removes this object once the object named Bob has moved more than 30 units past it along z.
 */
using UnityEngine;

public class Desroycube : MonoBehaviour
{
    Transform bob;

   
    void Start()
    {
        bob =GameObject.Find("Bob").transform;
    }

    void Update()
    {
        if (bob!=null)
        {
            if (bob.position.z > transform.position.z + 30)
            {
                Destroy(this.gameObject);
            }
        }

        
    }
}
