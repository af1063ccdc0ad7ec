/*
 * Shows an interstitial ad 0.65 seconds after Reklamiruiu is called.
 */
using UnityEngine;

public class Reclamiruyu : MonoBehaviour
{
    void Start()
    {

    }

    public void Reklamiruiu()
    {
        Invoke("ZapuskReclami", 0.65f);
    }

    void ZapuskReclami()
    {
        AdmobVNTIS_Interstitial._showInterstitial();
    }

}
