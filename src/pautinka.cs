/*
 * Draws a line from this object's starting position to the moving nijnaa transform.
 */
using UnityEngine;

public class pautinka : MonoBehaviour
{
	[SerializeField]
    private Transform nijnaa;
    void Start()
    {
        transform.GetComponent<LineRenderer>().SetPosition(0, transform.position);
    }

    void Update()
    {
        transform.GetComponent<LineRenderer>().SetPosition(1, nijnaa.position);
    }
}
