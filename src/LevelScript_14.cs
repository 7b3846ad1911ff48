/*
 * Turns CheckClickUiRight on at level start and off exactly once, on the first frame
 * GameControllers reports completion; the local flag stops the off call from repeating.
 */
using UnityEngine;

public class LevelScript_14 : MonoBehaviour
{
    bool _checkComplete;
    void Start()
    {
        UiControllers.Instance.CheckClickUiRight(true);
        _checkComplete = false;
    }

    void Update()
    {
        if (GameControllers.Instance._checkComplete && !_checkComplete)
        {
            _checkComplete = true;
            UiControllers.Instance.CheckClickUiRight(false);
        }    
    }
}
