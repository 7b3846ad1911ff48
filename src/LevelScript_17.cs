/*
 * Snaps the right object into _target. On any mouse release with that object within _maxDistance
 * of the target, it is marked done and GameControllers._checkDone is set. The object then eases
 * onto the target, and EffectCheck is called at its final position.
 */
using UnityEngine;

public class LevelScript_17 : MonoBehaviour
{
    public GameObject _target;
    public GameObject _objectRight;
    bool _isDone;
    AnswerManagers _answerManagers;
    public float _maxDistance = .5f;
    void Start()
    {
        _answerManagers = _objectRight.GetComponent<AnswerManagers>();
        _isDone = false;
    }

    void Update()
    {
        if (!GameControllers.Instance._checkComplete)
        {
            if (_isDone)
            {
                _objectRight.transform.position = Vector2.Lerp(_objectRight.transform.position, _target.transform.position,
                                                                5f * Time.deltaTime);
                // With a factor of 5·deltaTime (about 0.083 at 60 fps), a 0.5 gap falls below
                // 0.001 after roughly 72 frames, about 1.2 s.
                if (Vector2.Distance(_objectRight.transform.position, _target.transform.position) <= 0.001f)
                {
                    GameControllers.Instance.EffectCheck(true, _objectRight.transform.position, true);
                    return;
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // Which object was dragged is not checked; only the right object's distance at
                    // release matters.
                    if (Vector2.Distance(_objectRight.transform.position, _target.transform.position) <= _maxDistance)
                    {
                        if(_answerManagers != null)
                        {
                            if(_answerManagers._isSavePos)
                            {
                                _answerManagers._isSavePos = false;
                            }
                        }
                        _isDone = true;
                        GameControllers.Instance._checkDone = true;
                    }
                }
            }
        }
    }
}
