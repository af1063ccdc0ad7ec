/*
 * Moves this object upward along its local y. Each frame the speed is picked by height: 0.7 up to
 * 20, then higher bands up to 1.3 above 100. If bob is more than 8 units above, the speed is 3
 * instead. For example, at y 50 the speed is 0.8.
 */
using UnityEngine;

public class telik : MonoBehaviour
{
    public Transform bob;
    float speed = 0.8f;

    void Start()
    {

    }

    void Update()
    {
        // When bob is unassigned or destroyed, only the height table below is used.
        if (bob != null)
        {
            // The catch-up check comes before the height bands, so it wins at any height.
            if (bob.position.y > transform.position.y + 8)
            {
                speed = 3f;
            }
            else if (transform.position.y > 100)
            {
                speed = 1.3f;
            }
            else if (transform.position.y > 80)
            {
                speed = 1.1f;
            }
            else if (transform.position.y > 60)
            {
                speed = 1f;
            }
            else if (transform.position.y > 40)
            {
                speed = 0.8f;
            }
            else if (transform.position.y > 20)
            {
                speed = 0.75f;
            }
            else
            {
                speed = 0.7f;
            }
        }
        else if (transform.position.y > 100)
        {
            speed = 1.3f;
        }
        else if (transform.position.y > 80)
        {
            speed = 1.1f;
        }
        else if (transform.position.y > 60)
        {
            speed = 1f;
        }
        else if (transform.position.y > 40)
        {
            speed = 0.8f;
        }
        else if (transform.position.y > 20)
        {
            speed = 0.75f;
        }
        else
        {
            speed = 0.7f;
        }

        transform.Translate(0, speed * Time.deltaTime, 0);
    }
}
