/*
 * Plays only while the device is held landscape-left. Holding the drag object slides the done
 * object to _posTarget and wins. Not holding lets the drag object slide there instead, which
 * loses. Both moves lerp 20% of the remaining gap per frame, so a 5-unit gap drops under the 0.5
 * threshold after 11 frames.
 */
using UnityEngine;

public class LevelScript_57 : MonoBehaviour
{
    bool _checkDone;
    public Vector2 _posTarget = new Vector2(-2f, 0f);
    public GameObject _objectCanDrag, _objectDone;
    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && !_checkDone)
            {
                if (Input.GetMouseButton(0) && GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectCanDrag.name))
                {
                    // The done object starts moving from wherever it sits in the scene when first
                    // shown.
                    if (!_objectDone.activeSelf)
                    {
                        _objectDone.SetActive(true);
                    }
                    if (Vector2.Distance(_objectDone.transform.position, _posTarget) > 0.5f)
                    {
                        _objectDone.transform.position = Vector2.Lerp(_objectDone.transform.position, _posTarget, 0.2f);                        
                    }
                    else
                    {
                        _checkDone = true;
                        GameControllers.Instance.EffectCheck(true);
                    }
                }
                else
                {
                    if (Vector2.Distance(_objectCanDrag.transform.position, _posTarget) > 0.5f)
                    {
                        _objectCanDrag.transform.position = Vector2.Lerp(_objectCanDrag.transform.position, _posTarget, 0.2f);
                    }
                    else
                    {
                        // _checkDone pauses the level, and Ok clears it one second later. The drag
                        // object goes back to the position its AnswerManagers recorded, so the
                        // level can be tried again.
                        _checkDone = true;
                        Invoke("Ok", 1f);
                        GameControllers.Instance.EffectCheck(false);

                        // Dat lai vi tri do
                        _objectCanDrag.transform.position = _objectCanDrag.GetComponent<AnswerManagers>()._tempPos;
                    }
                }
            }
        }
    }

    void Ok()
    {
        _checkDone = false;
    }
}
