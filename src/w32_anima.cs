using UnityEngine;

public class w32_anima : MonoBehaviour
{
    float tim;
    void Start()
    {
        // Child 0 is not touched. The children 1 to 5 are enabled one by one, 0.1 seconds apart.
        transform.GetChild(5).GetComponent<Animator>().enabled = false;
        transform.GetChild(4).GetComponent<Animator>().enabled = false;
        transform.GetChild(3).GetComponent<Animator>().enabled = false;
        transform.GetChild(2).GetComponent<Animator>().enabled = false;
        transform.GetChild(1).GetComponent<Animator>().enabled = false;
    }

    void Update()
    {
        tim += Time.deltaTime;
        // Each window is checked on its own, so a long frame that jumps past one still enables its
        // animator, and an animator once enabled stays on.
        if (tim > 0.5f)
        {
            transform.GetChild(5).GetComponent<Animator>().enabled = true;
        }
        if (tim > 0.4f)
        {
            transform.GetChild(4).GetComponent<Animator>().enabled = true;
        }
        if (tim > 0.3f)
        {
            transform.GetChild(3).GetComponent<Animator>().enabled = true;
        }
        if (tim > 0.2f)
        {
            transform.GetChild(2).GetComponent<Animator>().enabled = true;
        }
        if (tim > 0.1f)
        {
            transform.GetChild(1).GetComponent<Animator>().enabled = true;
        }
    }
}
