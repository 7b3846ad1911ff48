/*
 * Reveals a hidden object after the player has dragged another one for a second, then reports
 * success when the revealed object is selected. The timer only drains while the button is held on
 * the drag object with drag speed above 0.1. The second therefore adds up across separate drags.
 */
using UnityEngine;

public class LevelScript_54 : MonoBehaviour
{
    bool _checkDone;
    public GameObject _objectCanDrag, _objectDone;
    float _timeCount;

    // Start is called before the first frame update
    void Start()
    {
        _timeCount = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (GameControllers.Instance._curentObject != null)
            {
                if (Input.GetMouseButton(0) && GameControllers.Instance.GetSpeedMouseDrag() > 0.1f && GameControllers.Instance._curentObject.name.Equals(_objectCanDrag.name))
                {
                    _timeCount -= Time.deltaTime;
                }

                // Once _checkDone is set, every later frame goes to the else branch.
                if (_timeCount <= 0f && !_checkDone)
                {
                    _checkDone = true;
                    _objectDone.SetActive(true);
                }
                else
                {
                    if (GameControllers.Instance._curentObject.name.Equals(_objectDone.name))
                    {
                        GameControllers.Instance.EffectCheck(true);
                    }
                }
            }
        }
    }
}
