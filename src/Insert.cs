/*
 * Requests an interstitial from ADManager every time this object is enabled.
 */
using UnityEngine;
public class Insert : MonoBehaviour
{
    void OnEnable()
    {
       
            ADManager._instance.showInsert();
        
    }
}
