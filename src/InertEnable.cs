/*
 * Counts enables across all instances in one static counter and requests an interstitial once that
 * count exceeds ADManager.startAdtime, optionally after 0.01 seconds.
 */
using UnityEngine;

public class InertEnable : MonoBehaviour
{
    static int intime = 0;
    public bool isdelay = false;
    void OnEnable()
    {
        intime++;
        if (isdelay)
        {
            Invoke("iv", 0.01f);
        }
        else
        {
            iv();
        }

    }
    void iv()
    {
        print(name + "==onenable" + intime);
        if (intime > ADManager._instance.startAdtime)
        {
            ADManager._instance.showInsert();
        }

    }
}
