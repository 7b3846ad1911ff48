/*
 * Makes the question text draggable and, on each release, marks the butterfly's answer right once
 * that text sits more than 0.5 world units below the butterfly.
 */
using UnityEngine;

public class LevelScript_28 : MonoBehaviour
{
    public GameObject _butterfly;
    void Start()
    {
        UiControllers.Instance.CanDrag_TxtQuestion(true);
    }

    void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            Vector2 _tempPos = Camera.main.ScreenToWorldPoint(UiControllers.Instance.txt_Question.transform.position);
            if(_tempPos.y < _butterfly.transform.position.y - 0.5f)
            {
                _butterfly.GetComponent<AnswerManagers>()._isRight = true;
            }
        }
    }
}
