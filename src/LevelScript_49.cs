/*
 * Calls EffectCheck once, on the first frame the device reports LandscapeLeft while the level is
 * incomplete.
 */
using UnityEngine;

public class LevelScript_49 : MonoBehaviour
{
    bool _checkDone;
    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(!_checkDone && Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                _checkDone = true;
                GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
            }
        }
    }
}
