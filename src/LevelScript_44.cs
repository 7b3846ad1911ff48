/*
 * Marks _objectDone's answer right on any release while an object is held, once the blind has
 * moved more than 0.5 units from the position recorded at start; which object was held is not
 * checked.
 */
using UnityEngine;

public class LevelScript_44 : MonoBehaviour
{
    public GameObject _objectDone, _objectBlind;
    AnswerManagers _answerManagers;
    Vector2 _tempPos;
    void Start()
    {
        _answerManagers = _objectDone.GetComponent<AnswerManagers>();
        _tempPos = _objectBlind.transform.position;
    }

    void Update()
    {
        if(!GameControllers.Instance._checkComplete)
        {
            if(Input.GetMouseButtonUp(0))
            {
                if(GameControllers.Instance._curentObject != null
                    && Vector2.Distance(_tempPos, _objectBlind.transform.position) > 0.5f)
                {
                    _answerManagers._isRight = true;
                }
            }
        }
    }
}
