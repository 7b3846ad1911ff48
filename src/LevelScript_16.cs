/*
 * Drag-to-target level. When the right object, matched by name, is released within 1 unit of
 * _target while its AnswerManagers still has _isSavePos set, GameControllers' _stopDrag and
 * _checkDone are set. The object then drifts to a point offset from the target, where EffectCheck
 * is called.
 */
using UnityEngine;

public class LevelScript_16 : MonoBehaviour
{
    public GameObject _target;
    public GameObject _objectRight;
    Vector2 _tempPos;
    AnswerManagers answerManagers;
    bool _checkDone;
    void Start()
    {
        // Fixed at start: 2 units left of the target and 1 unit above it.
        _tempPos = new Vector2(_target.transform.position.x - 2f, _target.transform.position.y + 1f);
        answerManagers = _objectRight.GetComponent<AnswerManagers>();
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if(_checkDone)
            {
                // The factor is Time.deltaTime, so about 1.7% of the gap closes per frame at 60
                // fps.
                _objectRight.transform.position = Vector2.Lerp(_objectRight.transform.position, _tempPos,
                                                            1 * Time.deltaTime);
                if(Vector2.Distance(_objectRight.transform.position, _tempPos) <= 0.5f)
                {
                    // No done flag is kept, so this call repeats on every frame the object stays
                    // within 0.5 while _checkComplete is false.
                    GameControllers.Instance.EffectCheck(true, Vector2.zero, true);
                    return;
                }
            }
            else
            {
                if(GameControllers.Instance._curentObject != null)
                {
                    if(GameControllers.Instance._curentObject.name.Equals(_objectRight.name)
                    && Vector2.Distance(_objectRight.transform.position, _target.transform.position) <= 1f
                    && Input.GetMouseButtonUp(0) && answerManagers._isSavePos)
                    {
                        answerManagers._isSavePos = false;
                        _checkDone = true;
                        GameControllers.Instance._stopDrag = true;
                        GameControllers.Instance._checkDone = true;
                    }
                }
            }
        }
    }
}
