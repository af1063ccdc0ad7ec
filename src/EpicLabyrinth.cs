/*
 * Opens another app's store listing when Recomender is called.
 */
using UnityEngine;

public class EpicLabyrinth : MonoBehaviour
{
    public void Recomender()
    {
        Application.OpenURL("market://details?id=com.example.labyrinth");
    }
}
