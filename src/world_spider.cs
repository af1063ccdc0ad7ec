using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Streams the spider's level. Start places two copies of world_Eesy[0] at z -15 and 15, labelled 0
/// and 1. After that, each frame in which this object's z plus 55 passes pos adds one segment 30
/// units further on. The first 5 added segments are easy, the next 5 mix easy and medium, and later
/// ones mix in high ones. Element 0 of each array is only used by Start, because Random.Range(1,
/// Length) with ints never returns 0.
/// </summary>
public class world_spider : MonoBehaviour
{
    [SerializeField] GameObject[] world_Eesy;
    [SerializeField] GameObject[] world_Medium;
    [SerializeField] GameObject[] world_High;
    Transform pregr;
    int kolvo_w;

    int pos = 15;

    void Start()
    {
        pregr = Instantiate(world_Eesy[0].transform, new Vector3(0, 0, -15), Quaternion.identity);
        pregr.GetChild(0).GetChild(0).GetComponent<Text>().text = "0";
        pregr = Instantiate(world_Eesy[0].transform, new Vector3(0, 0, 15), Quaternion.identity);
        pregr.GetChild(0).GetChild(0).GetComponent<Text>().text = "1";
    }


    void Update()
    {
        // At most one segment is added per frame. At z 0, the first frame places a segment at 45
        // and the next one at 75, then nothing more until z passes 20.
        if (transform.position.z + 55 > pos)
        {
            pos += 30;
            if (kolvo_w < 5)
            {
                pregr = Instantiate(world_Eesy[Random.Range(1, world_Eesy.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
            }
            else if (kolvo_w < 10)
            {

                // Truncating 0.25 to 2 gives 0 for values below 1, about 43% of the range, which
                // picks easy; otherwise it picks medium.
                int vipor_skalodroma =(int)Random.Range(0.25f, 2);
                if (vipor_skalodroma == 0)
                {
                    pregr = Instantiate(world_Eesy[Random.Range(1, world_Eesy.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
                }
                else
                {
                    pregr = Instantiate(world_Medium[Random.Range(1, world_Medium.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
                }
            }               
            else
            {

                // Truncating 0.5 to 3.25 gives easy for values below 1, about 18%, medium from 1
                // to 2, about 36%, and high for 2 or 3, about 45%.
                int vipor_skalodroma = (int)Random.Range(0.5f, 3.25f);
                if (vipor_skalodroma == 0)
                {
                    pregr = Instantiate(world_Eesy[Random.Range(1, world_Eesy.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
                }
                else if (vipor_skalodroma == 1)
                {
                    pregr = Instantiate(world_Medium[Random.Range(1, world_Medium.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
                }
                else
                {
                    pregr = Instantiate(world_High[Random.Range(1, world_High.Length)].transform, new Vector3(0, 0, pos), Quaternion.identity);
                }
            }
               

            NumerovkaBlokov();

            kolvo_w += 1;
        }
    }

    void NumerovkaBlokov()
    {
        // Called before kolvo_w is incremented, so the labels go on from Start's 0 and 1: the
        // first added segment gets 2, the next 3.
        int numerovka = kolvo_w + 2;
        pregr.GetChild(0).GetChild(0).GetComponent<Text>().text = numerovka.ToString();
    }
}
