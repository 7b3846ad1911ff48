/*
 * Calls EffectCheck once when the boat's x scale equals its AnswerManagers' _maxScale; the
 * comparison is exact float equality, so a scale that only approaches that value does not count.
 */
using UnityEngine;

public class LevelScript_35 : MonoBehaviour
{
    public GameObject _Boat;
    AnswerManagers answerManagers;
    bool _checkDone;
    void Start()
    {
        answerManagers = _Boat.GetComponent<AnswerManagers>();
        _checkDone = false;
    }

    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(!_checkDone && _Boat.transform.localScale.x == answerManagers._maxScale)
            {
                GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                _checkDone = true;
            }
        }
    }
}
