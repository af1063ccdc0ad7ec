/*
 * Spins this object about its local x at speed degrees per second, for example 200 degrees per
 * second, and the other way when revers is set.
 */
using UnityEngine;

public class wh_Krutilka : MonoBehaviour
{
    [SerializeField] bool revers;
    [SerializeField] int speed = 200;

    void Update()
    {
        if (!revers)
        {
            transform.Rotate(+speed * Time.deltaTime, 0, 0);
        }
        else
        {
            transform.Rotate(-speed * Time.deltaTime, 0, 0);
        }
    }
}
