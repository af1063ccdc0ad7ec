/*
 * Turns on the first two children once when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class rabota_bloka_5 : MonoBehaviour
{
    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    void Update()
    {
        
    }
}
