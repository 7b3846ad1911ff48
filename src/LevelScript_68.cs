/*
 * Waits for a shake, then shows the stars and reports success half a second later. CheckShake runs
 * every frame before its _checkShake flag is read.
 */
using UnityEngine;

public class LevelScript_68 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _listStars;

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            ShakeControl.Instance.CheckShake();
            if (ShakeControl.Instance._checkShake)
            {
                _checkDone = true;
                _listStars.SetActive(true);
                Invoke("Done", 0.5f);
            }
        }
    }

    void Done()
    {
        GameControllers.Instance.EffectCheck(true);
    }
}
