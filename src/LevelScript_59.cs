/*
 * Wins when the object is tapped four times within one second of the first tap. The first tap
 * starts the _time clock. If a second passes before the fourth tap, both counters reset and the
 * next tap opens a fresh window.
 */
using UnityEngine;

public class LevelScript_59 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _objectDone;
    float _time;
    int _count;

    void Start()
    {
        _time = 0f;
        _count = 0;
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete && !_checkDone)
        {
            if (Input.GetMouseButtonDown(0) && GameControllers.Instance._curentObject != null && GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
            {
                _count++;
            }
            if (_count > 0)
            {
                _time += Time.deltaTime;
                // Taps at 0, 0.3, 0.6 and 0.9 seconds give _count 4 with _time still under 1.
                if (_count > 3 || _time >= 1f)
                {
                    if (_time < 1f)
                    {
                        _checkDone = true;
                        GameControllers.Instance.EffectCheck(true);
                    }
                    else
                    {
                        _time = 0f;
                        _count = 0;
                    }
                }
            }
        }
    }
}
